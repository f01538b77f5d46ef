/*
 * Copies t's first nine renderer materials into materials, then tints t's first material gray when
 * excavatorselectionscript.selection is false and white when it is true.
 */
using UnityEngine;

public class shift : MonoBehaviour {
	
	public Material[] materials;
	public GameObject van1;
	public GameObject van2;
	public Material mat;
	public GameObject t;

	
	// Use this for initialization
	void Start () {
		materials= new Material[9];
		
		for(int a=0;a<materials.Length;a++)
		{
			// t's renderer needs at least nine materials, or this indexing throws.
			materials[a]=t.transform.renderer.materials[a];
			
			}
		
		if(!excavatorselectionscript.selection)
		{
			t.transform.renderer.materials[0].color=Color.gray;
			}
		else if(excavatorselectionscript.selection)
		{
			t.transform.renderer.materials[0].color=Color.white;
			}
		
		
		
		} 
	// Update is called once per frame
	void Update () {
		
		
		
	}
}

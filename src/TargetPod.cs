using UnityEngine;

public class TargetPod : MonoBehaviour
{

	public GameObject arrowTarget;
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs every frame so the forward axis keeps pointing at arrowTarget.
		transform.LookAt(arrowTarget.transform);
	}
}

/*
 * Turns this object toward Target and fires at it whenever the scaled squared distance falls in
 * one of its bands. It also runs lifeCounter, which hides life icons every 12 seconds and fails
 * the level when the last icon goes with no lives left. Failure disables both rotators, shows the
 * failed dialog and freezes time.
 */
using UnityEngine;
using System.Collections;

public class enem : MonoBehaviour {
	private float fireDistance;
	public Transform Target;
	public GameObject[] ayazLife;
	private int life = 150;
	public int lifeCount;
	private Camera cam;
	public GameObject gun_Emitter_Object;
	public float weapon_Fire_Delay;
	public GameObject bullet_Impact_Prefab;

	private float weapon_Fire_Timer ;
	private RaycastHit hit;
	private Ray ray;

	public AudioClip levelfailSound;
	int levels;
	private bool abc;
	// Use this for initialization
	void Start () {
		Time.timeScale=1;
		AudioListener.volume = 1.0f;
		GameObject.FindWithTag("pause").SetActive(true);
		levels = Application.loadedLevel;
		cam = GameObject.FindWithTag("MainCamera").camera;
	}
	
	// Update is called once per frame
	void Update () {
		gun_Emitter_Object.particleEmitter.emit = false;
		weapon_Fire_Timer += Time.deltaTime;
		// This is the squared distance over 1000: a distance of 300 gives 90 and fires, while 400
		// gives 160 and does not.
		fireDistance = (transform.position - Target.position).sqrMagnitude/1000;
		// The bands (200,210) and (100,120) exclude their ends, and anything at or below 100
		// fires.
		if((fireDistance< 210 && fireDistance >200)||(fireDistance< 120 && fireDistance >100)||(fireDistance<= 100)){
		transform.LookAt (Target);
		if(weapon_Fire_Timer >= weapon_Fire_Delay){
		weapon_Fire_Timer = 0.0f;
		gun_Emitter_Object.audio.Play();
			
		gun_Emitter_Object.particleEmitter.emit = true;

				Instantiate(bullet_Impact_Prefab,Target.position,Quaternion.LookRotation (Target.position));
			Debug.Log("fire enemy");
		}
		// This is called on every frame spent in a band, so a new lifeCounter run starts on each
		// of those frames.
		StartCoroutine ("lifeCounter");
	}
	}

	IEnumerator lifeCounter(){
		yield return new WaitForSeconds(12);
		if(ayazLife[4])
		{
			// The indexes count back from lifeCount, so lifeCount must be at least 4 for every
			// step to have a valid index. Each if is Unity's existence test on that array entry.
			ayazLife[lifeCount-1].SetActive(false);
		}

		if(ayazLife[3])
		{
			yield return new WaitForSeconds(12);
			ayazLife[lifeCount-2].SetActive(false);
		}
		yield return new WaitForSeconds(12);
		if(ayazLife[2]){
			ayazLife[lifeCount-3].SetActive(false);
		}
		if(ayazLife[1])
		{
			yield return new WaitForSeconds(12);
			ayazLife[lifeCount-4].SetActive(false);
		}
		if(ayazLife[0])
		{
			yield return new WaitForSeconds(12);
			audio.Play ();
			ayazLife[0].SetActive(false);
			// The failure branch runs only once lifeCount has reached zero; before that, each pass
			// through here just takes one life off.
			if(lifeCount>0)
			{
				lifeCount--;
			}else
			{ 
				TimeController.backpress=true;
				cam.GetComponent<GameDialogs>().Dia_Failed();
				GameObject.FindWithTag("Player").GetComponent<AudioSource>().clip = levelfailSound;
				GameObject.FindWithTag("Player").GetComponent<AudioSource>().loop = false;
				GameObject.FindWithTag("Player").GetComponent<AudioSource>().volume = 1f;
				audio.Play();
				AudioListener.volume = 1.0f;
				GameObject.FindWithTag("mainrotator").GetComponent<rotationexcavator>().enabled = false;
				GameObject.FindWithTag("backrotator").GetComponent<rotationexcavator>().enabled = false;		
				Debug.Log("gameover");
			
				Time.timeScale=0;
				StartCoroutine("fail");
			}
	
		}
	}
	
	IEnumerator fail(){
	
		yield return new WaitForSeconds(3);
		AudioListener.volume = 0.0f;
	}
}

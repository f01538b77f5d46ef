/*
 * Watches the surroundings of this object with five rays and ends the level on what they touch.
 * Any ray hitting a collider tagged "fail" calls levelfailed, which spawns an explosion, shows the
 * failed dialog and freezes time. The downward ray landing on "finalbase" waits two seconds and
 * calls levelComplete, which hands control to CarControls and retargets the camera. The static
 * detect flag, cleared on the first outcome, lets levelfailed act only once.
 */
using UnityEngine;
using System.Collections;

public class finalpoint : MonoBehaviour {

RaycastHit hitB,hitL,hitR,hitD,hitF;
	
	public Vector3 frontoffSets,backoffSets,leftoffSets,rightoffSets,bottomoffSets;	
	public GameObject explosion_Prefab;
	
	Camera cam;
	bool charbost;
	bool charbost2;
	public int size;
	public GameObject gamecontrols;
	public GameObject Dummyobject;
	public GameObject CarControls;
	public GameObject myself;
	public GameObject dialogFail;
	public static bool detect=true;	
	public AudioClip levelfailSound;
	public AudioClip levelCompleteSound;
	// Use this for initialization
	void Start () {
		// detect is static and outlives scene loads, so it is reset here; size is set to 12
		// whatever the Inspector holds.
		detect=true;
		size =12;
		cam= GameObject.FindWithTag("MainCamera").camera;
		GameObject.FindWithTag("pause").SetActive(true);
		AudioListener.volume = 1.0f;
		charbost = false;
		charbost2 = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		//front detection
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		Debug.DrawRay(transform.position+frontoffSets, forward, Color.red);
		// Each side ray starts at the position plus its offset and reaches size units along the
		// local direction.
		if (Physics.Raycast(transform.position+frontoffSets, forward,out hitF, size))
		{	
			Debug.Log("name " +hitF.collider.name);
			if(hitF.collider.tag=="fail")
			{
				// levelfailed must run before detect is cleared, since it returns at once when
				// detect is false.
				levelfailed();
				detect=false;
			}
			
		}
		
		//back detection
		Vector3 back = transform.TransformDirection(Vector3.back);
		Debug.DrawRay(transform.position+backoffSets, back, Color.green);
		if (Physics.Raycast(transform.position+backoffSets, back,out hitB, size))
		{	
			Debug.Log("name " +hitB.collider.name);
			if(hitB.collider.tag=="fail")
			{
				levelfailed();
				detect=false;
			}
			
		}
		
		//left detection
		Vector3 left = transform.TransformDirection(Vector3.left);
		Debug.DrawRay(transform.position +leftoffSets, left, Color.white);
		if (Physics.Raycast(transform.position+leftoffSets, left,out hitL, size))
		{	
			Debug.Log("name " +hitL.collider.name);
			if(hitL.collider.tag=="fail")
			{
				levelfailed();
				detect=false;
			}
			
		}
		
		//Right detection
		Vector3 right = transform.TransformDirection(Vector3.right);
		Debug.DrawRay(transform.position+rightoffSets, right, Color.red);
		if (Physics.Raycast(transform.position+rightoffSets, right,out hitR, size))
		{	
			Debug.Log("name " +hitR.collider.name);
			
			if(hitR.collider.tag=="fail")
			{
				levelfailed();
				detect=false;
			}
			
		}
		
		//bottom
		Vector3 down = transform.TransformDirection(Vector3.down);
		Debug.DrawRay(transform.position+bottomoffSets, down, Color.red);
		// The downward ray is fixed at 10 units rather than size.
		if (Physics.Raycast(transform.position+bottomoffSets, down,out hitD, 10))
		{	
			Debug.Log("name " +hitD.collider.name);
			if(hitD.collider.tag=="finalbase") {
				// Disabling the base's collider keeps this ray from starting the delay again on
				// later frames.
				hitD.collider.gameObject.GetComponent<BoxCollider>().enabled = false;
				 detect=false;
			    // detect is already false here, so a fail hit during the two-second wait does
			    // nothing.
			    StartCoroutine("delay");
			}
			else if(hitD.collider.tag=="fail"){
				levelfailed();
				detect=false;
			}
			
		}

	
		// Return plays the fail clip on its own, without any other failure effects.
		if (Input.GetKeyDown (KeyCode.Return)) {
			GetComponent<AudioSource>().clip = levelfailSound;
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().volume = 1f;
		audio.Play();
		}
	}
	
	IEnumerator delay(){
		// WaitForSeconds uses scaled time, so this wait halts while timeScale is 0.
		yield return new WaitForSeconds(2);
		levelComplete();
	}
	
	/// <summary>
	/// Runs once: the rays set detect false after the first failure or a landing.
	/// </summary>
	public void  levelfailed()
	{
		
		if(!detect) return;
		GameObject.FindWithTag("ffan").GetComponent<fanrotation>().enabled =false;
		GameObject.FindWithTag("bfan").GetComponent<fanrotation>().enabled =false;
		// The explosion is skipped only when charbost2 is true.
		if(charbost2==false)
		Instantiate(explosion_Prefab, transform.position, transform.rotation); 
		
		GetComponent<AudioSource>().clip = levelfailSound;
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().volume = 1f;
		audio.Play();
		cam.GetComponent<GameDialogs>().Dia_Failed();
		
		TimeController.backpress =true;
		Time.timeScale = 0;
		AudioListener.volume = 0f;
		if(!charbost){
			
			charbost = true;
		}
	}
	
	public void levelComplete()
	{
		// detect is not checked here; the only gate is that the time limit has not run out.
		if(TimeController.isTimeOver==false)
		{
		TimeController.backpress=true;
		GetComponent<AudioSource>().clip = levelCompleteSound;
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().volume = 1f;
		// Heard from the camera: this source is muted below and goes with the helicopter.
		cam.audio.PlayOneShot(levelCompleteSound);
		audio.Play();
		GameObject.FindWithTag("ffan").GetComponent<fanrotation>().enabled =false;
		GameObject.FindWithTag("bfan").GetComponent<fanrotation>().enabled =false;
	    myself.SetActive(false);
		gamecontrols.SetActive(false);
		
		CarControls.transform.GetChild(0).gameObject.SetActive(true);
							CarControls.transform.GetChild(1).gameObject.SetActive(true);
							CarControls.transform.GetChild(2).gameObject.SetActive(true);
							CarControls.SetActive(true);
							Dummyobject.SetActive(true);
			// SendMessageUpwards calls SetTar2 on the components of the camera object and its
			// parents.
			GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTar2");	
			
		GetComponent<AudioSource>().volume = 0f;
	}
	}
}

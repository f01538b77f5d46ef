/*
 * Handles the vehicle's arrival in parking zones and its failing collisions. OnTriggerEnter
 * matches zone colliders by name, freezes the rigidbody and snaps the vehicle onto a reference
 * transform. It then either sets up the next stage or starts ParkWait, which after two seconds
 * shows the success dialog and stops time. In levels 6, 7, 10 and 11 the first ParkWait instead
 * switches to a second vehicle and camera target, using the static parkingstatus flag. Hitting a
 * Civilian plays its death animation and starts FailWait, which shows the fail dialog.
 */
using System.Collections;
using UnityEngine;

public class Detection2 : MonoBehaviour
{
    public GameObject newhali;
    public GameObject oldhali;
    public GameObject newhalicontrol;
    private RaycastHit hit;
    public GameObject parking;
    public GameObject parking3;
    public GameObject parkingRef;
    public GameObject parkingRef2;
    public GameObject parkingRef4;
    private bool parked = false;
    private bool parked2 = false;
    private bool parked11 = false;
    private bool parked22 = false;
    private Camera cam;
    private SmoothFollow smoothFollowScript;
    public AudioClip completeSound;
    public AudioClip crash;
    private int life = 150;
    private int levels;
    private bool charbost;
    public GameObject arrow1;
    public GameObject arrow2;
    public GameObject arrow3;
    public GameObject arrow4;
    public GameObject front;
    public GameObject hand;
    public GameObject woodsb;

    private float direction = 0;
    private float direction2 = 0;

	public Transform target;
	public Transform parkk;
	public Transform parkk2;
	public GameObject parking22;
	/// <summary>
	/// Static: set on entering the parking zone, then read and cleared by CarController, which
	/// resets its gear sprite.
	/// </summary>
	public static bool triger;
	public GameObject gamecontrol;
	public GameObject truck2;
	/// <summary>
	/// Static, so it keeps its value across scene loads within a run; this class only ever sets it
	/// to true.
	/// </summary>
	public static bool parkingstatus = false;
	public int lifeCount;
	private bool b = false;
	private bool isCollided = false;
	public AudioClip failSound;
	public static bool c2 = false;

    void Start ()
    {
        parked11 = false;
        charbost = false;
        GameObject.FindWithTag("pause").SetActive(true);
        levels = Application.loadedLevel;
        // Cached for the GameDialogs calls in ParkWait and FailWait; it needs an object tagged
        // MainCamera that has a camera.
        cam = GameObject.FindWithTag("MainCamera").camera;
        b = false;
        smoothFollowScript = GetComponent<SmoothFollow>();

    }

    void Update ()
    {
        Vector3 up = transform.TransformDirection(Vector3.up);


        if (Physics.Raycast(transform.position, -up, out hit, 20))
        {
        }
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.name == "parking")
        {
			triger = true;
            col.gameObject.SetActive(false);
			rigidbody.isKinematic = true;
			arrow1.SetActive (false);
			arrow2.SetActive (true);
			// Copies only x and z from the reference and keeps the vehicle's own height, so a
			// reference at (5, 0, 12) and a car at y 1.3 give (5, 1.3, 12).
			transform.position = new Vector3(parkingRef.transform.position.x, transform.position.y, parkingRef.transform.position.z);
			transform.rotation = parkingRef.transform.rotation;
			// SendMessageUpwards calls SetTar on the camera object and on each of its parents.
			GameObject.FindWithTag ("MainCamera").SendMessageUpwards ("SetTar");
			parking22.SetActive (true);
			truck2.SetActive (true);
			truck2.rigidbody.isKinematic = false;
			GameObject.FindWithTag ("truck1").GetComponent<Rotation> ().enabled = false;
        }
		if (col.name == "parking3") {
			rigidbody.isKinematic = true;
			StartCoroutine ("ParkWait");
		}
		if (col.name == "parking2") {
			transform.position = new Vector3(parkingRef2.transform.position.x, transform.position.y, parkingRef2.transform.position.z);
			transform.rotation = parkingRef2.transform.rotation;
			rigidbody.isKinematic = true;
			gamecontrol.SetActive (false);
			arrow2.SetActive (false);
			col.gameObject.SetActive (false);
			StartCoroutine ("ParkWait");

		}
		if(col.tag == "coli"){

			this.rigidbody.drag = 0;
		}
		if (col.name == "Parking5") {
			col.gameObject.SetActive (false);
			rigidbody.isKinematic = true;
			gamecontrol.SetActive (false);
			transform.position = new Vector3(parkingRef4.transform.position.x, transform.position.y, parkingRef4.transform.position.z);
			transform.rotation = parkingRef4.transform.rotation;
			StartCoroutine ("ParkWait");
		}
    }


    IEnumerator ParkWait()
    {
        yield return new WaitForSeconds(2);


		// In these levels the first arrival hands control to the newhali vehicle and retargets the
		// camera; only an arrival after that completes the level.
		if (Application.loadedLevel == 6 || Application.loadedLevel == 7 || Application.loadedLevel == 10 || Application.loadedLevel == 11) {
			Debug.Log(parkingstatus);
			if (!parkingstatus) {
				parkingstatus = true;
				newhali.SetActive (true);
				oldhali.SetActive (false);
				gamecontrol.SetActive (false);
				this.rigidbody.isKinematic = true;
				transform.GetComponent<Rotation> ().enabled = false;
				newhalicontrol.SetActive(true);
				GameObject.FindWithTag("MainCamera").SendMessageUpwards("SetTarfor5");
			}
			else {

				this.rigidbody.isKinematic = true;
				audio.clip = completeSound;
			
				audio.PlayOneShot(completeSound);

				cam.GetComponent<GameDialogs>().Dia_Success();
				gamecontrol.SetActive (false);
				// A time scale of 0 halts physics and every scaled-time wait until something sets
				// it back.
				Time.timeScale = 0;
			}
		}
		else {

			this.rigidbody.isKinematic = true;
			audio.clip = completeSound;
			
			audio.PlayOneShot(completeSound);
			
			cam.GetComponent<GameDialogs>().Dia_Success();
			gamecontrol.SetActive (false);
			Time.timeScale = 0;
		}
    }
    private void OnCollisionEnter(Collision col)
    {
        if (col.collider.tag == "Civilian")
        {
			col.gameObject.GetComponent<Animation>().Play("Death");
			// Stops every coroutine running on that civilian's hoMove component.
			col.gameObject.GetComponent<hoMove>().StopAllCoroutines();
			gameObject.GetComponent<Rigidbody>().isKinematic = true;
			StartCoroutine(FailWait());
        }
    }

	void OnCollisionExit(Collision col){
		if (col.collider.tag != "ground") {
			isCollided = false;
		}
	}

	IEnumerator FailWait()
	{
		yield return new WaitForSeconds(2);

		cam.GetComponent<GameDialogs>().Dia_Failed();
		Time.timeScale = 0;
	}



}

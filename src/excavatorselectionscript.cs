/*
 * Drives a two-machine selection screen whose choice lives in exnumber: 1 is the free yellow
 * machine and 2 the red one, sold for 5000. Each frame it syncs the shown panels and price to
 * exnumber. On a click it routes by the hit collider's name to step the choice, buy, close the
 * cash dialog or load the next scene. Cash and the red purchase persist in PlayerPrefs under
 * "Cash" and "redtruckstatus".
 */
using UnityEngine;

public class excavatorselectionscript: MonoBehaviour {
	
	private Ray ray;
	private RaycastHit hit;
	private int exnumber;
	public TextMesh price;
	public TextMesh cash;
	public GameObject red;
	public GameObject yellow;
	public GameObject buy;
	public GameObject cashdialog;
	public GameObject Okbutton;
	public GameObject yelowbusbar;
	public GameObject whitebusbar;

	private AndroidJavaClass exitClass;
	private AndroidJavaObject exitClassObject;
	public GameObject t;
	public Material mat1;
	public Material mat2;
	public Material[] materials;
	private bool isChanged;
	// Use this for initialization
	public static bool selection=false;

 

	void Start () {
		if(Application.platform ==RuntimePlatform.Android)
		{
			// On Android a native exit dialog is created through the activity's static instance;
			// other platforms skip this step.
			exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");	
      		exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
       	    	exitClassObject.Call("CreateExitDialog");
		} 

		AudioListener.volume = 1.0f;
		selection = false;
		exnumber =1;
		Debug.Log(PlayerPrefs.GetInt("Cash"));
		cash.text = (PlayerPrefs.GetInt("Cash"))+"$";
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape) && Application.platform== RuntimePlatform.Android)
		{
		
			// Escape returns to the previous scene by build index.
			Application.LoadLevel(Application.loadedLevel-1);
		}

		if (Input.GetKeyDown (KeyCode.Return)) {
			if(isChanged)
			{
				// materials needs at least 45 entries; each Return press swaps this slot between
				// mat1 and mat2.
				materials[44] = mat1;
				isChanged = !isChanged;
			}else
			{
				materials[44] = mat2;
				isChanged = !isChanged;
			}
		}


		PlayerPrefs.SetInt ("choice",1	);
		Debug.Log("update");
		if (exnumber == 1) {
			buy.SetActive (false);
				yellow.SetActive (true);
				yelowbusbar.SetActive (true);
				whitebusbar.SetActive (false);
				red.SetActive (false);
				price.text = "0$";
		} else if (exnumber == 2) {
			yellow.SetActive (false);
			yelowbusbar.SetActive (false);
			red.SetActive (true);
			whitebusbar.SetActive (true);
			price.text = "5000$";
			if(PlayerPrefs.GetInt("redtruckstatus")==0)
			{
				// buy is switched on only while "redtruckstatus" is 0.
				buy.SetActive(true);

			}


		}


		ray = Camera.main.ScreenPointToRay (Input.mousePosition);

		if (Physics.Raycast (ray, out hit)) {
			if (Input.GetMouseButtonDown (0)) {
				Debug.Log(hit.collider.name);
				if (hit.collider.name == "left") {
					selection = true;
					Debug.Log ( "left click" +(selection));
					// "left" moves the choice up and "right" moves it down, clamped to the range 1
					// to 2.
					if (exnumber < 2) {
						exnumber++;
					}
		}
		
		if(hit.collider.name=="right")
		{
			        cashdialog.SetActive(false);
					selection = false;
					if (exnumber>1)
					{	Debug.Log ( "right click" +(selection));
					exnumber--;
			       }
		                 		

		}

		if (hit.collider.name == "select") {
			Application.LoadLevel (Application.loadedLevel + 1);		}
		if(hit.collider.name =="okbutton") {
			Debug.Log("clickitok");
			cashdialog.SetActive(false);
		}
			if (hit.collider.name == "buy"&& (exnumber>1)&&exnumber==2&&PlayerPrefs.GetInt("redtruckstatus")==0){
				
					// A purchase with 7000 cash stores 2000 and marks the machine bought; with
					// under 5000 the cash dialog opens instead.
					if (PlayerPrefs.GetInt ("Cash") >= 5000) {
						PlayerPrefs.SetInt ("redtruckstatus", 1);
						PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") - 5000);
						cash.text = (PlayerPrefs.GetInt ("Cash")) + "$";
				}else {
						cashdialog.SetActive(true);
					}

			}
		}
		}
	}



}

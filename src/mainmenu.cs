/*
 * Runs the main menu. Awake sets up the banner and preloads two interstitials, and Update maps
 * clicks on named colliders to play, more apps, feedback and an exit confirmation. Escape opens
 * the same exit dialog after showing the exit interstitial. Pressed buttons turn grey, and
 * changecolor turns them white 0.2 seconds later.
 */
using UnityEngine;
using System.Collections;

public class mainmenu : MonoBehaviour {
	private Ray ray;
	private RaycastHit hit;
	public GameObject dialogexit;
	public GameObject fb;
	public GameObject exit;
	public GameObject play;
	public GameObject moreapps;
	public GameObject yes;
	public GameObject no;
	private bool Exitadd;
	public static bool IsBack;
    void Awake()
	{
		MoPubAds.initBanner(MoPubAds._bannerAdUnitId,MoPubAdPosition.TopLeft);
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
		MoPubAds.loadAd(MoPubAds._interstitialOnExit);
	}
	// Use this for initialization
	void Start () {
		// IsBack is static and is set when play is pressed, so it survives the scene change and
		// makes any later start of this menu show the end-of-game interstitial.
		if(IsBack)
		{
       MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
		}
		Exitadd = false;
	    
		}
	
	// Update is called once per frame
	void Update () {
	

		if(Input.GetKeyDown(KeyCode.Escape)){
			MoPubAds.showAd(MoPubAds._interstitialOnExit);
			Exitadd = false;
		dialogexit.SetActive(true);
			
		fb.SetActive(false);
		play.SetActive(false);
		moreapps.SetActive(false);
	}
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		if (Physics.Raycast (ray, out hit)) {
			if (Input.GetMouseButtonDown (0)) {
				Debug.Log(hit.collider.name);
				if (hit.collider.name == "play") {
					IsBack = true;
			         hit.collider.gameObject.GetComponent<SpriteRenderer>().color = Color.grey;
				StartCoroutine(changecolor(hit.collider.gameObject));		
         				Application.LoadLevel(1);
				}
				
				// This matches either the collider's name or the assigned moreapps object.
				if (hit.collider.name == "moreapps" || hit.collider.gameObject == moreapps) {
                  hit.collider.gameObject.GetComponent<SpriteRenderer>().color = Color.grey;
				StartCoroutine(changecolor(hit.collider.gameObject));
					AGameUtils.moreAppsLink();
				}
				if(hit.collider.name=="feedback")
				{
					hit.collider.gameObject.GetComponent<SpriteRenderer>().color = Color.grey;
				StartCoroutine(changecolor(hit.collider.gameObject));
					AGameUtils.SendFeedbackMail();
				}
				if (hit.collider.name == "exit") {
					hit.collider.gameObject.GetComponent<SpriteRenderer>().color = Color.grey;
				StartCoroutine(changecolor(hit.collider.gameObject));
					// The exit dialog hides the other buttons; "no" brings them all back, and
					// "yes" quits.
					dialogexit.SetActive(true);
					fb.SetActive(false);
					exit.SetActive(false);
					play.SetActive(false);
					moreapps.SetActive(false);
				}
				
				if(hit.collider.gameObject == yes){
					Application.Quit();
				}
				if(hit.collider.gameObject==no)
				{
					Debug.Log("quit");
					dialogexit.SetActive(false);
					fb.SetActive(true);
					exit.SetActive(true);
					play.SetActive(true);
					moreapps.SetActive(true);
				}
			}
		}
	}
	IEnumerator changecolor(GameObject gob)
	{
		// The wait runs on scaled time, so with timeScale at 0 the tint stays grey.
		yield return new WaitForSeconds(0.2f);
		gob.GetComponent<SpriteRenderer>().color = Color.white;
	}
}

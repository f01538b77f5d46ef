/*
 * Counts down a per-scene time limit and shows it as remaining/total. Update handles the pause
 * button, subtracts frame time while unpaused, and on the first frame below zero opens the
 * times-up dialog and freezes time. The static isTimeOver it sets stops finalpoint from completing
 * the level.
 */
using UnityEngine;
using System.Collections;

public class TimeController : MonoBehaviour {

	private int [] timeToCompleteLevels = new int[] {0, 0, 100, 120, 100, 120, 180,180, 100, 150, 180, 180, 160, 150, 140,130, 120,120,120,120,120,120};
	public GameObject excavator1;
	public GameObject dumper;
	public GameObject gameControler;
	public TextMesh timeTM;
	public float timeToCompleteLevel;
	public static bool isGamePaused;
	public GameObject buttonPaused;
	public Camera cam;
	private RaycastHit hit;
	private Ray ray;
	bool checkIt;
	public static bool backpress;
	public bool charbost;
	
    public static bool isTimeOver = false;
	void Awake()
	{
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
		}
	// Use this for initialization
	void Start () {
		backpress = false;
		// The table is indexed by the loaded scene's build index, so that index must fall inside
		// the table.
		timeToCompleteLevel = timeToCompleteLevels[Application.loadedLevel];
		checkIt = false;
		charbost = false;
		// The statics keep their values across scene loads, so each scene start clears them.
		isTimeOver = false;
		isGamePaused = false;

	}
	
	// Update is called once per frame
	void Update ()
	{
		
		ray = cam.ScreenPointToRay (Input.mousePosition);
		
		if(Input.GetMouseButtonDown(0))
		{
			
		if(Physics.Raycast(ray,out hit))
		{
			if(hit.collider.gameObject==buttonPaused)
			{
				MoPubAds.showBanner();
				GetComponent<GameDialogs>().Dia_Paused(true);
				isGamePaused =true;
			Time.timeScale = 0;   }	
			}	
		}

		if(timeToCompleteLevel>=0 && !isGamePaused)
		timeToCompleteLevel -= Time.deltaTime;

		

		// isTimeOver makes this block run once, and the countdown stops after the first negative
		// value.
		if(timeToCompleteLevel<0 && !isTimeOver)
		{
			MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
			GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_TimesUp();
			if(gameControler)
				gameControler.SetActive(false);
			Time.timeScale = 0;
			backpress = true;
			isTimeOver = true;
		}
		
		// The cast truncates toward zero, so 99.7 left of 100 shows "99/100" and a final -0.02
		// shows "0/100".
		timeTM.text =( (int)timeToCompleteLevel).ToString()+"/"+timeToCompleteLevels[Application.loadedLevel].ToString();
	}
	IEnumerator Delay(float t)
	{
		yield return new WaitForSeconds(t);
		GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_TimesUp();
	}
}

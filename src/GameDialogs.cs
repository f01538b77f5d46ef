/*
 * Runs the in-level menus of a driving scene: the success, failure, time-up, game-over and pause
 * panels, the buttons that resume the level, restart it, load the next one or return to the menu,
 * and a helper that tests whether a screen tap hits a given object. Each end-of-level dialog sets
 * TimeController.isGamePaused, shows its panel over the shared background, hides the gear, brake
 * and race pads, and shows the interstitial ad. Mybutton's static HitChecker calls go through an
 * instance made in its Start, so they work only after that Start has run.
 */
using System.Collections;
using UnityEngine;

public class GameDialogs : MonoBehaviour
{
	public GameObject CarControl;
	public GameObject HaliControl;
	public GameObject hali;
	
	public GameObject success;
	public GameObject failed;
	public GameObject timesup;
	public GameObject gameover;

    public GameObject paused;
    public GameObject allBG;
    public GameObject playerControl;
    public GameObject gearpad;
    public GameObject breakpad;
    public GameObject racepad;
    public GameObject siren;
    
    public TextMesh timesuccess;
    public TextMesh timefail;

    public GameObject btn_Paused;
    public GameObject loading;
   
    private int[] timeToCompleteLevels = new int[] {0,0,0,10,160,140,120,100, 120, 130, 145, 150, 165};

	public static bool ads = false;

    void Awake()
    {
        // Loads the interstitial in Awake so it can be ready when ShowAdd shows the same ad id at
        // the end of the level.
        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
        MoPubAds.hideBanner();
    }

    void Start () 
	{
        // Resets the player flag to 0. With no other write to it, Btn_Resume shows the vehicle
        // pads and hides the player control.
        PlayerPrefs.SetInt("MyCurrentPlayer", 0);
         
		// Time.timeScale carries over between scene loads, so it is set back to normal speed here.
		Time.timeScale = 1;
        Detection2.parkingstatus = false;
	    // Replaces any value set in the Inspector with the object found by path. ShowAdd
	    // deactivates it, so that object must exist.
	    btn_Paused = GameObject.Find("excavatorcontrollers/pause");
        TimeController.backpress = false;
	}

	// Update is called once per frame
	void Update ()
	{

    }

    public void ShowAdd()
    {
        btn_Paused.SetActive(false);
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
    }

	public void Dia_Success()
	{
        TimeController.isGamePaused = true;
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("*** Chartboost Interstitial() Called  ");
        }
		success.SetActive(true);
        allBG.SetActive(true);
        DisableVehControls(false);
        ShowAdd();
		
		// LevelOpen keeps the highest scene index cleared so far. It is only raised, never
		// lowered.
		if(Application.loadedLevel > PlayerPrefs.GetInt("LevelOpen"))
		{
			PlayerPrefs.SetInt("LevelOpen", Application.loadedLevel);
		}

		//cash control
		int cashNew = PlayerPrefs.GetInt("Cash");
        // Cash floor for this scene: in scene 5, (5 - 2) * 1000 = 3000, so a balance of 1200
        // becomes 3000 and a balance of 4500 is kept.
        int cashToGet = (Application.loadedLevel - 2) * 1000;

        if(cashNew < cashToGet)
        {
            PlayerPrefs.SetInt("Cash", cashToGet);
        }
	}

	public void Dia_Failed()
	{
        TimeController.isGamePaused = true;
		failed.SetActive(true);
        allBG.SetActive(true);
        DisableVehControls(false);

        ShowAdd();
        
        playerControl.SetActive(false);
	}

	/// <summary>
	/// Passing true shows the pause panel and hides both the pads and the player control; passing
	/// false does the reverse. It does not change timeScale or isGamePaused.
	/// </summary>
	public void Dia_Paused(bool show)
	{
		paused.SetActive(show);
        allBG.SetActive(show);
        DisableVehControls(!show);
        playerControl.SetActive(!show);
	}

	public void Dia_GameOver()
	{
        TimeController.isGamePaused = true;
		gameover.SetActive(true);
        allBG.SetActive(true);
        DisableVehControls(false);
        
        ShowAdd();
        
        playerControl.SetActive(false);
	}
	
	public void Dia_TimesUp()
	{
        TimeController.isGamePaused = true;
		timesup.SetActive(true);
        allBG.SetActive(true);
        DisableVehControls(false);
        
        ShowAdd();
        
        playerControl.SetActive(false);
	}
	
	/// <summary>
	/// Despite the name, passing true shows the three pads and passing false hides them.
	/// </summary>
	public void DisableVehControls(bool show)
	{
        gearpad.SetActive(show);
        breakpad.SetActive(show);
        racepad.SetActive(show);
	}
	
	public void Btn_Main()
	{
		Application.LoadLevel(0);
		Time.timeScale = 1;
        TimeController.backpress = false;
	}
	
	public void Btn_Restart()
	{
		ShowAdd();
		
		Application.LoadLevel(Application.loadedLevel);
        loading.SetActive(true);
		Time.timeScale = 1;
        TimeController.backpress = false;
	}
	
	public void Btn_Next()
	{
		Application.LoadLevel(Application.loadedLevel + 1);
		Time.timeScale = 1;
        TimeController.backpress = false;
	}
	
	public void Btn_Resume()
	{
        MoPubAds.hideBanner();
        
		paused.SetActive(false);
        allBG.SetActive(false);
        // Player flag 1 restores the on-foot control and hides the pads. Any other value restores
        // the vehicle pads.
        if(PlayerPrefs.GetInt("MyCurrentPlayer") == 1)
        {
            playerControl.SetActive(true);
            DisableVehControls(false);
        }
        else
        {
            playerControl.SetActive(false);
            DisableVehControls(true);
        }

		TimeController.isGamePaused = false;
		Time.timeScale = 1;
		AudioListener.volume = 1;
        TimeController.backpress = false;
	}

	/// <summary>
	/// Sets the sprite back to white after 0.2 seconds. WaitForSeconds uses scaled time, so it
	/// never finishes while timeScale is 0.
	/// </summary>
	IEnumerator changecolor(GameObject gob)
	{		
		yield return new WaitForSeconds(0.2f);
		gob.GetComponent<SpriteRenderer>().color = Color.white;
	}
}
public class MainButtons : MonoBehaviour
{
	

	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void Btn_Play()
	{
	
	}
}
public class Mybutton: MonoBehaviour
{
	RaycastHit hit;
	Ray ray;
    
    static public Mybutton mybutton;
	

    void Start()
    {
        mybutton = new Mybutton();
    }

    /// <summary>
    /// Forwards to the static instance, which is null until Start has run.
    /// </summary>
    public static bool HitChecker(GameObject button)
    {
        return mybutton.Basichit(button);
    }

    public static bool HitChecker(GameObject button, Camera hcamera)
    {
        return mybutton.Basichit(button, hcamera);
    }

    //to check the hit is on the target object or not
    public bool Basichit(GameObject button)
	{
		// Physics.Raycast reports the nearest collider, so this is true only when that collider
		// belongs to the button object itself. A collider on a child or in front of the button
		// gives false.
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray, out hit))
		{
            if (hit.collider.gameObject == button)
            {
                return true;
            }
            else
			    return false;
		}
		else
		    return false;	
	}	

    //to check the hit is on the target object or not
    //#overload
    public bool Basichit(GameObject button, Camera camera )
    {
        // Same test, cast through a given camera for objects that are not drawn by Camera.main.
        ray = camera.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.collider.gameObject == button)
            {
                return true;
            }
            else
                return false;
        }
        else
            return false;
    }
}

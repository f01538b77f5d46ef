/*
 * Lets a clickable sprite toggle an interior camera object on and off. Awake finds the camera by
 * tag and Start hides it, storing the current sprite as cam1. Each left click that
 * Mybutton.HitChecker confirms on this object plays clip and flips both the camera and the sprite
 * between cam1 and cam2.
 */
using UnityEngine;

public class CameraSwitchScript : MonoBehaviour
{
    private bool FlagForCameraChange;
    public GameObject InsideCamera;
    public Camera UpperCamera;
    public Transform aimSprite;
    private bool checkCamera;
    public AudioClip clip;
    public Sprite cam1;
    public Sprite cam2;
    public GameObject dashBoard;

    private void Awake()
    {
        InsideCamera = GameObject.FindWithTag("innerCamera");
    }

    private void Start()
    {
        // Above level index 20, UpperCamera keeps its inspector value; it is the camera passed to
        // HitChecker for clicks.
        if (Application.loadedLevel <= 20)
        {
            UpperCamera = GameObject.FindWithTag("MainCamera").camera;
        }
        InsideCamera.SetActive(false);
        cam1 = GetComponent<SpriteRenderer>().sprite;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && Mybutton.HitChecker(gameObject, UpperCamera))
        {
            audio.PlayOneShot(clip);
            if (!FlagForCameraChange )
            {
                FlagForCameraChange = true;
                InsideCamera.SetActive(FlagForCameraChange);
                GetComponent<SpriteRenderer>().sprite = cam2;
            }
            else
            {
                FlagForCameraChange = false;
                InsideCamera.SetActive(FlagForCameraChange);
                GetComponent<SpriteRenderer>().sprite = cam1;
            }
        }
    }

	/// <summary>
	/// Sets only the active state: FlagForCameraChange and the sprite stay as they were, so the
	/// next click toggles from the flag's value.
	/// </summary>
	public void CameraEnableDisable(bool enable) {
		InsideCamera.SetActive(enable);
	}
}

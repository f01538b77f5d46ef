/*
 * Drives a wheel-collider vehicle from on-screen pads. Update reads the mouse in the editor, or
 * touches on other platforms, and raycasts them through hcamera against the gas, brake, gear,
 * horn, camera and water buttons. The resulting apply_gas and apply_brakes flags become power and
 * brake values for four WheelColliders: 0 and 1 steer, 2 and 3 always drive, and 0 and 1 also
 * drive in four-wheel drive. The idle engine loop's pitch rises while gas is held and falls on
 * release. Pause and game-over flags, plus static flags on TimeController and Detection2, gate or
 * adjust each frame's work.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
    /// <summary>
    /// GetCollider indexes this array directly, so it needs at least four transforms with
    /// WheelColliders, and ten when isGameHasMoreTires is set.
    /// </summary>
    public Transform[] wheels;
    public Transform[] frdisks;
    public Transform[] tyre;
    private GameObject car;
    /// <summary>
    /// Applied in Start and again at the top of every active Update, so the braking offset below
    /// lasts only for frames in which the brake is applied.
    /// </summary>
    public Vector3 Center_of_Mass = new Vector3(0f, 0f, 0f);
    public Vector3 Center_of_Mass_Break = new Vector3(0f, 0f, 0f);
    public float enginePower;
    public float forceStrength;
    public float power;
    public float brake;
    public float steer;
    private float yamount;
    public float maxSteer = 30f;
	/// <summary>
	/// Start overwrites the inspector value from the steer preference.
	/// </summary>
	public float divider = 30f;
    /// <summary>
    /// Chooses the sign of power: forward gives +0.6 and reverse -0.6, before scaling by
    /// enginePower.
    /// </summary>
    public bool isForwardGear;
	public bool isjoystickup;
    private string gearstring = "Forward";
    private int keypressed;
    public GameObject water;
    public AudioClip waterfallSound;
    public GameObject GasPad;
    public GameObject BreakPad;
    public GameObject GearPad;
    public GameObject joystick;
    public GameObject timeTextMesh;

    public GameObject excavatorinsand;
    public GameObject sandindumper;
	public Sprite gearForward;
	public Sprite gearReverse;
	public Sprite joyForward;
	public Sprite joyReverse;
    public GameObject excavatorbody;
    public Camera hcamera;

    private bool front;
    private bool back;
    private bool apply_gas;
    private bool apply_brakes;
    private bool isPaused;
	private bool animat;
    private CarController carscript;

    private Vector3 v3StartRot;
	private Vector2 v2Axis;
    private float fStartAngle;
    private bool flag;
    private Vector2 lastMousePosition;

    public float totalRotation;

    private bool reachedMaxRotation = false;
    private bool isMouseUp = false;

    private RuntimePlatform platform;
    private RaycastHit hitt;
    public int i;
    private RaycastHit hit;
	private RaycastHit hit2;
    private Ray ray;
    private bool isGameOver = false;
    private WheelHit whit;
    public bool isFourWheelDrive;
    /// <summary>
    /// Start sets this false straight away; the editor horn only sounds while it is false.
    /// </summary>
    private bool EngineStart = true;

    public bool soundPlay = true;
    public bool soundStopFlag = true;
    public bool isGameStart;

    public AudioClip sound_carIdle;
    public AudioClip sound_raceUp;
    public AudioClip sound_raceDown;
    public AudioSource carIdle_audio;
    public AudioSource raceUp_audio;
    public AudioClip crashsound;
    private float timeToCollide;
    private bool isCollisionEnable = true;
    private Texture2D handleTexture;

    private RaycastHit hitinside;
    private bool StartTheCar;
    public AudioClip Carignition;
    public GameObject StartTheCarText;
    public GameObject hornButton;
    public AudioClip hornSound;
    private bool iscollided;
    public float Brake;
    private bool status;
    private string previousCollider = string.Empty;
    public bool isGameHasMoreTires;
    private int levels;
    private bool sirenOn;
    private bool insideCameraOn;
	public GameObject cameraS;
	public GameObject inerCam;
	public Sprite s1;
	public Sprite s2;
	private bool touchDown;
    private bool isGameFinished;
	void Start()
    {
		sirenOn = false;
		insideCameraOn = false;
        levels = Application.loadedLevel;
        isGameStart = true;
		yamount = 0f;
        rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
        // Baseline for the half-second check at the end of Update.
        timeToCollide = Time.timeSinceLevelLoad;
        isCollisionEnable = true;
        iscollided = false;
        rigidbody.centerOfMass = Center_of_Mass;
        isForwardGear = true;
		isjoystickup = true;
        apply_gas = false;
        apply_brakes = false;
        platform = Application.platform;
        carscript = GetComponent<CarController>();
        flag = false;
        // Each pad keeps its screen y and depth, only its screen x is replaced by an offset from
        // the right edge, and the point is converted back to world space through hcamera.
        Vector3 pos = hcamera.WorldToScreenPoint(GasPad.transform.position);
        pos.x = Screen.width - Utils.getX(70);
        Vector3 worldPos = hcamera.ScreenToWorldPoint(pos);
        GasPad.transform.position = worldPos;
        pos = hcamera.WorldToScreenPoint(BreakPad.transform.position);
        pos.x = Screen.width - Utils.getX(180);
        worldPos = hcamera.ScreenToWorldPoint(pos);
        BreakPad.transform.position = worldPos;
        pos = hcamera.WorldToScreenPoint(GearPad.transform.position);
        pos.x = Screen.width - Utils.getX(70);
        worldPos = hcamera.ScreenToWorldPoint(pos);
        GearPad.transform.position = worldPos;

        // With the default of 15 this gives 270 / 15 = 18.
        divider = 270f / PlayerPrefs.GetInt("steer", 15);
        // A missing key reads as 0, so four-wheel drive is off unless the preference is exactly 1.
        isFourWheelDrive = PlayerPrefs.GetInt("fourwheeldrive") == 1;
        handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));

		carIdle_audio = gameObject.AddComponent<AudioSource>();
        carIdle_audio.clip = sound_carIdle;
        carIdle_audio.playOnAwake = false;
        carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
        carIdle_audio.volume = 1f;
        carIdle_audio.loop = true;
        // The loop starts two seconds after Start; the touch branch's pitch and gas logic checks
        // isPlaying, so it does nothing until then.
        carIdle_audio.PlayDelayed(2);
        // StartTheCar is what the touch horn check in Update requires.
        EngineStart = false; StartTheCar = true;

        raceUp_audio = gameObject.AddComponent<AudioSource>();
        raceUp_audio.clip = sound_raceUp;
        raceUp_audio.playOnAwake = false;
        raceUp_audio.pitch = 0f;
    }
    public void SoundPlayOneTime()
    {
        soundPlay = false;
        soundStopFlag = true;
    }

    /// <summary>
    /// Once the idle loop is stopped, the touch branch's isPlaying checks fail, so holding the gas
    /// pad there no longer raises pitch or re-asserts apply_gas.
    /// </summary>
    public void SoundStop()
    {
        carIdle_audio.Stop();
        soundStopFlag = false;
        soundPlay = true;
    }

	public void isGameStarted(bool started){
		isGameStart = started;
	}

	public void Default(){
		GearPad.GetComponent<SpriteRenderer> ().sprite = gearForward;
	}

    void Update()
    {
		// Detection2 sets this static flag on entering its parking zone; it is consumed once here
		// and cleared so the sprite reset happens a single time.
		if (Detection2.triger) {
			GearPad.GetComponent<SpriteRenderer>().sprite = gearForward;
			Detection2.triger = false;
		}

        // Called before the gate, so the tyres keep turning from wheel rpm even while paused or
        // after game over.
        RotateTyres();
        if (!isPaused && !isGameOver && isGameStart && !TimeController.isTimeOver && !TimeController.isGamePaused)
        {
            ray = hcamera.ScreenPointToRay(Input.mousePosition);
            if (Input.touchCount > 0)
            {
                ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
            }
            rigidbody.centerOfMass = Center_of_Mass;

            GasPad.transform.localRotation = Quaternion.identity;
            BreakPad.transform.localRotation = Quaternion.identity;

            // Only the apply flags carry over between frames, so a pad stays pressed until a
            // release event or a touch-free frame clears its flag.
            power = 0f;
            brake = 0f;

            int i = 0;
            Touch touch;
            int touchCount = Input.touchCount;

            // Only the zero-touch case is handled: on Android or iPhone, lifting every finger
            // clears both flags even if the finger left the pad first.
            switch (touchCount)
            {
                case 0:

                    if (platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer)
                    {
                        power = 0f;
                        brake = 0f;
                        apply_brakes = false;
                        apply_gas = false;
                    }
                    break;
            }
            touchDown = false;
            // Only the editors use the mouse path; every other platform, standalone players
            // included, goes to the touch loop below.
            if (platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor)
            {
                ray = hcamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    // Gas is level-triggered and must be held each frame, while brake, camera,
                    // water and gear react only on the press frame.
                    if (Input.GetMouseButton(0))
                    {
						// In the editor the horn sounds once Start has started the engine
						// (EngineStart false).
						if(hit.collider.gameObject == hornButton && (!EngineStart)){
							audio.PlayOneShot(hornSound);
							
						}
                        if (hit.collider.gameObject == GasPad)
                        {
							Debug.Log(hit.collider.gameObject.name);
                            apply_gas = true;
                            apply_brakes = false;
                            touchDown = true;
                        }
                    }
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (hit.collider.gameObject == BreakPad)
                        {
							Debug.Log(hit.collider.gameObject.name);
                            apply_brakes = true;
                            apply_gas = false;
                        }
						// Toggles the interior camera object and remembers its state in
						// insideCameraOn.
						if(hit.collider.gameObject == cameraS){

							if (!insideCameraOn) {
								inerCam.SetActive (true);
								insideCameraOn = true;
							} else if(insideCameraOn){
								inerCam.SetActive (false);
								insideCameraOn=false;
							}
						}
						// Matches the water object itself, any collider tagged w or any named
						// water; each press alternates sprite s1 with a looping waterfallSound and
						// sprite s2 with silence.
						if(hit.collider.gameObject == water || (hit.collider.tag == "w") || (hit.collider.name == "water") ){
							if(!sirenOn){
								water.GetComponent<SpriteRenderer>().sprite = s1;
								sirenOn = true;
								audio.clip = waterfallSound;
								audio.loop = true;
								audio.Play();
							}
							else if(sirenOn){
								water.GetComponent<SpriteRenderer> ().sprite = s2;
								sirenOn = false;
								audio.Stop();
							}
							Debug.Log("siren hit");
						}

                        // Each press flips isForwardGear and shows the sprite for the new gear.
                        if (hit.collider.gameObject == GearPad)
                        {
							Debug.Log(hit.collider.gameObject.name);
							if(isForwardGear){
								hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;

							}else{
								hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearForward;
							}
							isForwardGear = !isForwardGear;
                        }

                    }
                    // Release clears both flags only if the pointer is over a pad, so releasing
                    // elsewhere in the editor leaves the brake or gas latched.
                    if (Input.GetMouseButtonUp(0))
                    {
                        if (Physics.Raycast(ray, out hit))
                        {
                            if (hit.collider.gameObject == GasPad || hit.collider.gameObject == BreakPad)
                            {
                                power = 0f;
                                brake = 0f;
                                apply_brakes = false;
                                apply_gas = false;
                            }
                        }
                    }
                }

				// Holding gas adds 0.01 per frame while pitch is at most 1.4, so from 1.0 it takes
				// 41 frames to reach 1.41; release lowers it by 0.02 per frame only while above 1.
				if (touchDown) {

                    if (carIdle_audio.pitch <= 1.4f)
                    {
                        carIdle_audio.pitch += 0.01f;
                    }
                }
                else if (!touchDown)
                {
                    if (carIdle_audio.pitch > 1)
                    {
                        carIdle_audio.pitch -= 0.02f;
                    }
                    else if (carIdle_audio.pitch < 0f)
                    {
                        carIdle_audio.pitch = 0f;
                    }
                }
            }
            else
            {
                // First pass handles each touch's press and release over the buttons; a release
                // only clears the flags when it ends over a pad.
                for (; i < touchCount && !isGameOver; i++)
                {
                    touch = Input.GetTouch(i);
                    ray = hcamera.ScreenPointToRay(touch.position);
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (touch.phase == TouchPhase.Began)
                        {
							// On touch the horn needs StartTheCar, set when Start starts the engine.
							if(hit.collider.gameObject == hornButton && StartTheCar){
								audio.PlayOneShot(hornSound);
							}
                            if (hit.collider.gameObject == GasPad)
                            {
								apply_gas = true;
                                apply_brakes = false;
                                touchDown = true;
                            }
                            if (hit.collider.gameObject == BreakPad)
                            {
                                apply_brakes = true;
                                apply_gas = false;
                            }

                            if (hit.collider.gameObject == joystick)
                            {
								if (isjoystickup) {
									joystick.GetComponent<SpriteRenderer> ().sprite = joyReverse;

								}else {
									joystick.GetComponent<SpriteRenderer> ().sprite = joyForward;
								}
								isjoystickup = !isjoystickup;
                            }

                            if (hit.collider.gameObject == GearPad)
                            {
								if(isForwardGear){
									GearPad.GetComponent<SpriteRenderer>().sprite = gearReverse;

								}else{
									GearPad.GetComponent<SpriteRenderer>().sprite = gearForward;
								}
								isForwardGear = !isForwardGear;

                            }
							if(hit.collider.gameObject == cameraS){

								if (!insideCameraOn) {
									inerCam.SetActive (true);
									insideCameraOn = true;
								} else if(insideCameraOn){
									inerCam.SetActive (false);
									insideCameraOn=false;
								}
							}
							if(hit.collider.gameObject == water || (hit.collider.tag == "w") || (hit.collider.name == "water") ){
								if(!sirenOn){
									water.GetComponent<SpriteRenderer>().sprite = s1;
									sirenOn = true;
									audio.clip = waterfallSound;
									audio.loop = true;
									audio.Play();
								}
								else if(sirenOn){
									water.GetComponent<SpriteRenderer> ().sprite = s2;
									sirenOn = false;
									audio.Stop();
								}
								Debug.Log("siren hit");
							}

                        }
                        if (touch.phase == TouchPhase.Ended)
                        {
                            if (hit.collider.gameObject == GasPad || hit.collider.gameObject == BreakPad)
                            {
                                power = 0f;
                                brake = 0f;
                                apply_brakes = false;
                                apply_gas = false;
                            }
                        }
                    }
                }


				// Second pass sets touchDown if any current touch is over GasPad, stopping at the
				// first match.
				touchDown = false;
				i = 0;
                for (; i < touchCount && !isGameOver; i++)
                {
                    touch = Input.GetTouch(i);
                    ray = hcamera.ScreenPointToRay(touch.position);
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.gameObject == GasPad)
                        {
                            touchDown = true;
                            break;
                        }
                    }
                }
                // While pitch is at or below 1.4, holding the pad also re-asserts gas; releasing
                // it lowers pitch by 0.02 and clears gas only while pitch is at least 1.
                if (carIdle_audio.isPlaying && touchDown)
                {
                    if (carIdle_audio.pitch <= 1.4f)
                    {

                        carIdle_audio.pitch += 0.01f;
						apply_gas = true;
	                    apply_brakes = false;
                    }
                }
				else if (carIdle_audio.isPlaying && !touchDown && carIdle_audio.pitch >= 1f)
                {
                    carIdle_audio.pitch -= 0.02f;
                    power = 0f;
                    brake = 0f;
					apply_gas = false;
                }
            }

            // Gas takes precedence over brakes when both flags are set.
            if (apply_gas)
            {
                GasPad.transform.localRotation = Quaternion.Euler(30, 0, 0);
                if (isForwardGear )
                {
                    power = 0.6f;
                }
                else
                {
                    power = -0.6f;
                }
            }
            else if (apply_brakes)
            {
                BreakPad.transform.localRotation = Quaternion.Euler(30, 0, 0);
                rigidbody.centerOfMass = Center_of_Mass_Break;
                // For a mass of 1200 this gives 60 brake torque on each wheel, and the braking
                // block below zeroes every motor torque.
                brake = rigidbody.mass * 0.05f;
            }

            // For example, forward with enginePower 500 gives 0.6 * 500 = 300 motor torque, and
            // reverse gives -300.
            power = power * enginePower;
            // steer is only read in this class; its value comes from outside or from the inspector
            // and goes to both front colliders.
            GetCollider(0).steerAngle = steer;
            GetCollider(1).steerAngle = steer;
            // Any braking zeroes drive torque on all four wheels, the front ones driven in four
            // wheel drive.
            if (brake > 0f)
            {
                GetCollider(0).brakeTorque = brake;
                GetCollider(1).brakeTorque = brake;
                GetCollider(2).brakeTorque = brake;
                GetCollider(3).brakeTorque = brake;
                GetCollider(0).motorTorque = 0f;
                GetCollider(1).motorTorque = 0f;
                GetCollider(2).motorTorque = 0f;
                GetCollider(3).motorTorque = 0f;
            }
            else
            {
                GetCollider(0).brakeTorque = 0f;
                GetCollider(1).brakeTorque = 0f;
                GetCollider(2).brakeTorque = 0f;
                GetCollider(3).brakeTorque = 0f;
                GetCollider(2).motorTorque = power;
                GetCollider(3).motorTorque = power;
                // In two-wheel drive the front colliders keep whatever motor torque they last had,
                // which is 0 after a braking frame.
                if (isFourWheelDrive)
                {
                    GetCollider(0).motorTorque = power;
                    GetCollider(1).motorTorque = power;
                }
            }
            // With the steering preference 0 the front disks follow the collider steer angle;
            // otherwise they follow tilt, so an acceleration.x of 0.5 gives 10 degrees.
            if (PlayerPrefs.GetInt("steering") == 0)
            {
                frdisks[0].localRotation = Quaternion.Euler(0, GetCollider(0).steerAngle, 0);
                frdisks[1].localRotation = Quaternion.Euler(0, GetCollider(1).steerAngle, 0);
            }
            else
            {
                frdisks[0].localRotation = Quaternion.Euler(0, Input.acceleration.x * 20, 0);
                frdisks[1].localRotation = Quaternion.Euler(0, Input.acceleration.x * 20, 0);
            }

            if (isGameHasMoreTires)
            {
                // rpm * 6 is degrees per second, so 100 rpm turns 600 degrees per second, or 10
                // degrees in a 1/60 s frame; these turns are added to the ones RotateTyres already
                // applied this frame.
                tyre[4].Rotate(GetCollider(4).rpm * 6 * Time.deltaTime, 0, 0);
                tyre[5].Rotate(GetCollider(5).rpm * 6 * Time.deltaTime, 0, 0);
                tyre[6].Rotate(GetCollider(6).rpm * 6 * Time.deltaTime, 0, 0);
                tyre[7].Rotate(GetCollider(7).rpm * 6 * Time.deltaTime, 0, 0);
                tyre[8].Rotate(GetCollider(8).rpm * 6 * Time.deltaTime, 0, 0);
                tyre[9].Rotate(GetCollider(9).rpm * 6 * Time.deltaTime, 0, 0);
            }
            // Re-enables collision handling once half a second has passed since timeToCollide.
            if ((Time.timeSinceLevelLoad - timeToCollide) > .5f && !isCollisionEnable)
            {
                isCollisionEnable = true;
            }
        }
    }

    /// <summary>
    /// Every tyre in the array turns by front collider 0's rpm, not by its own collider.
    /// </summary>
    private void RotateTyres()
    {
        foreach (Transform t in tyre)
        {
            t.Rotate((GetCollider(0).rpm) *6* Time.deltaTime, 0, 0);
        }
    }
    public void stopAllSounds()
    {
        carIdle_audio.Stop();
    }
    /// <summary>
    /// Looks up the component on every call; the index must be within wheels.
    /// </summary>
    private WheelCollider GetCollider(int n)
    {
        return wheels[n].gameObject.GetComponent<WheelCollider>();
    }

    public void ApplyBreaks()
    {
        Debug.Log(transform.name + " breaks");
    }

    /// <summary>
    /// Applies mass * 0.9 brake torque to all four wheels, for example 1080 for a mass of 1200, and
    /// zeroes only the rear motor torques. When called with false it still brakes, and the next
    /// active Update overwrites these torques.
    /// </summary>
    public void Pause(bool val)
    {
        isGameFinished = val;
        isPaused = val;
        power = 0f;
        brake = 0f;
        apply_brakes = false;
        apply_gas = false;
        GetCollider(0).brakeTorque = rigidbody.mass * 0.9f;
        GetCollider(1).brakeTorque = rigidbody.mass * 0.9f;
        GetCollider(2).brakeTorque = rigidbody.mass * 0.9f;
        GetCollider(3).brakeTorque = rigidbody.mass * 0.9f;
        GetCollider(2).motorTorque = 0f;
        GetCollider(3).motorTorque = 0f;
    }

    private void SetGameOverWithCrash(bool val)
    {
        isGameOver = val;
    }

    private void OnCollisionEnter(Collision collision)
    {
  
    }

    void OnCollisionStay(Collision collision)
    {
       
    }
    /// <summary>
    /// This and the next two helpers look only at the first touch and return false when there is no
    /// touch.
    /// </summary>
    bool isTouchDown() {
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Began) {
                return true;
            }
        }
        return false;
    }

    bool isTouchMoved() {
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Moved) {
                return true;
            }
        }
        return false;
    }

    bool isTouchEnded() {
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                return true;
            }
        }
        return false;
    }
}

// The game's scenes, built in code in place of the engine's scene files: 0 the menu, 1 the truck
// picker, 2 to 21 the level (one layout). Sounds, sprites, materials and prefabs are blank objects
// named after their fields. Nothing overlaps or lies on another's ray at the start.
using System.Linq;
using UnityEngine;

/// <summary>
/// Engine.Load calls this with the new Application.loadedLevel after it has cleared every object. 0
/// builds the menu and 1 the picker; every other number, negative or past 21 included, builds the
/// one level layout.
/// </summary>
static class Scenes
{
	public static void Build(int level)
	{
		if (level == 0) Menu();
		else if (level == 1) Picker();
		else Level();
	}

	/// <summary>
	/// Only GameObject's constructor adds to Engine.objects, so these assets are never found,
	/// framed or cleared with a scene.
	/// </summary>
	static T A<T>(string name) where T : Object, new() => new T { name = name };

	/// <summary>
	/// The parent is set before localPosition, so x, y and z are an offset in the parent's space.
	/// For example, camswitch at (-6, 3, 5) under the still unturned camera at (0, 5, -10) starts
	/// at world (-6, 8, -5), then moves and turns with the camera.
	/// </summary>
	static GameObject O(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		if (parent) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Returns the same object so it can wrap a maker call. Its children, such as the exit dialog's
	/// yes and no, are also out of activeInHierarchy until it is switched on, so GameObject.Find
	/// and FindWithTag skip them.
	/// </summary>
	static GameObject Off(GameObject g)
	{
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// Show prints the sprite by the object's own name.
	/// </summary>
	static GameObject Picture(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = O(name, x, y, z, parent, tag);
		g.AddComponent<SpriteRenderer>().sprite = A<Sprite>(name);
		return g;
	}

	/// <summary>
	/// The collider gives the host's Spot a ray hit on this object; without one, Spot falls back to
	/// the first camera that has the object on screen.
	/// </summary>
	static GameObject Button(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = Picture(name, x, y, z, parent, tag);
		g.AddComponent<BoxCollider>();
		return g;
	}

	/// <summary>
	/// Always a root object; trigger is set for the parking spots and coli below.
	/// </summary>
	static GameObject Box(string name, float x, float y, float z, Vector3 size, string tag = "Untagged", bool trigger = false)
	{
		GameObject g = O(name, x, y, z, null, tag);
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = size;
		b.isTrigger = trigger;
		return g;
	}

	/// <summary>
	/// Rotation.Update scales speed by Time.deltaTime. At timeScale 1 a frame is 0.02 s, so
	/// truck1's 45 turns it 0.9 degrees a frame and the rotors' 720 turn them 14.4.
	/// </summary>
	static GameObject Spinner<T>(string name, float x, float y, float z, GameObject parent, string tag, Vector3 speed) where T : Rotation, new()
	{
		GameObject g = O(name, x, y, z, parent, tag);
		g.AddComponent<T>().speed = speed;
		return g;
	}

	static Camera Cam(string name, float x, float y, float z, string tag = "Untagged") => O(name, x, y, z, null, tag).AddComponent<Camera>();

	static TextMesh Text(string name, float x, float y, float z) => O(name, x, y, z).AddComponent<TextMesh>();

	/// <summary>
	/// Names count from name0, so Materials(45, "material") gives material0 to material44.
	/// </summary>
	static Material[] Materials(int n, string name) => Enumerable.Range(0, n).Select(i => A<Material>(name + i)).ToArray();

	static void Menu()
	{
		// Cameras are unturned, so this one at z -10 looks along +z at the buttons on z 0; the
		// dialog's buttons at z -1 sit nearer it.
		Cam("maincamera", 0, 0, -10, "MainCamera");
		mainmenu m = O("menu", 0, 0, 0).AddComponent<mainmenu>();
		m.play = Button("play", 0, 1, 0);
		m.moreapps = Button("moreapps", -4, -2, 0);
		m.fb = Button("feedback", 4, -2, 0);
		m.exit = Button("exit", 6, 3, 0);
		m.dialogexit = Off(O("dialogexit", 0, 0, 0));
		m.yes = Button("yes", -2, -4, -1, m.dialogexit);
		m.no = Button("no", 2, -4, -1, m.dialogexit);
	}

	static void Picker()
	{
		Cam("maincamera", 0, 0, -10, "MainCamera");
		excavatorselectionscript s = O("picker", 0, 0, 0).AddComponent<excavatorselectionscript>();
		// left, right and select are stored in no field of the picker script.
		Button("left", -6, 0, 0);
		Button("right", 6, 0, 0);
		Button("select", 0, -4, 0);
		s.buy = Button("buy", 4, -4, 0);
		// red and yellow share one spot at z 1, behind the z 0 buttons and without colliders; the
		// two busbar pictures also share one spot.
		s.red = Picture("red", 0, 1, 1);
		s.yellow = Picture("yellow", 0, 1, 1);
		s.yelowbusbar = Picture("yelowbusbar", 0, -2, 1);
		s.whitebusbar = Picture("whitebusbar", 0, -2, 1);
		s.price = Text("price", 0, 3, 0);
		s.cash = Text("cash", 6, 4, 0);
		s.cashdialog = Off(O("cashdialog", 0, 0, 0));
		s.Okbutton = Button("okbutton", 0, -1, -1, s.cashdialog);
		s.t = O("t", 0, 1, 2);
		s.mat1 = A<Material>("mat1");
		s.mat2 = A<Material>("mat2");
		s.materials = Materials(45, "material");
	}

	static void Level()
	{
		// The follow camera, with the camera switch button pinned in front of it.
		GameObject main = Cam("maincamera", 0, 5, -10, "MainCamera").gameObject;
		GameDialogs d = main.AddComponent<GameDialogs>();
		TimeController tc = main.AddComponent<TimeController>();
		SmoothFollow f = main.AddComponent<SmoothFollow>();
		main.AddComponent<AudioSource>();
		GameObject sw = Button("camswitch", -6, 3, 5, main);
		CameraSwitchScript cs = sw.AddComponent<CameraSwitchScript>();
		sw.AddComponent<Mybutton>();
		sw.AddComponent<AudioSource>();
		cs.UpperCamera = main.camera;
		cs.clip = A<AudioClip>("clip");
		cs.cam2 = A<Sprite>("cam2");
		// A second camera far below the world, at y -1000, handed to the truck's controller as
		// inerCam.
		GameObject inside = Cam("insidecamera", 0, -1000, 0, "innerCamera").gameObject;

		// The HUD, away from the world.
		Camera hud = Cam("hudcamera", 0, 1000, 0);
		// The parent excavatorcontrollers is made inline at the origin, so pause's offset is its
		// world spot, 1010 along +z from the HUD camera at (0, 1000, 0).
		GameObject pause = Button("pause", 7, 1004, 1010, O("excavatorcontrollers", 0, 0, 0), "pause");
		GameObject cc = O("carcontrols", 0, 0, 0);
		// The car buttons hang under carcontrols, so switching that one object off takes the whole
		// row out of activeInHierarchy.
		GameObject gas = Button("gas", 6, 997, 1010, cc), brake = Button("brake", 4, 997, 1010, cc), gear = Button("gear", 6, 999, 1010, cc);
		GameObject joystick = Button("joystick", -6, 997, 1010, cc), horn = Button("horn", -4, 997, 1010, cc);
		GameObject water = Button("water", -2, 997, 1010, cc), camera = Button("camera", 0, 997, 1010, cc);
		GameObject hali = Off(O("halicontrols", 0, 0, 0));
		// life1 to life5 sit at x -7 to -3 (i - 8). The same array goes to the enemy, whose
		// lifeCount of 5 matches it.
		GameObject[] lives = Enumerable.Range(1, 5).Select(i => Picture("life" + i, i - 8, 1004, 1010)).ToArray();
		tc.timeTM = Text("time", 0, 1004, 1010);
		tc.gameControler = cc;
		tc.buttonPaused = pause;
		tc.cam = hud;
		d.CarControl = cc;
		d.HaliControl = hali;
		d.success = Off(O("success", 0, 0, 0));
		d.failed = Off(O("failed", 0, 0, 0));
		d.timesup = Off(O("timesup", 0, 0, 0));
		d.gameover = Off(O("gameover", 0, 0, 0));
		d.paused = Off(O("paused", 0, 0, 0));
		d.allBG = Off(O("allBG", 0, 0, 0));
		d.loading = Off(O("loading", 0, 0, 0));
		d.playerControl = O("playerControl", 0, 0, 0);
		d.racepad = gas;
		d.breakpad = brake;
		d.gearpad = gear;
		d.siren = water;

		// The truck, its wheels and its controls.
		GameObject car = Box("car", 0, 0.5f, 0, new Vector3(2, 1, 4));
		Rigidbody body = car.AddComponent<Rigidbody>();
		body.mass = 1000;
		body.drag = 0.5f;
		car.AddComponent<AudioSource>();
		CarController c = car.AddComponent<CarController>();
		Detection2 det = car.AddComponent<Detection2>();
		car.AddComponent<Rotation>();
		string[] corners = { "FL", "FR", "RL", "RR" };
		// By index, even is left (x -1) and the first two are front (z 1.5), so FL sits at (-1, 0,
		// 1.5) and RR at (1, 0, -1.5) under the car. The WheelCollider is also what makes Show
		// list each wheel.
		c.wheels = corners.Select((n, i) => O("wheel" + n, i % 2 == 0 ? -1 : 1, 0, i < 2 ? 1.5f : -1.5f, car)).Select(w => { w.AddComponent<WheelCollider>(); return w.transform; }).ToArray();
		// Substring(5) strips "wheel", so wheelFL's tyre is tyreFL, made at the wheel's centre.
		c.tyre = c.wheels.Select(w => O("tyre" + w.name.Substring(5), 0, 0, 0, w.gameObject).transform).ToArray();
		// Disks go only on indices 0 and 1, the two front wheels.
		c.frdisks = new[] { O("discFL", 0, 0, 0, c.wheels[0].gameObject).transform, O("discFR", 0, 0, 0, c.wheels[1].gameObject).transform };
		c.enginePower = 1000;
		c.GasPad = gas;
		c.BreakPad = brake;
		c.GearPad = gear;
		c.joystick = joystick;
		c.hornButton = horn;
		c.water = water;
		c.cameraS = camera;
		c.inerCam = inside;
		c.hcamera = hud;
		// The chained assignment puts one Sprite both on the gear button and in gearForward, so
		// the button starts with it; joyForward and s2 work the same way.
		c.gearForward = gear.GetComponent<SpriteRenderer>().sprite = A<Sprite>("gearForward");
		c.gearReverse = A<Sprite>("gearReverse");
		c.joyForward = joystick.GetComponent<SpriteRenderer>().sprite = A<Sprite>("joyForward");
		c.joyReverse = A<Sprite>("joyReverse");
		c.s1 = A<Sprite>("s1");
		c.s2 = water.GetComponent<SpriteRenderer>().sprite = A<Sprite>("s2");
		c.sound_carIdle = A<AudioClip>("sound_carIdle");
		c.sound_raceUp = A<AudioClip>("sound_raceUp");
		c.hornSound = A<AudioClip>("hornSound");
		c.waterfallSound = A<AudioClip>("waterfallSound");
		f.target = car.transform;

		// Parking spots and what they bring on.
		GameObject parking = Box("parking", 0, 0.5f, 30, new Vector3(3, 1, 5), "Untagged", true);
		det.parking = parking;
		GameObject parking2 = Box("parking2", 20, 0.5f, 30, new Vector3(3, 1, 5), "Untagged", true);
		det.parking3 = Box("parking3", 40, 0.5f, 30, new Vector3(3, 1, 5), "Untagged", true);
		Box("Parking5", 60, 0.5f, 30, new Vector3(3, 1, 5), "Untagged", true);
		Box("coli", -40, 0.5f, 0, new Vector3(3, 1, 3), "coli", true);
		det.parkingRef = O("parkingRef", 0, 0, 36);
		// parkingRef is turned 180 degrees about y, 6 past the first spot; parkingRef2 and
		// parkingRef4 stay unturned.
		det.parkingRef.transform.rotation = Quaternion.Euler(0, 180, 0);
		det.parkingRef2 = O("parkingRef2", 20, 0, 36);
		det.parkingRef4 = O("parkingRef4", 60, 0, 36);
		det.arrow1 = O("arrow1", 0, 3, 30);
		// Only arrow1 starts active, its TargetPod aimed at the first spot.
		det.arrow1.AddComponent<TargetPod>().arrowTarget = parking;
		det.arrow2 = Off(O("arrow2", 20, 3, 30));
		det.arrow3 = Off(O("arrow3", 40, 3, 30));
		det.arrow4 = Off(O("arrow4", 60, 3, 30));
		det.parking22 = Off(O("parking22", 20, 0, 30));
		// truck2 starts off with a kinematic body and doubles as the camera's tar.
		det.truck2 = Off(Box("truck2", 10, 0.5f, -30, new Vector3(2, 1, 4)));
		det.truck2.AddComponent<Rigidbody>().isKinematic = true;
		f.tar = det.truck2.transform;
		Spinner<Rotation>("truck1", -10, 0.5f, -30, null, "truck1", new Vector3(0, 45, 0));
		det.gamecontrol = cc;
		det.newhalicontrol = hali;
		det.completeSound = A<AudioClip>("completeSound");

		// A civilian walking between two points.
		GameObject civ = Box("civilian", -20, 0.5f, 20, new Vector3(1, 2, 1), "Civilian");
		civ.AddComponent<Animation>();
		hoMove walk = civ.AddComponent<hoMove>();
		// The waypoints are 6 apart along z, the first at the civilian's own start.
		walk.waypoints = new[] { O("waypoint1", -20, 0.5f, 20).transform, O("waypoint2", -20, 0.5f, 26).transform };

		// The helicopter, its pad and the obstacle.
		GameObject explosion = Off(O("explosion_Prefab", 0, -500, 0));
		// The helicopter starts off, 40 above ground at z -80 with a non-kinematic body; oldhali
		// is made below it at the same x and z.
		GameObject newhali = Off(Box("newhali", 0, 40, -80, new Vector3(3, 1, 3)));
		newhali.AddComponent<Rigidbody>();
		newhali.AddComponent<AudioSource>();
		finalpoint fp = newhali.AddComponent<finalpoint>();
		detection dt = newhali.AddComponent<detection>();
		// The front rotor spins about y and the back one about x.
		Spinner<fanrotation>("ffan", 0, 1, 0, newhali, "ffan", new Vector3(0, 720, 0));
		Spinner<fanrotation>("bfan", 0, 0.5f, -2, newhali, "bfan", new Vector3(720, 0, 0));
		fp.explosion_Prefab = dt.explosion_Prefab = explosion;
		fp.dialogFail = dt.dialogFail = d.failed;
		fp.gamecontrols = hali;
		fp.CarControls = cc;
		fp.myself = newhali;
		// Dummyobject starts off near finalbase and is the camera's tar2.
		fp.Dummyobject = Off(O("Dummyobject", 100, 0.5f, -110));
		fp.levelfailSound = A<AudioClip>("levelfailSound");
		fp.levelCompleteSound = A<AudioClip>("levelCompleteSound");
		d.hali = det.newhali = newhali;
		det.oldhali = O("oldhali", 0, 0.5f, -80);
		f.tarfor5 = newhali.transform;
		f.tar2 = fp.Dummyobject.transform;
		Box("finalbase", 100, 0, -100, new Vector3(6, 1, 6), "finalbase");
		Box("rock", -100, 2, -100, new Vector3(4, 4, 4), "fail");
		Box("base", 200, 0.5f, -100, new Vector3(6, 1, 6), "base");

		// The enemy, out of range of the player.
		GameObject player = O("player", 300, 0.5f, 300, null, "Player");
		player.AddComponent<AudioSource>();
		// 1000 units from the player along both x and z, about 1414 apart.
		GameObject enemy = O("enemy", 1300, 0.5f, 1300);
		enemy.AddComponent<AudioSource>();
		enem e = enemy.AddComponent<enem>();
		e.Target = player.transform;
		// The gun sits 1 up and 1 ahead of the enemy, at world (1300, 1.5, 1301).
		e.gun_Emitter_Object = O("gun", 0, 1, 1, enemy);
		e.gun_Emitter_Object.AddComponent<ParticleEmitter>();
		e.gun_Emitter_Object.AddComponent<AudioSource>().clip = A<AudioClip>("shot");
		e.ayazLife = lives;
		e.lifeCount = 5;
		e.weapon_Fire_Delay = 1;
		e.bullet_Impact_Prefab = Off(O("bullet_Impact_Prefab", 0, -500, 0));
		e.levelfailSound = A<AudioClip>("levelfailSound");
		// 90 degrees a second is 1.8 a frame at timeScale 1.
		Spinner<rotationexcavator>("mainrotator", -10, 2, -40, null, "mainrotator", new Vector3(0, 90, 0));
		Spinner<rotationexcavator>("backrotator", -12, 2, -40, null, "backrotator", new Vector3(90, 0, 0));

		// The picked truck's tint, and a rising marker.
		GameObject t = O("t", 10, 0.5f, 40);
		t.AddComponent<Renderer>().materials = Materials(9, "truckmat");
		shift s = O("shift", 10, 0.5f, 40).AddComponent<shift>();
		s.t = t;
		O("DelItSelf", 30, 0, -30).AddComponent<DelItSelf>();
	}
}

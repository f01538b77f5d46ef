// The start: plays the engine's part. Loads scene 0, runs its first frame, then reads one command
// a line from standard input (or the file named as the argument) and prints what the game logs.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public const float Step = 0.02f;

	static void Main(string[] args)
	{
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		Console.Write(Start());
		for (string line; (line = input.ReadLine()) != null;)
			Console.Write(Run(line));
	}

	/// <summary>A fresh start: empty prefs, the editor platform, scene 0.</summary>
	public static string Start()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Application.platform = RuntimePlatform.WindowsEditor;
		Input.mouseHeld = false;
		Input.touches.Clear();
		Engine.build = Scenes.Build;
		return Run("level 0");
	}

	/// <summary>Runs one command line and returns what it printed.</summary>
	public static string Run(string line)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
		catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	public static GameObject Find(string name) =>
		Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);

	static float F(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

	// Down and Up last one frame; a new finger is Stationary after its first frame. A level
	// loaded at the end of a frame runs its first frame at once.
	static void Frame()
	{
		bool loaded = Engine.Frame(Step);
		Input.mouseDown = Input.mouseUp = false;
		Input.keyDown = Input.keyUp = KeyCode.None;
		Input.touches = Input.touches.Where(t => t.phase != TouchPhase.Ended).Select(t => new Touch { position = t.position, phase = TouchPhase.Stationary }).ToList();
		if (loaded) Frame();
	}

	// The screen spot of the object through the camera whose ray meets it first.
	static Vector3 Spot(string name)
	{
		GameObject g = Find(name);
		Vector3? seen = null;
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy && o.camera))
		{
			Vector3 p = o.camera.WorldToScreenPoint(g.transform.position);
			if (p.z <= 0 || p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height) continue;
			if (Physics.Raycast(o.camera.ScreenPointToRay(p), out RaycastHit hit) && hit.collider.gameObject == g) return p;
			seen = seen ?? p;
		}
		return seen ?? throw new ArgumentException("no camera sees " + name);
	}

	static void Do(string[] a)
	{
		if (a.Length == 0) return;
		switch (a[0])
		{
			case "level": Application.LoadLevel(int.Parse(a[1])); Engine.Load(); Frame(); break;
			case "click": Do(new[] { "hold", a[1] }); Do(new[] { "release" }); break;
			case "hold": Input.mousePosition = Spot(a[1]); Input.mouseHeld = Input.mouseDown = true; Frame(); break;
			case "release": Input.mouseHeld = false; Input.mouseUp = true; Frame(); break;
			case "touch":
				Vector3 p = Spot(a[1]);
				Input.touches = new[] { new Touch { position = new Vector2(p.x, p.y), phase = TouchPhase.Began } }.ToList();
				Frame();
				break;
			case "lift": // Ended for one frame, then gone
				Input.touches = Input.touches.Select(t => new Touch { position = t.position, phase = TouchPhase.Ended }).ToList();
				Frame();
				Frame();
				break;
			case "key":
				Input.keyDown = Enum.Parse<KeyCode>(a[1]);
				Frame();
				Input.keyUp = Enum.Parse<KeyCode>(a[1]);
				Frame();
				break;
			case "move": Find(a[1]).transform.position = new Vector3(F(a[2]), F(a[3]), F(a[4])); Frame(); break;
			case "wait": for (int i = (int)Math.Round(F(a[1]) / Step); i > 0; i--) Frame(); break;
			case "platform": Application.platform = Enum.Parse<RuntimePlatform>(a[1]); break;
			case "pref": PlayerPrefs.SetInt(a[1], int.Parse(a[2])); break;
			case "call": Call(Find(a[1]), a[2], a.Length > 3 ? new object[] { bool.Parse(a[3]) } : null); Frame(); break;
			case "show": Show(Find(a[1])); break;
			default: Console.WriteLine("unknown command: " + a[0]); break;
		}
	}

	// As a scene's button would: the public method on each of the object's behaviours that has it.
	static void Call(GameObject g, string method, object[] args)
	{
		foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
			try { m?.Invoke(b, args); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
		}
	}

	static void Show(GameObject g)
	{
		Transform t = g.transform;
		Console.WriteLine(g.name + (g.activeInHierarchy ? " active" : " inactive") + " at " + t.position + " turned " + t.localRotation.eulerAngles);
		foreach (Component c in g.GetComponents<Component>())
		{
			string s = c switch
			{
				TextMesh m => "text " + m.text,
				SpriteRenderer r => "sprite " + r.sprite + ", colour " + r.color,
				Renderer r => "material colours " + string.Join(" ", r.materials.Select(x => x.color)),
				WheelCollider w => "wheel motorTorque " + w.motorTorque + ", brakeTorque " + w.brakeTorque + ", steerAngle " + w.steerAngle,
				Collider k => k.enabled ? null : "collider off",
				Rigidbody r => "rigidbody " + (r.isKinematic ? "kinematic" : "free") + ", drag " + r.drag + ", mass " + r.mass,
				AudioSource au => "sound " + (au.clip ? au.clip.name : "none") + (au.isPlaying ? " playing" : " stopped") + ", pitch " + au.pitch,
				Behaviour b => b.GetType().Name + (b.enabled ? "" : " (disabled)"),
				_ => null
			};
			if (s != null) Console.WriteLine("  " + s);
		}
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).GetComponent<WheelCollider>()) Show(t.GetChild(i).gameObject);
	}
}

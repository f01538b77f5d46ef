// Stand-in for the rest of the Unity engine API that the game's scripts call: time, application,
// screen, camera, input, prefs, resources, sound, sprites, text and the Android Java bridge (the
// Java side is not rebuilt; its calls are printed). Sounds, URLs and quits are printed, not played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Return, Escape, Space }
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public static class Time
	{
		public static float timeScale = 1, deltaTime;
		public static float timeSinceLevelLoad => (float)Engine.levelTime;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static int loadedLevel;

		// Takes effect at the end of the frame.
		public static void LoadLevel(int index)
		{
			Debug.Log("load level " + index);
			Engine.pending = index;
		}

		public static void Quit() => Debug.Log("quit");
		public static void OpenURL(string url) => Debug.Log("open url: " + url);
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	/// <summary>Orthographic: a screen pixel is orthographicSize / (height / 2) world units.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		float unit => orthographicSize * 2 / Screen.height;

		public static Camera main => GameObject.FindWithTag("MainCamera")?.camera;

		public Vector3 ScreenToWorldPoint(Vector3 p) =>
			transform.position + transform.rotation * new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			return new Vector3(l.x / unit + Screen.width / 2f, l.y / unit + Screen.height / 2f, l.z);
		}

		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward);
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>The host sets what the next frame sees; Down and Up last one frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition, acceleration;
		public static bool mouseHeld, mouseDown, mouseUp;
		public static List<Touch> touches = new List<Touch>();
		public static KeyCode keyDown, keyUp;

		/// <summary>
		/// Only button 0 answers here; Unity also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		/// <summary>
		/// At most one key is down per frame here, unlike Unity, where several keys can go down in
		/// the same frame.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) => keyDown == key;
		public static bool GetKeyUp(KeyCode key) => keyUp == key;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Only ints are kept, in memory for the run and never written out, unlike Unity, which
		/// saves prefs to disk.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public static class Resources
	{
		// Missing art is a blank placeholder named after its path.
		public static Object Load(string path, Type type)
		{
			Object o = (Object)Activator.CreateInstance(type);
			o.name = path;
			return o;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class Material : Object { public Color color = Color.white; }

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true, isPlaying;
		public float volume = 1, pitch = 1;
		public AudioRolloffMode rolloffMode;

		void Say(string what) => Debug.Log("sound: " + name + " " + what);
		static string Name(AudioClip c) => c ? c.name : "nothing";

		public void Play() { isPlaying = true; Say("plays " + Name(clip) + (loop ? " looped" : "")); }
		public void PlayOneShot(AudioClip c) => Say("plays " + Name(c));
		public void PlayDelayed(float delay) { isPlaying = true; Say("plays " + Name(clip) + (loop ? " looped" : "") + " in " + delay + " s"); }
		public void Stop() { isPlaying = false; Say("stops"); }
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Animation : Behaviour
	{
		/// <summary>
		/// Always true here; Unity returns false when no clip of that name exists.
		/// </summary>
		public bool Play(string animation)
		{
			Debug.Log("animation: " + name + " plays " + animation);
			return true;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class AndroidJavaObject
	{
		protected string cls;
		public AndroidJavaObject(string className) { cls = className; }
		public void Call(string method) => Debug.Log("android: " + cls + "." + method);
		/// <summary>
		/// No Java method is called: this returns a new object of the same class name, unlike
		/// Unity, which runs the static method.
		/// </summary>
		public T CallStatic<T>(string method) => (T)(object)new AndroidJavaObject(cls);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

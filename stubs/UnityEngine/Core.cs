// Stand-in for the Unity engine's objects and frame loop: GameObject, components, MonoBehaviour
// callbacks and coroutines, run by the static Engine class that the host drives. Plain, with no
// physics simulation and no rendering; only what the game's scripts, stubs and host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool Dead(Object o) => (object)o == null || o.destroyed;
		public static implicit operator bool(Object o) => !Dead(o);
		public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : (object)a == b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object b ? this == b : o == null && Dead(this);
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Gives the name alone; Unity's Object.ToString adds the type in brackets.
		/// </summary>
		public override string ToString() => name;

		/// <summary>
		/// Makes an empty GameObject named after the original plus (Clone), with no components or
		/// children copied; Unity copies the whole original.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject g = new GameObject(original.name + "(Clone)");
			g.transform.position = position;
			g.transform.rotation = rotation;
			return g;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		bool self = true;
		internal List<Component> comps = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform => (Transform)comps[0];
		public bool activeSelf => self;
		public bool activeInHierarchy => self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's enabled
		/// scripts.
		/// </summary>
		public void SetActive(bool value) { self = value; }
		public T GetComponent<T>() where T : Component => comps.OfType<T>().FirstOrDefault();
		public Component GetComponent(string type) => comps.FirstOrDefault(c => c.GetType().Name == type);
		public T[] GetComponents<T>() where T : Component => comps.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.go = this;
			comps.Add(c);
			return c;
		}

		public Camera camera => GetComponent<Camera>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

		// "parent/child" paths match from the found object up through its parents.
		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			return Engine.objects.FirstOrDefault(o => {
				if (!o.activeInHierarchy) return false;
				Transform t = o.transform;
				for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
					if (t == null || t.name != parts[i]) return false;
				return true;
			});
		}

		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);

		public void SendMessageUpwards(string method)
		{
			bool got = false;
			for (Transform t = transform; t != null; t = t.parent)
				foreach (MonoBehaviour b in t.gameObject.comps.OfType<MonoBehaviour>().ToList())
					got |= Engine.Call(b, method);
			// Only a log line here; Unity reports a missing receiver as an error by default.
			if (!got) Debug.Log("SendMessage " + method + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public string tag => go.tag;
		public T GetComponent<T>() where T : Component => go.GetComponent<T>();
		public Component GetComponent(string type) => go.GetComponent(type);
		public void SendMessageUpwards(string method) => go.SendMessageUpwards(method);
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();
		public Renderer renderer => GetComponent<Renderer>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
		public Collider collider => GetComponent<Collider>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);

		/// <summary>
		/// A name with no matching method starts nothing and prints nothing, where Unity logs an
		/// error; both overloads return void, where Unity returns a Coroutine.
		/// </summary>
		public void StartCoroutine(string method)
		{
			MethodInfo m = Engine.Method(GetType(), method);
			if (m != null) StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public void StopAllCoroutines() => Engine.cos.ForEach(c => c.done |= c.owner == this);
	}

	public class Transform : Component
	{
		Transform p;
		List<Transform> kids = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get => p;
			// Keeps localPosition and localRotation, so the world position shifts with the new
			// parent; Unity's parent setter keeps the world position instead.
			set { p?.kids.Remove(this); p = value; value?.kids.Add(this); }
		}

		public Transform GetChild(int i) => kids[i];
		public int childCount => kids.Count;

		public Vector3 position
		{
			get => p == null ? localPosition : p.position + p.rotation * localPosition;
			set => localPosition = p == null ? value : Quaternion.Inverse(p.rotation) * (value - p.position);
		}

		public Quaternion rotation
		{
			get => p == null ? localRotation : p.rotation * localRotation;
			set => localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public void Rotate(Vector3 euler) => Rotate(euler.x, euler.y, euler.z);
	}

	/// <summary>
	/// The frame loop that the host drives (not Unity API): callbacks by reflection, coroutines on
	/// scaled time, contacts and the level loads that Application.LoadLevel asks for.
	/// </summary>
	public static class Engine
	{
		internal class Co { public MonoBehaviour owner; public IEnumerator e; public double until; public int frame; public bool done; }

		public static List<GameObject> objects = new List<GameObject>();
		public static Action<int> build;
		internal static List<Co> cos = new List<Co>();
		internal static int pending = -1, frame;
		internal static double time, levelTime;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo Method(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
			for (Type b = t; m == null && b != null && b != typeof(MonoBehaviour); b = b.BaseType)
				m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			return methods[(t, name)] = m;
		}

		// Calls the method if the behaviour has it; an exception is printed and play goes on.
		internal static bool Call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			try { m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Print(e.InnerException); }
			return true;
		}

		static void Print(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message);

		internal static void Start(MonoBehaviour owner, IEnumerator e)
		{
			Co c = new Co { owner = owner, e = e };
			if (Step(c)) cos.Add(c);
		}

		static bool Step(Co c)
		{
			try
			{
				if (!c.e.MoveNext()) return false;
			}
			catch (Exception e) { Print(e); return false; }
			c.until = c.e.Current is WaitForSeconds w ? time + w.seconds - 1e-6 : -1;
			c.frame = frame;
			return true;
		}

		// Active is checked at each call, since a callback may switch other objects off.
		static void Each(string name, Func<MonoBehaviour, bool> when)
		{
			foreach (MonoBehaviour b in objects.SelectMany(o => o.comps).OfType<MonoBehaviour>().ToList())
				if (b.gameObject.activeInHierarchy && when(b)) Call(b, name);
		}

		/// <summary>Runs one frame; true when it ended with a level load.</summary>
		public static bool Frame(float dt)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			time += Time.deltaTime;
			levelTime += Time.deltaTime;
			Each("Awake", b => !b.awoken && (b.awoken = true));
			Each("Start", b => b.awoken && b.enabled && !b.started && (b.started = true));
			Physics.Contacts();
			Each("Update", b => b.enabled && b.started);
			foreach (Co c in cos.ToList())
				if (!c.done && c.frame != frame && (!c.owner.gameObject.activeInHierarchy || time >= c.until))
					c.done = !c.owner.gameObject.activeInHierarchy || !Step(c);
			cos.RemoveAll(c => c.done);
			Each("LateUpdate", b => b.enabled && b.started);
			if (pending < 0) return false;
			Load();
			return true;
		}

		// Every object goes, then the host's builder makes scene `pending`.
		public static void Load()
		{
			foreach (GameObject o in objects) o.destroyed = true;
			objects.Clear();
			cos.Clear();
			Physics.touching.Clear();
			Application.loadedLevel = pending;
			pending = -1;
			levelTime = 0;
			build(Application.loadedLevel);
		}
	}
}

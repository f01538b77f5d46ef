// Stand-in for the Unity engine's physics: axis-aligned box colliders for raycasts and contacts,
// and plain rigidbody and wheel settings that nothing simulates.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public float drag, mass = 1;
		public Vector3 centerOfMass;
		public RigidbodyInterpolation interpolation;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = new Vector3(1, 1, 1);
		/// <summary>
		/// The transform's rotation and scale are ignored, so the box stays axis-aligned at its
		/// local size; Unity's box follows both.
		/// </summary>
		internal Vector3 min => transform.position + center - size * 0.5f;
		internal Vector3 max => transform.position + center + size * 0.5f;
	}

	public class WheelCollider : Collider
	{
		public float steerAngle, motorTorque, brakeTorque, rpm;
	}

	public struct WheelHit { }

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
		public Collision(Collider other) { collider = other; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

		static List<BoxCollider> Boxes() => Engine.objects.SelectMany(o => o.comps).OfType<BoxCollider>().Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();

		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);

		// The nearest box that the ray enters; one it starts inside is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (BoxCollider b in Boxes())
			{
				Vector3 lo = b.min, hi = b.max;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				float[] o = { origin.x, origin.y, origin.z }, v = { d.x, d.y, d.z }, l = { lo.x, lo.y, lo.z }, h = { hi.x, hi.y, hi.z };
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (Math.Abs(v[i]) < 1e-9) { if (o[i] < l[i] || o[i] > h[i]) far = float.NegativeInfinity; continue; }
					float t1 = (l[i] - o[i]) / v[i], t2 = (h[i] - o[i]) / v[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near > 0 && near <= best)
				{
					best = near;
					hit = new RaycastHit { collider = b, point = origin + d * near, distance = near };
				}
			}
			return hit.collider != null;
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
			return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
		}

		static void Send(Component to, string method, object arg)
		{
			foreach (MonoBehaviour m in to.gameObject.comps.OfType<MonoBehaviour>().ToList()) Engine.Call(m, method, arg);
		}

		// Boxes that start to touch, one of them with a Rigidbody: triggers or collisions on both.
		internal static void Contacts()
		{
			List<BoxCollider> boxes = Boxes();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					// Any Rigidbody counts, kinematic or not; in Unity a kinematic body gets no
					// collision messages against a static collider or another kinematic body.
					if (a.gameObject == b.gameObject || (a.rigidbody == null && b.rigidbody == null) || !Overlap(a, b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					if (a.isTrigger || b.isTrigger) { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); }
					else { Send(a, "OnCollisionEnter", new Collision(b)); Send(b, "OnCollisionEnter", new Collision(a)); }
				}
			// Only non-trigger pairs get an exit here; Unity also sends OnTriggerExit, and Stay
			// messages, and this sends neither.
			foreach ((BoxCollider a, BoxCollider b) in touching.Except(now).ToList())
				if (!a.isTrigger && !b.isTrigger) { Send(a, "OnCollisionExit", new Collision(b)); Send(b, "OnCollisionExit", new Collision(a)); }
			touching = now;
		}
	}
}

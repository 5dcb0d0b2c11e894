// Stand-in for Unity's physics, kept plain: rigidbodies integrate their velocity each fixed step
// (drag, forces; no gravity is simulated), colliders are world-space boxes without rotation, pairs
// that begin or end to overlap get OnTriggerEnter or OnCollisionEnter/OnCollisionExit, and raycasts
// test the same boxes.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		Vector3 pending;
		public Vector3 velocity { get; set; }
		public float drag { get; set; }
		public float mass { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) pending += mode == ForceMode.Force ? force / mass : force;
			else velocity += mode == ForceMode.Impulse ? force / mass : force;
		}

		internal void Integrate(float dt)
		{
			if (isKinematic) { pending = Vector3.zero; return; }
			velocity = (velocity + pending * dt) * Mathf.Clamp01(1f - drag * dt);
			pending = Vector3.zero;
			transform.position += velocity * dt;
		}
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public Vector3 center;

		public Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb) return rb;
				}
				return null;
			}
		}

		internal abstract Vector3 Extents { get; }

		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 c = transform.TransformPoint(center), s = transform.lossyScale;
			Vector3 e = Vector3.Scale(Extents, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			min = c - e;
			max = c + e;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 Extents { get { return size / 2f; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 Extents { get { return new Vector3(radius, radius, radius); } }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;
		public int direction = 1;
		internal override Vector3 Extents {
			get {
				float half = Mathf.Max(radius, height / 2f);
				return new Vector3(direction == 0 ? half : radius, direction == 1 ? half : radius, direction == 2 ? half : radius);
			}
		}
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		static readonly bool[,] ignored = new bool[32, 32];
		static Dictionary<long, KeyValuePair<Collider, Collider>> contacts = new Dictionary<long, KeyValuePair<Collider, Collider>>();
		static readonly HashSet<long> triggerContacts = new HashSet<long>();

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			ignored[layer1, layer2] = ignore;
			ignored[layer2, layer1] = ignore;
		}

		internal static void Reset()
		{
			System.Array.Clear(ignored, 0, ignored.Length);
			contacts.Clear();
			triggerContacts.Clear();
		}

		static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Loop.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider && ((Collider)c).enabled) all.Add((Collider)c);
			return all;
		}

		internal static void Step(float dt)
		{
			foreach (GameObject go in Loop.objects.ToArray()) {
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb && go.activeInHierarchy) rb.Integrate(dt);
			}
			List<Collider> all = Colliders();
			Dictionary<long, KeyValuePair<Collider, Collider>> now = new Dictionary<long, KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if ((!ra && !rb) || ra == rb || ignored[a.gameObject.layer, b.gameObject.layer]) continue;
					Vector3 amin, amax, bmin, bmax;
					a.Bounds(out amin, out amax);
					b.Bounds(out bmin, out bmax);
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					now[(long)a.id << 32 | (uint)b.id] = new KeyValuePair<Collider, Collider>(a, b);
				}
			}
			foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> pair in now) {
				if (contacts.ContainsKey(pair.Key)) continue;
				Collider a = pair.Value.Key, b = pair.Value.Value;
				if (a.isTrigger || b.isTrigger) {
					triggerContacts.Add(pair.Key);
					a.gameObject.SendMessage("OnTriggerEnter", b);
					b.gameObject.SendMessage("OnTriggerEnter", a);
				} else {
					a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b });
					b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a });
				}
			}
			foreach (KeyValuePair<long, KeyValuePair<Collider, Collider>> pair in contacts) {
				if (now.ContainsKey(pair.Key)) continue;
				if (triggerContacts.Remove(pair.Key)) continue;
				Collider a = pair.Value.Key, b = pair.Value.Value;
				if (a && b) {
					a.gameObject.SendMessage("OnCollisionExit", new Collision { collider = b });
					b.gameObject.SendMessage("OnCollisionExit", new Collision { collider = a });
				}
			}
			contacts = now;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			return Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Colliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Vector3 min, max;
				c.Bounds(out min, out max);
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				int axis = -1;
				bool miss = false;
				for (int k = 0; k < 3 && !miss; k++) {
					float o = k == 0 ? origin.x : k == 1 ? origin.y : origin.z;
					float dir = k == 0 ? d.x : k == 1 ? d.y : d.z;
					float lo = k == 0 ? min.x : k == 1 ? min.y : min.z;
					float hi = k == 0 ? max.x : k == 1 ? max.y : max.z;
					if (Mathf.Abs(dir) < 1e-8f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
					if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
					if (t1 > enter) { enter = t1; axis = k; }
					exit = Mathf.Min(exit, t2);
				}
				// A ray that starts inside a collider does not hit it, as in Unity.
				if (miss || axis < 0 || enter > exit || enter < 0f || enter > best) continue;
				Vector3 normal = Vector3.zero;
				float sign = -Mathf.Sign(axis == 0 ? d.x : axis == 1 ? d.y : d.z);
				if (axis == 0) normal.x = sign; else if (axis == 1) normal.y = sign; else normal.z = sign;
				best = enter;
				found = true;
				hit = new RaycastHit { collider = c, distance = enter, point = origin + d * enter, normal = normal };
			}
			return found;
		}
	}
}

// Stand-in for Unity 4's physics, plainly: bodies fall and take forces, overlaps send trigger and
// collision messages, rays find the nearest collider; there is no contact response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Moves non-kinematic bodies each fixed step by force, gravity and position constraints. It
	/// then tests pairs of enabled colliders on different bodies for box or sphere overlap and
	/// sends trigger or collision messages, keeping the previous step's pairs to tell Enter, Stay
	/// and Exit apart.
	/// </summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public bool isKinematic;
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
		internal Vector3 force;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		// A force acts over the next physics step.
		public void AddForce(Vector3 f)
		{
			force += f;
		}

		public void AddRelativeForce(Vector3 f)
		{
			force += rotation * f;
		}

		/// <summary>
		/// The body jumps at once, whereas Unity moves it during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 p)
		{
			position = p;
		}

		/// <summary>
		/// Rotation constraints, drag and angularVelocity are ignored here, unlike Unity.
		/// </summary>
		internal void Step(float dt)
		{
			if (!isKinematic) {
				Vector3 v = velocity + force * (dt / mass);
				if (useGravity) {
					v += Physics.gravity * dt;
				}
				if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
				if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
				if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
				velocity = v;
				position += v * dt;
			}
			force = Vector3.zero;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The body that moves this collider: its own or its nearest parent's.
		public Rigidbody attachedRigidbody
		{
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) {
						return r;
					}
				}
				return null;
			}
		}

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		internal virtual bool Overlaps(Collider other)
		{
			Bounds a = bounds, b = other.bounds;
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
		}

		// Distance along the ray to the collider's world box, or -1 when missed.
		internal virtual float Hit(Ray ray)
		{
			Bounds b = bounds;
			double near = double.NegativeInfinity, far = double.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-9) {
					if (o[i] < lo[i] || o[i] > hi[i]) {
						return -1;
					}
				} else {
					double t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
			}
			return near <= far && far >= 0 ? (float)Math.Max(near, 0) : -1;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public Vector3 center;

		// The world box that holds the rotated, scaled collider.
		public override Bounds bounds
		{
			get {
				Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++) {
					Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
					Vector3 p = transform.TransformPoint(center + Vector3.Scale(corner, size));
					b.Encapsulate(new Bounds(p, Vector3.zero));
				}
				return b;
			}
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;

		float WorldRadius
		{
			get {
				Vector3 s = transform.lossyScale;
				return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			}
		}

		public override Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(center), Vector3.one * (2 * WorldRadius)); }
		}

		internal override bool Overlaps(Collider other)
		{
			Vector3 c = transform.TransformPoint(center);
			SphereCollider sphere = other as SphereCollider;
			if (sphere != null) {
				return Vector3.Distance(c, sphere.transform.TransformPoint(sphere.center)) <= WorldRadius + sphere.WorldRadius;
			}
			Bounds b = other.bounds;
			return Vector3.Distance(c, Vector3.Max(b.min, Vector3.Min(c, b.max))) <= WorldRadius;
		}

		internal override float Hit(Ray ray)
		{
			Vector3 m = ray.origin - transform.TransformPoint(center);
			float r = WorldRadius;
			float bq = Vector3.Dot(m, ray.direction), cq = Vector3.Dot(m, m) - r * r;
			float disc = bq * bq - cq;
			if (disc < 0 || (cq > 0 && bq > 0)) {
				return -1;
			}
			return Math.Max(0f, -bq - (float)Math.Sqrt(disc));
		}
	}

	public class ConfigurableJoint : Component
	{
		public ConfigurableJointMotion xMotion;
		public ConfigurableJointMotion yMotion;
		public ConfigurableJointMotion zMotion;
	}

	public class Collision
	{
		public readonly Collider collider;

		internal Collision(Collider collider)
		{
			this.collider = collider;
		}

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static void Reset()
		{
			touching.Clear();
		}

		static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Scene.Active()) {
				foreach (Component c in go.components) {
					Collider col = c as Collider;
					if (col != null && col.enabled && !col.destroyed) {
						all.Add(col);
					}
				}
			}
			return all;
		}

		// Moves the bodies, then sends Enter, Stay and Exit for every overlap that involves a body.
		internal static void Step(float dt)
		{
			foreach (GameObject go in Scene.Active()) {
				Rigidbody r = go.GetComponent<Rigidbody>();
				if (r != null) {
					r.Step(dt);
				}
			}
			List<Collider> all = Colliders();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Rigidbody a = all[i].attachedRigidbody, b = all[j].attachedRigidbody;
					if ((a == null && b == null) || a == b || !all[i].Overlaps(all[j])) {
						continue;
					}
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(all[i], all[j]);
					now.Add(pair);
					Send(pair, touching.Contains(pair) ? "Stay" : "Enter");
				}
			}
			foreach (KeyValuePair<Collider, Collider> pair in touching) {
				if (!now.Contains(pair) && pair.Key && pair.Value) {
					Send(pair, "Exit");
				}
			}
			touching = now;
		}

		static void Send(KeyValuePair<Collider, Collider> pair, string phase)
		{
			Collider a = pair.Key, b = pair.Value;
			if (a.isTrigger || b.isTrigger) {
				Notify(a, "OnTrigger" + phase, b);
				Notify(b, "OnTrigger" + phase, a);
			} else if (phase != "Stay" && (Moving(a) || Moving(b))) {
				Notify(a, "OnCollision" + phase, new Collision(b));
				Notify(b, "OnCollision" + phase, new Collision(a));
			}
		}

		static bool Moving(Collider c)
		{
			Rigidbody r = c.attachedRigidbody;
			return r != null && !r.isKinematic;
		}

		// The message goes to the collider's object and to its body's object.
		static void Notify(Collider c, string message, object arg)
		{
			if (!c || !c.gameObject.activeInHierarchy) {
				return;
			}
			c.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody r = c.attachedRigidbody;
			if (r != null && r.gameObject != c.gameObject) {
				r.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			}
		}

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float best = distance;
			foreach (Collider c in Colliders()) {
				float d = c.Hit(ray);
				if (d >= 0 && d <= best) {
					best = d;
					// Only collider is set; point, normal and distance keep their defaults, unlike
					// Unity's hit.
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}
}

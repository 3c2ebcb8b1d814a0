// Stand-in for the Unity engine's physics, kept plain: every collider is an axis-aligned box from its
// object's position and scale; a Rigidbody's velocity (and gravity) moves it each fixed step, and a
// box that starts to overlap another sends OnTriggerEnter or OnCollisionEnter to both objects.
// Raycast, Linecast and OverlapSphere test the boxes, with layer masks.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Collisions here only raise enter messages: bodies pass through each other with no push
	/// apart, and no exit or stay messages are sent, unlike Unity's physics.
	/// </summary>
	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal bool Live { get { return enabled && !destroyed && gameObject.inScene && gameObject.activeInHierarchy; } }

		/// <summary>
		/// The box comes from the object's scale alone, with rotation and any collider size or
		/// centre left out, so a rotated Unity collider has a different shape.
		/// </summary>
		internal void Bounds (out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 half = new Vector3 (Math.Abs (s.x), Math.Abs (s.y), Math.Abs (s.z)) / 2;
			min = transform.position - half;
			max = transform.position + half;
		}
	}

	public class BoxCollider : Collider
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public bool isKinematic;
		public bool useGravity = true;
		public bool detectCollisions = true;

		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 away = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
			float distance = Vector3.Distance (transform.position, explosionPosition);
			if (isKinematic || distance > explosionRadius)
				return;
			// The push goes straight into velocity with no mass, whereas Unity's AddExplosionForce
			// applies a force that a heavier body feels less.
			velocity += away.normalized * (explosionForce * (1 - distance / explosionRadius) * Time.fixedDeltaTime);
		}
	}

	public static class LayerMask
	{
		private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Player", "DynamicObjects", "T4MObj" };

		public static int NameToLayer (string layerName)
		{
			return Array.IndexOf (names, layerName);
		}
	}

	public static class Physics
	{
		private const int DefaultRaycastLayers = ~(1 << 2);
		private static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>> ();

		private static List<Collider> Colliders ()
		{
			List<Collider> found = new List<Collider> ();
			foreach (GameObject go in Host.SceneObjects ())
				foreach (Component c in go.components)
					if (c is Collider && ((Collider)c).Live)
						found.Add ((Collider)c);
			return found;
		}

		internal static void Clear ()
		{
			touching.Clear ();
		}

		internal static void Step (float dt)
		{
			// A Rigidbody with no live collider, or with detectCollisions off, never moves here,
			// whereas Unity still moves it under gravity.
			List<Collider> colliders = Colliders ();
			List<Collider> movers = new List<Collider> ();
			foreach (Collider c in colliders) {
				Rigidbody body = c.gameObject.GetComponent<Rigidbody> ();
				if (body == null || !body.detectCollisions)
					continue;
				if (!body.isKinematic) {
					if (body.useGravity)
						body.velocity += new Vector3 (0, -9.81f, 0) * dt;
					body.transform.position += body.velocity * dt;
				}
				movers.Add (c);
			}
			foreach (Collider a in movers)
				foreach (Collider b in colliders) {
					if (a == b || a.gameObject == b.gameObject || (movers.Contains (b) && movers.IndexOf (b) < movers.IndexOf (a)))
						continue;
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider> (a, b);
					Vector3 aMin, aMax, bMin, bMax;
					a.Bounds (out aMin, out aMax);
					b.Bounds (out bMin, out bMax);
					bool overlap = aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.y <= bMax.y && bMin.y <= aMax.y && aMin.z <= bMax.z && bMin.z <= aMax.z;
					if (!overlap) {
						touching.Remove (pair);
						continue;
					}
					if (!touching.Add (pair) || !a.Live || !b.Live)
						continue;
					if (a.isTrigger || b.isTrigger) {
						Send (a.gameObject, "OnTriggerEnter", b);
						Send (b.gameObject, "OnTriggerEnter", a);
					} else {
						Vector3 point = (Max (aMin, bMin) + Min (aMax, bMax)) / 2;
						Send (a.gameObject, "OnCollisionEnter", Contact (b.gameObject, point));
						Send (b.gameObject, "OnCollisionEnter", Contact (a.gameObject, point));
					}
				}
		}

		private static Collision Contact (GameObject other, Vector3 point)
		{
			return new Collision { gameObject = other, contacts = new[] { new ContactPoint { point = point } } };
		}

		private static Vector3 Max (Vector3 a, Vector3 b) { return new Vector3 (Math.Max (a.x, b.x), Math.Max (a.y, b.y), Math.Max (a.z, b.z)); }
		private static Vector3 Min (Vector3 a, Vector3 b) { return new Vector3 (Math.Min (a.x, b.x), Math.Min (a.y, b.y), Math.Min (a.z, b.z)); }

		/// <summary>Sent to every awake script of the object, enabled or not, as the engine does.</summary>
		private static void Send (GameObject go, string message, object argument)
		{
			foreach (Component c in go.components.ToArray ())
				if (c is Behaviour && ((Behaviour)c).awoken && !go.destroyed)
					Messages.Call (c, message, argument);
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit ();
			bool found = false;
			foreach (Collider c in Colliders ()) {
				float distance;
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && Intersect (ray, c, out distance) && distance <= maxDistance && (!found || distance < hitInfo.distance)) {
					found = true;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, distance = distance, collider = c };
				}
			}
			return found;
		}

		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast (new Ray (origin, direction), out hitInfo, maxDistance, layerMask);
		}

		public static bool Linecast (Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			return Raycast (new Ray (start, end - start), out hitInfo, Vector3.Distance (start, end), layerMask);
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider> ();
			foreach (Collider c in Colliders ()) {
				Vector3 min, max;
				c.Bounds (out min, out max);
				Vector3 nearest = Max (min, Min (max, position));
				if ((DefaultRaycastLayers & (1 << c.gameObject.layer)) != 0 && Vector3.Distance (nearest, position) <= radius)
					found.Add (c);
			}
			return found.ToArray ();
		}

		/// <summary>Where the ray enters the box; a ray that starts inside a box does not hit it.</summary>
		private static bool Intersect (Ray ray, Collider c, out float distance)
		{
			Vector3 min, max;
			c.Bounds (out min, out max);
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			bool inside = true;
			for (int i = 0; i < 3; i++) {
				inside &= o [i] >= lo [i] && o [i] <= hi [i];
				if (Math.Abs (d [i]) < 1e-8f) {
					if (o [i] < lo [i] || o [i] > hi [i]) {
						distance = 0;
						return false;
					}
					continue;
				}
				float t1 = (lo [i] - o [i]) / d [i], t2 = (hi [i] - o [i]) / d [i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			distance = near;
			return !inside && near <= far;
		}
	}
}

// Stand-in for Unity's physics: box colliders compared by their world bounds each step (rotation ignored), trigger and
// collision messages, raycasts and layers. Bodies are not simulated: forces only change the stored velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		public float mass = 1f;
		public Vector3 velocity, angularVelocity;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			// Velocity changes here even on a kinematic body and ignores constraints. In Unity,
			// forces on a kinematic Rigidbody have no effect.
			velocity += mode == ForceMode.VelocityChange ? force : mode == ForceMode.Impulse ? force / mass
				: mode == ForceMode.Acceleration ? force * Time.fixedDeltaTime : force * Time.fixedDeltaTime / mass;
		}

		// The push fades with the distance from the explosion, to nothing at its radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 away = transform.position - from;
			float falloff = explosionRadius > 0 ? Mathf.Clamp01(1f - away.magnitude / explosionRadius) : 1f;
			AddForce(away.normalized * explosionForce * falloff, mode);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The body this collider belongs to: a Rigidbody on its object or on a parent.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.gameObject.rigidbody; if (r != null) return r; }
				return null;
			}
		}

		internal virtual Bounds WorldBounds() { return new Bounds(transform.position, Vector3.zero); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override Bounds WorldBounds()
		{
			Vector3 s = Vector3.Scale(transform.lossyScale, size);
			return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
		}
	}

	internal struct Bounds
	{
		public Vector3 min, max;
		public Bounds(Vector3 center, Vector3 size) { min = center - size * 0.5f; max = center + size * 0.5f; }
		public Vector3 center { get { return (min + max) * 0.5f; } }
		public bool Overlaps(Bounds o) { return min.x <= o.max.x && o.min.x <= max.x && min.y <= o.max.y && o.min.y <= max.y && min.z <= o.max.z && o.min.z <= max.z; }
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public Collider collider;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
		public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(Host.Layers, layerName); }
	}

	public static class Physics
	{
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

		internal static void Reset() { ignored.Clear(); touching.Clear(); }

		public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			if (ignore) { ignored.Add((collider1, collider2)); ignored.Add((collider2, collider1)); }
			else { ignored.Remove((collider1, collider2)); ignored.Remove((collider2, collider1)); }
		}

		static List<Collider> ActiveColliders()
		{
			return Engine.SceneObjects().Where(g => g.IsLive).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
		}

		// Sends Enter for new overlaps and Exit for ended ones.
		internal static void Step()
		{
			// Sorted by their left edge, so each collider is compared only with those it may reach along x.
			List<Collider> all = ActiveColliders();
			var bounds = all.ToDictionary(c => c, c => c.WorldBounds());
			var bodies = all.ToDictionary(c => c, c => c.attachedRigidbody);
			all.Sort((a, b) => bounds[a].min.x.CompareTo(bounds[b].min.x));
			var now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count && bounds[all[j]].min.x <= bounds[all[i]].max.x; j++)
				{
					Collider a = all[i], b = all[j];
					Rigidbody ra = bodies[a], rb = bodies[b];
					if (ra != null && ra == rb || ignored.Contains((a, b)) || !bounds[a].Overlaps(bounds[b])) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (trigger ? ra == null && rb == null : !(ra != null && !ra.isKinematic || rb != null && !rb.isKinematic)) continue;
					now[a.id < b.id ? (a, b) : (b, a)] = trigger;
				}
			var previous = touching;
			touching = now;
			foreach (var pair in now.Keys.Where(p => !previous.ContainsKey(p)).ToList())
				Notify(pair.Item1, pair.Item2, now[pair], "Enter", bounds);
			foreach (var pair in previous.Keys.Where(p => !now.ContainsKey(p) && p.Item1 != null && p.Item2 != null).ToList())
				Notify(pair.Item1, pair.Item2, previous[pair], "Exit", null);
		}

		static void Notify(Collider a, Collider b, bool trigger, string phase, Dictionary<Collider, Bounds> bounds)
		{
			Bounds ba = bounds != null ? bounds[a] : a.WorldBounds(), bb = bounds != null ? bounds[b] : b.WorldBounds();
			Send(a, b, trigger, phase, ba, bb);
			Send(b, a, trigger, phase, bb, ba);
		}

		static void Send(Collider self, Collider other, bool trigger, string phase, Bounds mine, Bounds theirs)
		{
			if (self.destroyed || other.destroyed) return;
			object arg = other;
			if (!trigger)
			{
				Vector3 overlapMin = new Vector3(Mathf.Max(mine.min.x, theirs.min.x), Mathf.Max(mine.min.y, theirs.min.y), Mathf.Max(mine.min.z, theirs.min.z));
				Vector3 overlapMax = new Vector3(Mathf.Min(mine.max.x, theirs.max.x), Mathf.Min(mine.max.y, theirs.max.y), Mathf.Min(mine.max.z, theirs.max.z));
				arg = new Collision { collider = other, contacts = new[] { new ContactPoint { point = (overlapMin + overlapMax) * 0.5f, normal = Normal(mine, theirs, overlapMax - overlapMin) } } };
			}
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			var receivers = new List<GameObject> { self.gameObject };
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject) receivers.Add(body.gameObject);
			foreach (GameObject g in receivers)
				foreach (Component c in g.components.ToList())
					if (c is MonoBehaviour && !c.destroyed) Engine.Send(c, message, arg);
		}

		// Along the axis of least overlap, pointing from the other collider towards this one.
		static Vector3 Normal(Bounds mine, Bounds theirs, Vector3 overlap)
		{
			Vector3 d = mine.center - theirs.center;
			if (overlap.x <= overlap.y && overlap.x <= overlap.z) return new Vector3(d.x < 0 ? -1 : 1, 0, 0);
			if (overlap.y <= overlap.z) return new Vector3(0, d.y < 0 ? -1 : 1, 0);
			return new Vector3(0, 0, d.z < 0 ? -1 : 1);
		}

		// The nearest collider on a layer in the mask that the ray meets within the distance.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			float best = float.MaxValue;
			foreach (Collider c in ActiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.WorldBounds();
				// tMin starts at 0, so a box that contains the origin is hit at the origin itself,
				// unlike Unity, whose Raycast does not detect colliders the ray starts inside.
				float tMin = 0f, tMax = distance;
				Vector3 normal = Vector3.zero;
				bool hit = true;
				for (int axis = 0; axis < 3 && hit; axis++)
				{
					float o = axis == 0 ? origin.x : axis == 1 ? origin.y : origin.z;
					float d = axis == 0 ? dir.x : axis == 1 ? dir.y : dir.z;
					float lo = axis == 0 ? b.min.x : axis == 1 ? b.min.y : b.min.z;
					float hi = axis == 0 ? b.max.x : axis == 1 ? b.max.y : b.max.z;
					if (Mathf.Abs(d) < 1e-8f) { hit = o >= lo && o <= hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					if (t1 > t2) { float swap = t1; t1 = t2; t2 = swap; }
					if (t1 > tMin)
					{
						tMin = t1;
						normal = axis == 0 ? new Vector3(-Mathf.Sign(d), 0, 0) : axis == 1 ? new Vector3(0, -Mathf.Sign(d), 0) : new Vector3(0, 0, -Mathf.Sign(d));
					}
					tMax = Mathf.Min(tMax, t2);
					hit = tMin <= tMax;
				}
				if (hit && tMin < best)
				{
					best = tMin;
					hitInfo = new RaycastHit { point = origin + dir * tMin, normal = normal, collider = c };
				}
			}
			return hitInfo.collider != null;
		}
	}
}

// Engine stand-in (not Unity): every collider is an axis-aligned box at its transform's position,
// sized by its world scale. Queries, triggers, a character controller and rigidbody velocity only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Bounds bounds
		{
			get { Vector3 s = transform.lossyScale; return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))); }
		}
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
	}

	public class BoxCollider : Collider { }
	public class CapsuleCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool freezeRotation;
	}

	public class CharacterController : Collider
	{
		bool inMove; // each controller keeps its own guard against re-entrant hit messages
		public bool isGrounded { get; private set; }

		public void Move(Vector3 motion)
		{
			if (!enabled) return;
			Bounds before = bounds;
			transform.position += motion;
			isGrounded = false;
			var touched = new List<Collider>();
			foreach (Collider c in Physics.Colliders())
			{
				if (c.isTrigger || Engine.Root(c.gameObject) == Engine.Root(gameObject) || !bounds.Intersects(c.bounds)) continue;
				touched.Add(c);
				// The controller is only lifted onto the top of a box it was above before moving;
				// it passes through the sides of boxes, where Unity's controller would stop and
				// slide along them.
				if (before.min.y >= c.bounds.max.y - 1e-4f)
				{
					transform.position += new Vector3(0, c.bounds.max.y - bounds.min.y, 0);
					isGrounded = true;
				}
			}
			if (inMove) return;
			inMove = true;
			try
			{
				foreach (Collider c in touched)
					Engine.SendMessage(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = c, moveDirection = motion.normalized });
			}
			finally { inMove = false; }
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 moveDirection;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public class Collision { public GameObject gameObject; }

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		const int DefaultRaycastLayers = ~(1 << 2);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static List<Collider> Colliders() => Colliders(Engine.Scene());
		static List<Collider> Colliders(IEnumerable<GameObject> scene) =>
			scene.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();

		public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation)
		{
			// orientation is ignored, so the query box is always axis-aligned, unlike Unity.
			var box = new Bounds(center, halfExtents * 2);
			return Colliders().Where(c => c.bounds.Intersects(box)).ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Vector3.Distance(Closest(c.bounds, position), position) <= radius).ToArray();
		}

		static Vector3 Closest(Bounds b, Vector3 p) => new Vector3(
			Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), Mathf.Clamp(p.z, b.min.z, b.max.z));

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
			Raycast(origin, direction, out RaycastHit _, maxDistance, layerMask);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			float best = maxDistance;
			foreach (Collider c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				Bounds b = c.bounds;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z }, lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(dir[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) exit = -1; continue; }
					float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
					enter = Math.Max(enter, Math.Min(t1, t2)); exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter > 0 && enter <= exit && enter <= best)
				{
					best = enter;
					hitInfo = new RaycastHit { collider = c, distance = enter, point = origin + d * enter };
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>One physics step: rigidbody velocities, then trigger enter and exit messages.</summary>
		internal static void Step(List<GameObject> scene)
		{
			foreach (Rigidbody r in scene.SelectMany(g => g.components.OfType<Rigidbody>()))
				if (!r.isKinematic) r.transform.position += r.velocity * Time.deltaTime;
			List<Collider> all = Colliders(scene);
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					// Any pair with a trigger is reported here even when neither has a Rigidbody,
					// whereas Unity sends trigger messages only when one of them has one.
					if ((a.isTrigger || b.isTrigger) && Engine.Root(a.gameObject) != Engine.Root(b.gameObject) && a.bounds.Intersects(b.bounds))
						now.Add((a, b));
				}
			foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList()) Notify(a, b, "OnTriggerEnter");
			foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToList()) Notify(a, b, "OnTriggerExit");
			touching = now;
		}

		static void Notify(Collider a, Collider b, string message)
		{
			if (Live(a) && Live(b)) Engine.SendMessage(a.gameObject, message, b);
			if (Live(a) && Live(b)) Engine.SendMessage(b.gameObject, message, a);
		}
		static bool Live(Collider c) => c && c.enabled && c.gameObject.activeInHierarchy;
	}
}

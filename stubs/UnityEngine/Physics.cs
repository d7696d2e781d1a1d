// Stand-in for the Unity 4 engine (UnityEngine), which is not rebuilt: plain physics. Rigidbodies take
// gravity and forces, with drag, and rest on colliders below them that have no rigidbody; colliders
// are world boxes; overlapping pairs get trigger and collision messages (a trigger message also reaches
// the object of the body that the collider belongs to); rays test the boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public bool isKinematic;
		public bool active { get => gameObject.active; set => gameObject.active = value; }
		/// <summary>A force on a body of mass 1 over one physics step.</summary>
		public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>The collider's box in its own space, before the transform.</summary>
		internal virtual Vector3 LocalSize => Vector3.one;
		internal virtual Vector3 LocalCenter => Vector3.zero;
		internal Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.parent) { var r = t.gameObject.rigidbody; if (r != null) return r; } return null; }
		}
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale, l = LocalSize;
				Vector3 size = new Vector3(Math.Abs(s.x * l.x), Math.Abs(s.y * l.y), Math.Abs(s.z * l.z));
				// A rotated box is bounded by its rotated corners.
				Quaternion q = transform.rotation;
				Vector3 half = size / 2, ext = Vector3.zero;
				for (int i = 0; i < 8; i++)
				{
					Vector3 c = q * new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z);
					ext = new Vector3(Math.Max(ext.x, Math.Abs(c.x)), Math.Max(ext.y, Math.Abs(c.y)), Math.Max(ext.z, Math.Abs(c.z)));
				}
				return new Bounds(transform.TransformPoint(LocalCenter), ext * 2);
			}
		}
		public bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = default;
			// As in Unity, a ray that starts inside the collider does not hit it.
			Bounds box = bounds;
			if (box.Contains(ray.origin) || !box.IntersectRay(ray, out float d) || d > distance) return false;
			// The normal is always straight up in this stub, unlike Unity, which gives the surface
			// normal of the face that was hit.
			hit = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = this, normal = Vector3.up };
			return true;
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
		internal override Vector3 LocalSize => size;
		internal override Vector3 LocalCenter => center;
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		/// <summary>
		/// A sphere collider is handled as a cube of side 2 × radius for rays, overlaps and
		/// resting, unlike Unity, which uses the true sphere.
		/// </summary>
		internal override Vector3 LocalSize => Vector3.one * radius * 2;
		internal override Vector3 LocalCenter => center;
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider?.transform;
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { ignoredLayers.Clear(); ignored.Clear(); touching.Clear(); }

		public static void IgnoreLayerCollision(int a, int b) { ignoredLayers.Add((a, b)); ignoredLayers.Add((b, a)); }
		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add((a, b)); ignored.Add((b, a)); }

		static List<Collider> Colliders() => Engine.Live.Where(g => g.activeInHierarchy)
			.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();

		static bool Ignored(Collider a, Collider b) =>
			ignored.Contains((a, b)) || ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer));

		/// <summary>One physics step: move the bodies, rest them on what lies below, then send the contact messages.</summary>
		internal static void Step(float dt)
		{
			List<Collider> all = Colliders();
			var ground = all.Where(c => !c.isTrigger && c.attachedRigidbody == null).ToList();
			foreach (Rigidbody body in Engine.Live.Where(g => g.activeInHierarchy).Select(g => g.rigidbody).Where(r => r != null && !r.isKinematic).ToList())
			{
				body.velocity += gravity * dt;
				ConstantForce cf = body.constantForce;
				if (cf != null && cf.enabled) body.velocity += cf.force * dt;
				body.velocity *= Math.Max(0, 1 - body.drag * dt);
				Vector3 next = body.transform.position + body.velocity * dt;
				Collider own = body.gameObject.collider;
				if (own != null && !own.isTrigger)
				{
					Bounds b = own.bounds;
					float bottom = b.min.y - body.transform.position.y;
					foreach (Collider g in ground)
					{
						if (Ignored(own, g) || g.gameObject == body.gameObject) continue;
						Bounds gb = g.bounds;
						bool over = next.x + b.extents.x > gb.min.x && next.x - b.extents.x < gb.max.x && next.z + b.extents.z > gb.min.z && next.z - b.extents.z < gb.max.z;
						// A body is stopped only when it falls onto the top of a collider that has
						// no rigidbody; unlike Unity, nothing blocks sideways or upward motion and
						// bodies never push each other.
						if (over && b.center.y >= gb.max.y && next.y + bottom < gb.max.y && body.velocity.y <= 0)
						{
							next.y = gb.max.y - bottom;
							body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
						}
					}
				}
				body.transform.position = next;
			}
			Contacts(all);
		}

		static void Contacts(List<Collider> all)
		{
			var now = new HashSet<(Collider, Collider)>();
			var boxes = all.ToDictionary(c => c, c => c.bounds);
			var bodies = all.ToDictionary(c => c, c => c.attachedRigidbody);
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (bodies[a] == null && bodies[b] == null) continue;
					if (bodies[a] != null && bodies[a] == bodies[b]) continue;
					// Overlap is tested on world-aligned boxes, so rotated colliders touch sooner
					// than in Unity, which uses their real shapes.
					if (Ignored(a, b) || !boxes[a].Intersects(boxes[b])) continue;
					now.Add((a, b));
				}
			foreach (var (a, b) in now)
			{
				bool trigger = a.isTrigger || b.isTrigger;
				bool entered = !touching.Contains((a, b));
				if (trigger)
				{
					string m = entered ? "OnTriggerEnter" : "OnTriggerStay";
					if (!a.destroyed) Trigger(a, bodies[a], m, b);
					if (!b.destroyed) Trigger(b, bodies[b], m, a);
				}
				else if (entered)
				{
					// Only OnCollisionEnter is sent, and relativeVelocity stays zero; Unity also
					// sends OnCollisionStay and OnCollisionExit and fills in the velocity.
					if (!a.destroyed) Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b }, true);
					if (!b.destroyed) Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a }, true);
				}
			}
			foreach (var (a, b) in touching.Where(p => !now.Contains(p)))
				if ((a.isTrigger || b.isTrigger) && !a.destroyed && !b.destroyed)
				{
					Trigger(a, a.attachedRigidbody, "OnTriggerExit", b);
					Trigger(b, b.attachedRigidbody, "OnTriggerExit", a);
				}
			touching = now;
		}

		/// <summary>A trigger message goes to the collider's object and to that of the body it belongs to.</summary>
		static void Trigger(Collider c, Rigidbody body, string message, Collider other)
		{
			Engine.Send(c.gameObject, message, other, true);
			if (body != null && body.gameObject != c.gameObject) Engine.Send(body.gameObject, message, other, true);
		}

		static bool InMask(Collider c, int mask) => (mask & (1 << c.gameObject.layer)) != 0;

		static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Colliders())
				if (InMask(c, layerMask) && c.Raycast(ray, out RaycastHit hit, distance)) hits.Add(hit);
			return hits.ToArray(); // in no order, as Unity's
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask) => RaycastAll(new Ray(origin, direction), distance, layerMask);
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			RaycastHit[] all = RaycastAll(ray, distance, layerMask).OrderBy(h => h.distance).ToArray();
			hit = all.FirstOrDefault();
			return all.Length > 0;
		}
		/// <summary>Every layer but Ignore Raycast (2).</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) => Raycast(ray, out hit, distance, ~4);
		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Colliders().Where(c => new Bounds(c.bounds.center, c.bounds.size + Vector3.one * radius * 2).Contains(position)).ToArray();
	}
}

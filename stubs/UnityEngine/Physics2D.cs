// Stand-in for the Unity engine: 2D physics without a solver. Colliders are axis-aligned boxes, bodies move by
// their velocity each fixed step, overlaps raise the trigger and collision messages, and queries test the boxes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public struct Bounds
	{
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
		public Vector3 extents { get { return m_Extents; } }
		public Vector3 min { get { return m_Center - m_Extents; } }
		public Vector3 max { get { return m_Center + m_Extents; } }
	}

	public enum ForceMode2D
	{
		Force,
		Impulse
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		internal virtual Vector2 LocalSize { get { return Vector2.zero; } }

		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		// The box in the world, turned with its object and grown to stay axis-aligned.
		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				float ex = Math.Abs(LocalSize.x * scale.x) * 0.5f;
				float ey = Math.Abs(LocalSize.y * scale.y) * 0.5f;
				float angle = transform.eulerAngles.z * Mathf.Deg2Rad;
				float c = Math.Abs((float)Math.Cos(angle));
				float s = Math.Abs((float)Math.Sin(angle));
				// Unity tests the turned box itself. Here, overlaps and ray hits test this
				// enclosing axis-aligned box, so a turned box also reaches the empty corners
				// around it. For example, a 1 by 1 box at 45 degrees gives c = s ≈ 0.707 and a box
				// about 1.414 by 1.414.
				return new Bounds(transform.TransformPoint(offset), new Vector3((c * ex + s * ey) * 2f, (s * ex + c * ey) * 2f, 0f));
			}
		}

		internal bool Live { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override Vector2 LocalSize { get { return size; } }

		public Vector2 center
		{
			get { return offset; }
			set { offset = value; }
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float gravityScale = 1f;
		public float mass = 1f;
		public Vector2 centerOfMass;
		internal bool moveQueued;
		internal Vector2 movePosition;
		internal bool rotateQueued;
		internal float moveRotation;

		public float rotation
		{
			get { return transform.eulerAngles.z; }
			set { transform.rotation = Quaternion.Euler(0f, 0f, value); }
		}

		public void MovePosition(Vector2 position)
		{
			moveQueued = true;
			movePosition = position;
		}

		public void MoveRotation(float angle)
		{
			rotateQueued = true;
			moveRotation = angle;
		}

		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
		}
	}

	public class Collision2D
	{
		internal Collider2D m_Collider;

		public Collider2D collider { get { return m_Collider; } }
		public GameObject gameObject { get { return m_Collider.gameObject; } }
	}

	public struct RaycastHit2D
	{
		Collider2D m_Collider;
		Vector2 m_Point;
		float m_Distance;

		internal RaycastHit2D(Collider2D collider, Vector2 point, float distance)
		{
			m_Collider = collider;
			m_Point = point;
			m_Distance = distance;
		}

		public Collider2D collider { get { return m_Collider; } }
		public Vector2 point { get { return m_Point; } }
		public float distance { get { return m_Distance; } }
		public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }

		public static implicit operator bool(RaycastHit2D hit) { return hit.m_Collider != null; }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector2 gravity = new Vector2(0f, -9.81f);

		static HashSet<long> ignored = new HashSet<long>();
		static HashSet<int> ignoredLayers = new HashSet<int>();
		static Dictionary<long, KeyValuePair<Collider2D, Collider2D>> touching = new Dictionary<long, KeyValuePair<Collider2D, Collider2D>>();

		internal static void Reset()
		{
			ignored.Clear();
			ignoredLayers.Clear();
			touching.Clear();
		}

		static long Pair(Collider2D a, Collider2D b)
		{
			int x = Math.Min(a.id, b.id);
			int y = Math.Max(a.id, b.id);
			return ((long)x << 32) | (uint)y;
		}

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
		{
			IgnoreCollision(collider1, collider2, true);
		}

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore)
		{
			if (collider1 == null || collider2 == null)
				return;
			if (ignore)
				ignored.Add(Pair(collider1, collider2));
			else
				ignored.Remove(Pair(collider1, collider2));
		}

		// The layer collision matrix: objects on these two layers do not touch.
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			int pair = Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2);
			if (ignore)
				ignoredLayers.Add(pair);
			else
				ignoredLayers.Remove(pair);
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2)
		{
			return ignoredLayers.Contains(Math.Min(layer1, layer2) * 32 + Math.Max(layer1, layer2));
		}

		static List<Collider2D> Colliders()
		{
			List<Collider2D> all = new List<Collider2D>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider2D && ((Collider2D)c).Live)
							all.Add((Collider2D)c);
			return all;
		}

		static bool Overlap(Bounds a, Bounds b)
		{
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
		}

		static bool InMask(Collider2D c, int layerMask)
		{
			return (layerMask & (1 << c.gameObject.layer)) != 0;
		}

		// One fixed step: bodies move, then the boxes that began, went on or stopped touching are told.
		internal static void Simulate(float dt)
		{
			foreach (GameObject go in Engine.objects.ToArray()) {
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body == null)
					continue;
				if (!go.activeInHierarchy) {
					// an inactive body drops the moves asked of it
					body.moveQueued = body.rotateQueued = false;
					continue;
				}
				// Bodies move by velocity and gravity alone. Nothing stops, pushes apart or
				// bounces bodies that overlap, unlike Unity's solver, which resolves each contact.
				if (!body.isKinematic)
					body.velocity += gravity * body.gravityScale * dt;
				if (body.moveQueued)
					body.transform.position = new Vector3(body.movePosition.x, body.movePosition.y, body.transform.position.z);
				else
					body.transform.position += (Vector3)(body.velocity * dt);
				if (body.rotateQueued)
					body.rotation = body.moveRotation;
				body.moveQueued = body.rotateQueued = false;
			}

			List<Collider2D> all = Colliders();
			Bounds[] boxes = new Bounds[all.Count];
			Rigidbody2D[] bodies = new Rigidbody2D[all.Count];
			for (int i = 0; i < all.Count; i++) {
				boxes[i] = all[i].bounds;
				bodies[i] = all[i].attachedRigidbody;
			}
			Dictionary<long, KeyValuePair<Collider2D, Collider2D>> now = new Dictionary<long, KeyValuePair<Collider2D, Collider2D>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Rigidbody2D ri = bodies[i];
					Rigidbody2D rj = bodies[j];
					if ((ri == null && rj == null) || ri == rj || !Overlap(boxes[i], boxes[j]))
						continue;
					long key = Pair(all[i], all[j]);
					bool dynamic = (ri != null && !ri.isKinematic) || (rj != null && !rj.isKinematic);
					if (!ignored.Contains(key) && !GetIgnoreLayerCollision(all[i].gameObject.layer, all[j].gameObject.layer) && (all[i].isTrigger || all[j].isTrigger || dynamic))
						now[key] = new KeyValuePair<Collider2D, Collider2D>(all[i], all[j]);
				}
			foreach (KeyValuePair<long, KeyValuePair<Collider2D, Collider2D>> p in now)
				Contact(p.Value.Key, p.Value.Value, touching.ContainsKey(p.Key) ? "Stay2D" : "Enter2D");
			foreach (KeyValuePair<long, KeyValuePair<Collider2D, Collider2D>> p in touching)
				if (!now.ContainsKey(p.Key))
					Contact(p.Value.Key, p.Value.Value, "Exit2D");
			touching = now;
		}

		static void Contact(Collider2D a, Collider2D b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			// Colliding pairs get only Enter2D and Exit2D here, while Unity also sends
			// OnCollisionStay2D on each step that they keep touching.
			if (!trigger && phase == "Stay2D")
				return;
			Tell(a, b, trigger, phase);
			Tell(b, a, trigger, phase);
		}

		static void Tell(Collider2D self, Collider2D other, bool trigger, string phase)
		{
			if (self.destroyed || !self.gameObject.activeInHierarchy)
				return;
			object arg = other;
			if (!trigger) {
				Collision2D collision = new Collision2D();
				collision.m_Collider = other;
				arg = collision;
			}
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody2D body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject)
				body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			return Raycast(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			return Raycast(origin, direction, distance, DefaultRaycastLayers);
		}

		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
			return hits.Length > 0 ? hits[0] : new RaycastHit2D();
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
		{
			return RaycastAll(origin, direction, float.PositiveInfinity, DefaultRaycastLayers);
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
		{
			return RaycastAll(origin, direction, distance, DefaultRaycastLayers);
		}

		// The hits along the ray, nearest first; a ray with no direction finds the boxes at its origin.
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			Vector2 d = direction.normalized;
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach (Collider2D c in Colliders()) {
				if (!InMask(c, layerMask))
					continue;
				Bounds b = c.bounds;
				float enter = 0f;
				float exit = distance;
				if (!Slab(origin.x, d.x, b.min.x, b.max.x, ref enter, ref exit) || !Slab(origin.y, d.y, b.min.y, b.max.y, ref enter, ref exit))
					continue;
				hits.Add(new RaycastHit2D(c, origin + d * enter, enter));
			}
			hits.Sort(delegate(RaycastHit2D a, RaycastHit2D b) { return a.distance.CompareTo(b.distance); });
			return hits.ToArray();
		}

		static bool Slab(float start, float dir, float min, float max, ref float enter, ref float exit)
		{
			if (dir == 0f)
				return start >= min && start <= max;
			float t1 = (min - start) / dir;
			float t2 = (max - start) / dir;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}

		public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask)
		{
			Collider2D[] all = OverlapAreaAll(pointA, pointB, layerMask);
			return all.Length > 0 ? all[0] : null;
		}

		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB)
		{
			return OverlapAreaAll(pointA, pointB, DefaultRaycastLayers);
		}

		public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask)
		{
			Vector2 min = new Vector2(Math.Min(pointA.x, pointB.x), Math.Min(pointA.y, pointB.y));
			Vector2 max = new Vector2(Math.Max(pointA.x, pointB.x), Math.Max(pointA.y, pointB.y));
			Bounds area = new Bounds((min + max) * 0.5f, max - min);
			List<Collider2D> found = new List<Collider2D>();
			foreach (Collider2D c in Colliders())
				if (InMask(c, layerMask) && Overlap(area, c.bounds))
					found.Add(c);
			return found.ToArray();
		}
	}
}

// Stand-in for the Unity engine (UnityEngine): plain 2D physics.
// Not Unity's physics: axis-aligned boxes, gravity, velocity, push-out from solid colliders, and
// trigger and collision messages when a pair with a dynamic body starts to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset = Vector2.zero;
		internal abstract Vector2 LocalSize { get; }
		internal virtual Vector2 LocalCenter { get { return offset; } }

		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
					if (body != null) return body;
				}
				return null;
			}
		}

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.IsPrefab; } }

		internal void Bounds(out Vector2 min, out Vector2 max)
		{
			Vector3 s = transform.lossyScale, p = transform.position;
			Vector2 c = LocalCenter, size = LocalSize;
			Vector2 center = new Vector2(p.x + c.x * s.x, p.y + c.y * s.y);
			Vector2 half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
			min = center - half;
			max = center + half;
		}

		public Bounds bounds
		{
			// Only the center is filled in here, while Unity's bounds also carry the size and
			// extents.
			get { Vector2 min, max; Bounds(out min, out max); return new Bounds { center = (Vector3)((min + max) / 2) }; }
		}

		internal bool Contains(Vector2 point)
		{
			Vector2 min, max;
			Bounds(out min, out max);
			return max.x > min.x && max.y > min.y && point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
		}

		internal static bool Overlap(Collider2D a, Collider2D b, float tolerance)
		{
			Vector2 amin, amax, bmin, bmax;
			a.Bounds(out amin, out amax);
			b.Bounds(out bmin, out bmax);
			if (amax.x <= amin.x || amax.y <= amin.y || bmax.x <= bmin.x || bmax.y <= bmin.y) return false;
			return amin.x < bmax.x + tolerance && bmin.x < amax.x + tolerance && amin.y < bmax.y + tolerance && bmin.y < amax.y + tolerance;
		}

		public bool IsTouching(Collider2D other)
		{
			return Live && other != null && other.Live && Overlap(this, other, Physics2D.Contact);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		internal override Vector2 LocalSize { get { return size; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		/// <summary>
		/// The circle counts as its bounding square here, so its corners touch other colliders,
		/// unlike Unity's round test.
		/// </summary>
		internal override Vector2 LocalSize { get { return new Vector2(radius * 2, radius * 2); } }
	}

	/// <summary>Counts as the box around its points.</summary>
	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
		internal override Vector2 LocalSize
		{
			get { return new Vector2(points.Max(p => p.x) - points.Min(p => p.x), points.Max(p => p.y) - points.Min(p => p.y)); }
		}
		internal override Vector2 LocalCenter
		{
			get { return offset + new Vector2((points.Max(p => p.x) + points.Min(p => p.x)) / 2, (points.Max(p => p.y) + points.Min(p => p.y)) / 2); }
		}
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public Vector2 velocity = Vector2.zero;
		public float mass = 1f;
		public float gravityScale = 1f;

		/// <summary>The body's angle in degrees, from -180 to 180.</summary>
		public float rotation
		{
			get { float z = transform.eulerAngles.z; return z > 180 ? z - 360 : z; }
			set { transform.eulerAngles = new Vector3(0, 0, value); }
		}

		public void AddForce(Vector2 force) { velocity += force / mass * 0.02f; }
	}

	public static class Physics2D
	{
		public const float Gravity = -9.81f;
		internal const float Contact = 0.01f;
		static HashSet<long> touching = new HashSet<long>();

		static List<Collider2D> Colliders()
		{
			List<Collider2D> list = new List<Collider2D>();
			foreach (GameObject go in Engine.SceneObjects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (c is Collider2D && ((Collider2D)c).Live) list.Add((Collider2D)c);
			return list;
		}

		internal static void Step(float dt)
		{
			List<Collider2D> colliders = Colliders();
			foreach (GameObject go in Engine.SceneObjects)
			{
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if (body == null || body.isKinematic || !go.activeInHierarchy) continue;
				body.velocity += new Vector2(0, Gravity * body.gravityScale * dt);
				body.transform.position += (Vector3)(body.velocity * dt);
				foreach (Collider2D own in go.GetComponentsInChildren<Collider2D>())
					if (!own.isTrigger && own.Live && own.attachedRigidbody == body)
						foreach (Collider2D other in colliders)
							if (!other.isTrigger && other.attachedRigidbody != body && Collider2D.Overlap(own, other, 0)) PushOut(body, own, other);
			}

			HashSet<long> now = new HashSet<long>();
			List<Action> messages = new List<Action>();
			Rigidbody2D[] bodies = colliders.Select(c => c.attachedRigidbody).ToArray();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					Rigidbody2D ra = bodies[i], rb = bodies[j];
					if ((ra == null || ra.isKinematic) && (rb == null || rb.isKinematic) || ra == rb || !Collider2D.Overlap(a, b, Contact)) continue;
					long key = ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID();
					now.Add(key);
					if (touching.Contains(key)) continue;
					// Only enter messages are sent here, while Unity also sends Stay and Exit
					// messages.
					if (a.isTrigger || b.isTrigger)
						messages.Add(() => { Tell(a, "OnTriggerEnter2D", b); Tell(b, "OnTriggerEnter2D", a); });
					else
						messages.Add(() => {
							// Only collider is set on Collision2D here, while Unity also gives
							// contacts and relative velocity.
							Tell(a, "OnCollisionEnter2D", new Collision2D { collider = b });
							Tell(b, "OnCollisionEnter2D", new Collision2D { collider = a });
						});
				}
			touching = now;
			foreach (Action m in messages) m();
		}

		static void PushOut(Rigidbody2D body, Collider2D own, Collider2D other)
		{
			Vector2 amin, amax, bmin, bmax;
			own.Bounds(out amin, out amax);
			other.Bounds(out bmin, out bmax);
			float left = amax.x - bmin.x, right = bmax.x - amin.x, down = amax.y - bmin.y, up = bmax.y - amin.y;
			float px = Math.Min(left, right), py = Math.Min(down, up);
			Vector3 pos = body.transform.position;
			if (py <= px)
			{
				float dy = up < down ? up : -down;
				pos.y += dy;
				if (body.velocity.y * dy < 0) body.velocity = new Vector2(body.velocity.x, 0);
			}
			else
			{
				float dx = right < left ? right : -left;
				pos.x += dx;
				if (body.velocity.x * dx < 0) body.velocity = new Vector2(0, body.velocity.y);
			}
			body.transform.position = pos;
		}

		static void Tell(Collider2D to, string message, object argument)
		{
			List<GameObject> targets = new List<GameObject> { to.gameObject };
			Rigidbody2D body = to.attachedRigidbody;
			if (body != null && body.gameObject != to.gameObject) targets.Add(body.gameObject);
			foreach (GameObject go in targets)
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToList())
						if (c is MonoBehaviour && !c.destroyed) Engine.Send(c, message, argument);
		}

		/// <summary>The collider under a point, nearest the camera (smallest z, then the latest made).</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			return Colliders().Where(c => c.Contains(point))
				.OrderBy(c => c.transform.position.z).ThenByDescending(c => c.GetInstanceID()).FirstOrDefault();
		}

		/// <summary>A ray along z (the mouse's ray) hits what lies under its origin.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			// The direction is ignored here, while Unity casts along it in the plane and can hit
			// colliders away from the origin.
			Collider2D hit = OverlapPoint(origin);
			return new RaycastHit2D { collider = hit };
		}
	}
}

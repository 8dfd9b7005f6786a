// Stand-in for the Unity engine's 2D physics (UnityEngine): minimal axis-aligned boxes with no rotation,
// written from what the scripts in src/ rely on. Not Unity's physics; see README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct ContactPoint2D
	{
		public Vector2 point, normal;
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Collider2D collider;
		public ContactPoint2D[] contacts;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float distance;
	}

	public static class Physics2D
	{
		const float epsilon = 1e-4f;
		static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

		struct Box
		{
			public float minX, minY, maxX, maxY;

			public Box(Collider2D c)
			{
				var t = c.transform;
				Vector3 p = t.position, s = t.localScale;
				float hx = Math.Abs(s.x) / 2, hy = Math.Abs(s.y) / 2;
				minX = p.x - hx; maxX = p.x + hx; minY = p.y - hy; maxY = p.y + hy;
			}

			public float Min(int axis) { return axis == 0 ? minX : minY; }
			public float Max(int axis) { return axis == 0 ? maxX : maxY; }
			public float Overlap(Box o, int axis) { return Math.Min(Max(axis), o.Max(axis)) - Math.Max(Min(axis), o.Min(axis)); }
			/// <summary>Touching or overlapping along the axis, and overlapping across it.</summary>
			public bool Touches(Box o, int axis) { return Overlap(o, axis) >= -epsilon && Overlap(o, 1 - axis) > epsilon; }
		}

		internal static void Forget() { contacts.Clear(); }

		static List<Collider2D> Colliders()
		{
			var list = new List<Collider2D>();
			foreach (var o in Engine.Live())
				foreach (var c in o.components)
					if (c is Collider2D && ((Collider2D)c).enabled) list.Add((Collider2D)c);
			return list;
		}

		static Rigidbody2D Body(Component c) { return (Rigidbody2D)c.GetComponent(typeof(Rigidbody2D)); }

		/// <summary>The nearest box along the ray, not counting boxes that contain the origin.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			var hit = new RaycastHit2D();
			float length = (float)Math.Sqrt(direction.sqrMagnitude), best = float.MaxValue;
			float[] o = { origin.x, origin.y }, d = { direction.x / length, direction.y / length };
			foreach (var c in Colliders())
			{
				var box = new Box(c);
				if (origin.x > box.minX && origin.x < box.maxX && origin.y > box.minY && origin.y < box.maxY) continue;
				float enter = 0, exit = float.MaxValue;
				for (int axis = 0; axis < 2; axis++)
				{
					if (d[axis] == 0)
					{
						if (o[axis] < box.Min(axis) - epsilon || o[axis] > box.Max(axis) + epsilon) exit = -1;
						continue;
					}
					float a = (box.Min(axis) - o[axis]) / d[axis], b = (box.Max(axis) - o[axis]) / d[axis];
					enter = Math.Max(enter, Math.Min(a, b));
					exit = Math.Min(exit, Math.Max(a, b));
				}
				if (enter <= exit && enter <= distance + epsilon && enter < best)
				{
					best = enter;
					hit.collider = c;
					hit.distance = enter;
				}
			}
			return hit;
		}

		/// <summary>Moves every body by its velocity after gravity, x then y, out of solid boxes; then sends
		/// the collision and trigger messages.</summary>
		internal static void Step()
		{
			float dt = Time.deltaTime;
			var colliders = Colliders();
			foreach (var c in colliders)
			{
				var body = Body(c);
				if (body == null || c.isTrigger) continue;
				body.velocity = body.velocity + new Vector2(0, -9.81f * body.gravityScale * dt);
				Move(c, body, colliders, 0, body.velocity.x * dt);
				Move(c, body, colliders, 1, body.velocity.y * dt);
			}
			var now = new Dictionary<(Collider2D, Collider2D), bool>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || (Body(a) == null && Body(b) == null)) continue;
					Box boxA = new Box(a), boxB = new Box(b);
					float x = boxA.Overlap(boxB, 0), y = boxA.Overlap(boxB, 1);
					bool trigger = a.isTrigger || b.isTrigger;
					if (trigger ? x > epsilon && y > epsilon : boxA.Touches(boxB, 0) || boxA.Touches(boxB, 1))
						now[(a, b)] = trigger;
				}
			foreach (var pair in now)
			{
				string stage = contacts.ContainsKey(pair.Key) ? "Stay" : "Enter";
				Message(pair.Key.Item1, pair.Key.Item2, pair.Value, stage);
				Message(pair.Key.Item2, pair.Key.Item1, pair.Value, stage);
			}
			foreach (var pair in contacts)
				if (!now.ContainsKey(pair.Key) && pair.Key.Item1.gameObject.live && pair.Key.Item2.gameObject.live)
				{
					Message(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit");
					Message(pair.Key.Item2, pair.Key.Item1, pair.Value, "Exit");
				}
			contacts = now;
		}

		/// <summary>Moves along one axis; a solid box entered or touched on the way stops the move at its edge
		/// and zeroes that part of the velocity.</summary>
		static void Move(Collider2D mover, Rigidbody2D body, List<Collider2D> colliders, int axis, float distance)
		{
			if (distance == 0) return;
			var from = new Box(mover);
			var p = mover.transform.position;
			if (axis == 0) p.x += distance; else p.y += distance;
			mover.transform.position = p;
			var to = new Box(mover);
			float stop = distance;
			bool hit = false;
			foreach (var c in colliders)
			{
				if (c.isTrigger || c.gameObject == mover.gameObject) continue;
				var other = new Box(c);
				if (!to.Touches(other, axis)) continue;
				if (distance > 0 && from.Max(axis) <= other.Min(axis) + epsilon) { stop = Math.Min(stop, other.Min(axis) - from.Max(axis)); hit = true; }
				if (distance < 0 && from.Min(axis) >= other.Max(axis) - epsilon) { stop = Math.Max(stop, other.Max(axis) - from.Min(axis)); hit = true; }
			}
			if (!hit) return;
			if (axis == 0) p.x += stop - distance; else p.y += stop - distance;
			mover.transform.position = p;
			var v = body.velocity;
			if (axis == 0) v.x = 0; else v.y = 0;
			body.velocity = v;
		}

		/// <summary>A collision's normal points out of the other box toward the receiver, along the axis of
		/// least overlap; its two contacts are the ends of the touching edge, in counter-clockwise order
		/// around the receiver.</summary>
		static void Message(Collider2D receiver, Collider2D other, bool trigger, string stage)
		{
			if (trigger)
			{
				Engine.Send(receiver.gameObject, "OnTrigger" + stage + "2D", other);
				return;
			}
			Box r = new Box(receiver), o = new Box(other);
			int axis = r.Overlap(o, 0) < r.Overlap(o, 1) ? 0 : 1, along = 1 - axis;
			float side = (r.Min(axis) + r.Max(axis)) > (o.Min(axis) + o.Max(axis)) ? 1 : -1;
			float edge = side > 0 ? o.Max(axis) : o.Min(axis);
			float low = Math.Max(r.Min(along), o.Min(along)), high = Math.Min(r.Max(along), o.Max(along));
			bool lowFirst = axis == 0 ? side < 0 : side > 0;
			var points = new ContactPoint2D[2];
			for (int i = 0; i < 2; i++)
			{
				float at = (i == 0) == lowFirst ? low : high;
				points[i].point = axis == 0 ? new Vector2(edge, at) : new Vector2(at, edge);
				points[i].normal = axis == 0 ? new Vector2(side, 0) : new Vector2(0, side);
			}
			Engine.Send(receiver.gameObject, "OnCollision" + stage + "2D", new Collision2D { gameObject = other.gameObject, collider = other, contacts = points });
		}
	}
}

// Stand-in for the Unity engine: plain 2D physics. A BoxCollider2D is an axis-aligned box at its
// transform (plus its offset). Queries test the active boxes on the mask's layers. An awake
// Rigidbody2D falls by gravity times gravityScale and moves by its velocity each fixed step, one
// axis at a time; a box it moves into from that side (its leading edge not yet past the box's
// middle) stops it there: it lands on top, is stopped by a wall. A box that moves into it does not
// push it. Own code, written from Unity's documented behaviour.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		internal Vector2 Center { get { return (Vector2)transform.position + offset; } }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
		bool asleep;
		public void Sleep() { asleep = true; }
		public void WakeUp() { asleep = false; }
		internal bool IsSleeping() { return asleep; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		const float Gravity = -9.81f, Skin = 1e-4f;

		static IEnumerable<BoxCollider2D> Boxes(int layerMask)
		{
			return Object.FindObjectsOfType<BoxCollider2D>().Where(b => b.enabled && (layerMask & (1 << b.gameObject.layer)) != 0);
		}

		public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
		{
			return Boxes(layerMask).FirstOrDefault(b =>
			{
				Vector2 c = b.Center;
				float dx = Mathf.Max(Mathf.Abs(point.x - c.x) - b.size.x / 2, 0), dy = Mathf.Max(Mathf.Abs(point.y - c.y) - b.size.y / 2, 0);
				return dx * dx + dy * dy <= radius * radius;
			});
		}

		public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask)
		{
			if (Mathf.Abs(angle) % 180 == 90) size = new Vector2(size.y, size.x);
			return Boxes(layerMask).FirstOrDefault(b => Overlap(point, size, b.Center, b.size, 0));
		}

		/// <summary>The nearest box that the segment from origin along direction for distance touches (one it starts in counts).</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var hit = new RaycastHit2D();
			float nearest = float.MaxValue;
			foreach (BoxCollider2D b in Boxes(layerMask))
			{
				float enter = 0, leave = distance;
				if (!Slab(origin.x, direction.x, b.Center.x, b.size.x, ref enter, ref leave)) continue;
				if (!Slab(origin.y, direction.y, b.Center.y, b.size.y, ref enter, ref leave)) continue;
				if (enter < nearest) { nearest = enter; hit.collider = b; }
			}
			return hit;
		}

		static bool Slab(float start, float dir, float center, float size, ref float enter, ref float leave)
		{
			float min = center - size / 2, max = center + size / 2;
			if (dir == 0) return start >= min && start <= max;
			float a = (min - start) / dir, b = (max - start) / dir;
			enter = Mathf.Max(enter, Mathf.Min(a, b));
			leave = Mathf.Min(leave, Mathf.Max(a, b));
			return enter <= leave;
		}

		static bool Overlap(Vector2 c1, Vector2 s1, Vector2 c2, Vector2 s2, float skin)
		{
			return Mathf.Abs(c1.x - c2.x) < (s1.x + s2.x) / 2 - skin && Mathf.Abs(c1.y - c2.y) < (s1.y + s2.y) / 2 - skin;
		}

		/// <summary>One fixed step for every awake body: gravity, then x, then y.</summary>
		internal static void Simulate(float step)
		{
			BoxCollider2D[] all = Boxes(~0).ToArray();
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
			{
				if (body.IsSleeping()) continue;
				body.velocity.y += Gravity * body.gravityScale * step;
				BoxCollider2D own = body.GetComponent<BoxCollider2D>();
				BoxCollider2D[] others = all.Where(b => b.gameObject != body.gameObject).ToArray();
				for (int axis = 0; axis < 2; axis++)
				{
					float move = (axis == 0 ? body.velocity.x : body.velocity.y) * step;
					if (move == 0) continue;
					float allowed = own == null ? move : Allowed(own, others, axis, move);
					body.transform.position += axis == 0 ? new Vector3(allowed, 0, 0) : new Vector3(0, allowed, 0);
					if (allowed != move)
					{
						if (axis == 0) body.velocity.x = 0;
						else body.velocity.y = 0;
					}
				}
			}
		}

		// How far the box may go on the axis: up to the near side of each box it would move into.
		static float Allowed(BoxCollider2D own, BoxCollider2D[] others, int axis, float move)
		{
			Vector2 from = own.Center;
			Vector2 to = axis == 0 ? new Vector2(from.x + move, from.y) : new Vector2(from.x, from.y + move);
			float allowed = move;
			foreach (BoxCollider2D b in others)
			{
				if (!Overlap(to, own.size, b.Center, b.size, Skin)) continue;
				float lead = (axis == 0 ? from.x : from.y) + (move > 0 ? 1 : -1) * (axis == 0 ? own.size.x : own.size.y) / 2;
				float middle = axis == 0 ? b.Center.x : b.Center.y;
				float half = (axis == 0 ? b.size.x : b.size.y) / 2;
				if (move > 0 && lead <= middle) allowed = Mathf.Min(allowed, middle - half - lead);
				if (move < 0 && lead >= middle) allowed = Mathf.Max(allowed, middle + half - lead);
			}
			return allowed;
		}
	}
}

// Stand-in for the Unity engine: bodies, colliders and the one physics query the scripts make.
// Nothing moves by itself; contacts are sent by the host with SendMessage.
using System;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public float gravityScale { get; set; } = 1;
		public void AddForce(Vector2 force) { velocity = velocity + force * 0.02f; }
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		internal virtual Vector2 half { get { return new Vector2(0, 0); } }
		public Bounds bounds { get { return new Bounds { center = transform.position + (Vector3)offset }; } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 half
		{
			get { return new Vector2(size.x * Math.Abs(transform.localScale.x), size.y * Math.Abs(transform.localScale.y)) * 0.5f; }
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Vector2 half { get { return new Vector2(radius, radius); } }
	}

	public class Collision2D
	{
		public Collision2D(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; private set; }
	}

	public static class Physics2D
	{
		// True when the segment touches the box of an enabled collider on a layer in the mask.
		public static bool Linecast(Vector2 start, Vector2 end, int layerMask)
		{
			foreach (GameObject go in Host.objects)
			{
				if ((layerMask & (1 << go.layer)) == 0 || !Host.Live(go)) continue;
				foreach (Component c in go.components)
					if (c is Collider2D col && col.enabled && !col.destroyed && Touches(start, end, col.bounds.center, col.half)) return true;
			}
			return false;
		}

		static bool Touches(Vector2 a, Vector2 b, Vector2 center, Vector2 half)
		{
			float t0 = 0, t1 = 1;
			float[] from = { a.x, a.y }, step = { b.x - a.x, b.y - a.y };
			float[] min = { center.x - half.x, center.y - half.y }, max = { center.x + half.x, center.y + half.y };
			for (int i = 0; i < 2; i++)
			{
				if (Math.Abs(step[i]) < 1e-7f)
				{
					if (from[i] < min[i] || from[i] > max[i]) return false;
					continue;
				}
				float u0 = (min[i] - from[i]) / step[i], u1 = (max[i] - from[i]) / step[i];
				t0 = Math.Max(t0, Math.Min(u0, u1));
				t1 = Math.Min(t1, Math.Max(u0, u1));
				if (t0 > t1) return false;
			}
			return true;
		}
	}
}

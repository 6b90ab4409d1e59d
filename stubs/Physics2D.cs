// Stand-in for the Unity engine (not the real UnityEngine), written for this project:
// 2D colliders and trigger contacts. Every enabled collider of an active object takes part; shapes
// are circles and axis-aligned boxes in world units, scaled by the world scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		internal virtual bool TryGetShape(out Shape shape)
		{
			shape = default(Shape);
			return false;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		// Centred on the object, the radius scaled by the larger of the x and y world scales.
		internal override bool TryGetShape(out Shape shape)
		{
			Vector3 p = transform.position;
			Vector3 s = transform.LossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
			shape = Shape.Circle(this, p.x, p.y, r);
			return true;
		}

		internal override void CopyFrom(Component source)
		{
			base.CopyFrom(source);
			radius = ((CircleCollider2D)source).radius;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);

		// Centred on the object; a turned box counts as the upright box around it.
		internal override bool TryGetShape(out Shape shape)
		{
			shape = Shape.Box(this, Shapes.WorldBox(transform, Vector3.zero, size));
			return true;
		}

		internal override void CopyFrom(Component source)
		{
			base.CopyFrom(source);
			size = ((BoxCollider2D)source).size;
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		// The box of the object's sprite as its SpriteRenderer shows it; nothing without a sprite.
		internal override bool TryGetShape(out Shape shape)
		{
			SpriteRenderer r = GetComponent<SpriteRenderer>();
			if (r == null || r.sprite == null)
			{
				shape = default(Shape);
				return false;
			}
			shape = Shape.Box(this, r.WorldBounds());
			return true;
		}
	}

	// A collider's place in the world for one test: a circle, or a box given by its edges.
	internal struct Shape
	{
		public Collider2D collider;
		public bool circle;
		public float cx;
		public float cy;
		public float r;
		public float minX;
		public float minY;
		public float maxX;
		public float maxY;

		public static Shape Circle(Collider2D c, float x, float y, float r)
		{
			return new Shape { collider = c, circle = true, cx = x, cy = y, r = r, minX = x - r, minY = y - r, maxX = x + r, maxY = y + r };
		}

		public static Shape Box(Collider2D c, Bounds b)
		{
			Vector3 min = b.min;
			Vector3 max = b.max;
			return new Shape { collider = c, cx = b.center.x, cy = b.center.y, minX = min.x, minY = min.y, maxX = max.x, maxY = max.y };
		}

		public bool Contains(float x, float y)
		{
			if (circle)
			{
				return (x - cx) * (x - cx) + (y - cy) * (y - cy) <= r * r;
			}
			return x >= minX && x <= maxX && y >= minY && y <= maxY;
		}

		// Touching counts as overlapping.
		public bool Overlaps(ref Shape o)
		{
			if (minX > o.maxX || maxX < o.minX || minY > o.maxY || maxY < o.minY)
			{
				return false;
			}
			if (circle && o.circle)
			{
				float dx = cx - o.cx;
				float dy = cy - o.cy;
				float rr = r + o.r;
				return dx * dx + dy * dy <= rr * rr;
			}
			if (circle || o.circle)
			{
				Shape round = circle ? this : o;
				Shape box = circle ? o : this;
				float nx = Math.Clamp(round.cx, box.minX, box.maxX);
				float ny = Math.Clamp(round.cy, box.minY, box.maxY);
				return (round.cx - nx) * (round.cx - nx) + (round.cy - ny) * (round.cy - ny) <= round.r * round.r;
			}
			return true;
		}
	}

	internal static class Shapes
	{
		// A box of localSize around localCenter in the object's own space, scaled by its world
		// scale, turned by its rotation and moved to its position, as the upright box around it.
		internal static Bounds WorldBox(Transform t, Vector3 localCenter, Vector3 localSize)
		{
			Vector3 s = t.LossyScale;
			Quaternion q = t.rotation;
			Vector3 c = new Vector3(localCenter.x * s.x, localCenter.y * s.y, 0f);
			float hx = Math.Abs(localSize.x * s.x) / 2f;
			float hy = Math.Abs(localSize.y * s.y) / 2f;
			if (!q.IsIdentity)
			{
				Vector3 ax = q.Rotate(new Vector3(hx, 0f, 0f));
				Vector3 ay = q.Rotate(new Vector3(0f, hy, 0f));
				c = q.Rotate(c);
				hx = Math.Abs(ax.x) + Math.Abs(ay.x);
				hy = Math.Abs(ax.y) + Math.Abs(ay.y);
			}
			Vector3 p = t.position;
			return new Bounds(new Vector3(p.x + c.x, p.y + c.y, p.z), new Vector3(2f * hx, 2f * hy, 0f));
		}
	}

	public static class Physics2D
	{
		struct Contact
		{
			public Collider2D a;
			public Collider2D b;
			public string message;
		}

		static readonly List<Shape> shapes = new List<Shape>();
		static readonly List<Contact> events = new List<Contact>();
		static Dictionary<long, Contact> touching = new Dictionary<long, Contact>();
		static Dictionary<long, Contact> stillTouching = new Dictionary<long, Contact>();

		// Every collider whose shape holds the point, in creation order of their objects.
		public static Collider2D[] OverlapPointAll(Vector2 point)
		{
			List<Collider2D> found = new List<Collider2D>();
			foreach (GameObject go in Host.SceneObjects)
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.components)
				{
					if (c is Collider2D col && col.enabled && !col.destroyed && col.TryGetShape(out Shape s) && s.Contains(point.x, point.y))
					{
						found.Add(col);
					}
				}
			}
			return found.ToArray();
		}

		// Finds the overlapping pairs of colliders on different objects, then sends
		// OnTriggerEnter2D for new pairs, OnTriggerStay2D for those already touching and
		// OnTriggerExit2D for pairs now apart or gone, to every script of both objects.
		internal static void Step()
		{
			shapes.Clear();
			foreach (GameObject go in Host.SceneObjects)
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.components)
				{
					if (c is Collider2D col && col.enabled && !col.destroyed && col.TryGetShape(out Shape s))
					{
						shapes.Add(s);
					}
				}
			}
			shapes.Sort((p, q) => p.minX.CompareTo(q.minX));
			events.Clear();
			for (int i = 0; i < shapes.Count; i++)
			{
				Shape si = shapes[i];
				for (int j = i + 1; j < shapes.Count && shapes[j].minX <= si.maxX; j++)
				{
					Shape sj = shapes[j];
					if (ReferenceEquals(si.collider.go, sj.collider.go) || !si.Overlaps(ref sj))
					{
						continue;
					}
					Collider2D a = si.collider;
					Collider2D b = sj.collider;
					if (a.id > b.id)
					{
						a = sj.collider;
						b = si.collider;
					}
					long key = ((long)a.id << 32) | (uint)b.id;
					bool had = touching.Remove(key);
					Contact contact = new Contact { a = a, b = b, message = had ? "OnTriggerStay2D" : "OnTriggerEnter2D" };
					stillTouching[key] = contact;
					events.Add(contact);
				}
			}
			foreach (Contact gone in touching.Values)
			{
				events.Add(new Contact { a = gone.a, b = gone.b, message = "OnTriggerExit2D" });
			}
			Dictionary<long, Contact> swap = touching;
			touching = stillTouching;
			stillTouching = swap;
			stillTouching.Clear();
			foreach (Contact e in events.ToArray())
			{
				Deliver(e.a, e.message, e.b);
				Deliver(e.b, e.message, e.a);
			}
		}

		// Trigger messages reach disabled scripts too, but only on active objects.
		static void Deliver(Collider2D self, string message, Collider2D other)
		{
			GameObject go = self.go;
			if (!go.destroyed && go.activeInHierarchy)
			{
				Messages.SendToObject(go, message, other, false);
			}
		}

		internal static void Reset()
		{
			touching.Clear();
			stillTouching.Clear();
			events.Clear();
		}
	}
}

// Stand-in for the Unity engine (not the real UnityEngine), written for this project:
// textures, sprites, sprite renderers and cameras. Nothing is drawn; a camera sees one world unit
// per screen pixel, Screen.width by Screen.height around its x and y.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture2D : Object
	{
		// Holds no pixels; nothing reads its size.
		public Texture2D(int width, int height)
		{
		}

		// Ignored: nothing is drawn.
		public float mipMapBias
		{
			set { }
		}
	}

	public class Sprite : Object
	{
		Sprite()
		{
		}

		public Rect rect { get; private set; }
		public float pixelsPerUnit { get; private set; }

		// The pivot as a fraction of the rect, (0.5, 0.5) being its centre.
		internal Vector2 NormalizedPivot { get; private set; }

		// The sprite's extent in its own units around the pivot.
		public Bounds bounds
		{
			get
			{
				float w = rect.width / pixelsPerUnit;
				float h = rect.height / pixelsPerUnit;
				Vector3 center = new Vector3((0.5f - NormalizedPivot.x) * w, (0.5f - NormalizedPivot.y) * h, 0f);
				return new Bounds(center, new Vector3(w, h, 0f));
			}
		}

		// pivot is a fraction of rect; pixelsPerUnit turns the rect's pixels into world units.
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite s = new Sprite();
			s.rect = rect;
			s.NormalizedPivot = pivot;
			s.pixelsPerUnit = pixelsPerUnit > 0f ? pixelsPerUnit : 100f;
			return s;
		}
	}

	public class Renderer : Component
	{
		bool enabledSelf = true;
		bool visible;

		public bool enabled
		{
			get { return enabledSelf; }
			set { enabledSelf = value; }
		}

		// Whether a camera saw it at the end of the last frame.
		public bool isVisible
		{
			get { return visible; }
		}

		public Bounds bounds
		{
			get { return WorldBounds(); }
		}

		internal virtual Bounds WorldBounds()
		{
			return new Bounds(transform.position, Vector3.zero);
		}

		internal virtual bool CanBeSeen
		{
			get { return enabledSelf && gameObject.activeInHierarchy; }
		}

		internal override void CopyFrom(Component source)
		{
			enabledSelf = ((Renderer)source).enabledSelf;
		}

		// Works out which renderers the cameras see and sends OnBecameVisible or
		// OnBecameInvisible to the scripts of those that changed.
		internal static void UpdateVisibility()
		{
			List<Rect> views = new List<Rect>();
			foreach (GameObject go in Host.SceneObjects.ToArray())
			{
				foreach (Component c in go.components)
				{
					if (c is Camera cam && cam.live)
					{
						views.Add(cam.View);
					}
				}
			}
			foreach (GameObject go in Host.SceneObjects.ToArray())
			{
				List<Component> list = go.components;
				int count = list.Count;
				for (int i = 0; i < count && i < list.Count; i++)
				{
					if (!(list[i] is Renderer r) || r.destroyed)
					{
						continue;
					}
					bool seen = false;
					if (r.CanBeSeen)
					{
						Bounds b = r.WorldBounds();
						Vector3 min = b.min;
						Vector3 max = b.max;
						foreach (Rect v in views)
						{
							if (min.x <= v.xMax && max.x >= v.xMin && min.y <= v.yMax && max.y >= v.yMin)
							{
								seen = true;
								break;
							}
						}
					}
					if (seen != r.visible)
					{
						r.visible = seen;
						if (go.activeInHierarchy && !go.destroyed)
						{
							Messages.SendToObject(go, seen ? "OnBecameVisible" : "OnBecameInvisible", null, false);
						}
					}
				}
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public int sortingOrder { get; set; }

		internal override bool CanBeSeen
		{
			get { return base.CanBeSeen && sprite != null; }
		}

		// The sprite's box scaled by the world scale, turned with the rotation and placed at the
		// position, as an axis-aligned box.
		internal override Bounds WorldBounds()
		{
			if (sprite == null)
			{
				return base.WorldBounds();
			}
			return Shapes.WorldBox(transform, sprite.bounds.center, sprite.bounds.size);
		}

		internal override void CopyFrom(Component source)
		{
			base.CopyFrom(source);
			SpriteRenderer s = (SpriteRenderer)source;
			sprite = s.sprite;
			color = s.color;
			sortingOrder = s.sortingOrder;
		}
	}

	public class Camera : Behaviour
	{
		const float NearPlane = 0.3f;
		const float FarPlane = 1000f;

		Rect viewport = new Rect(0f, 0f, 1f, 1f);
		float fov = 60f;
		bool aspectSet;
		float aspectValue;
		bool projectionSet;
		Matrix4x4 projection;

		// The active camera tagged MainCamera, or null.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.SceneObjects)
				{
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera cam = go.GetComponent<Camera>();
						if (cam != null && cam.enabled)
						{
							return cam;
						}
					}
				}
				return null;
			}
		}

		// The part of the screen it draws to, as fractions from (0, 0) to (1, 1).
		public Rect rect
		{
			get { return viewport; }
			set { viewport = value; }
		}

		public float fieldOfView
		{
			get { return fov; }
			set { fov = value; }
		}

		// Width over height of the viewport on the screen, unless set.
		public float aspect
		{
			get
			{
				if (aspectSet)
				{
					return aspectValue;
				}
				float h = Screen.height * viewport.height;
				return h > 0f ? Screen.width * viewport.width / h : 1f;
			}
			set
			{
				aspectValue = value;
				aspectSet = true;
			}
		}

		// A perspective projection from fieldOfView and aspect, unless set.
		public Matrix4x4 projectionMatrix
		{
			get { return projectionSet ? projection : Perspective(); }
			set
			{
				projection = value;
				projectionSet = true;
			}
		}

		public void ResetProjectionMatrix()
		{
			projectionSet = false;
		}

		Matrix4x4 Perspective()
		{
			float f = 1f / (float)System.Math.Tan(fov * Mathf.Deg2Rad / 2f);
			Matrix4x4 m = new Matrix4x4();
			m.m00 = f / aspect;
			m.m11 = f;
			m.m22 = -(FarPlane + NearPlane) / (FarPlane - NearPlane);
			m.m23 = -2f * FarPlane * NearPlane / (FarPlane - NearPlane);
			m.m32 = -1f;
			return m;
		}

		// One pixel is one world unit, with the screen's centre at the camera; z is the distance in
		// front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + position.x - Screen.width / 2f, p.y + position.y - Screen.height / 2f, p.z + position.z);
		}

		internal Rect View
		{
			get
			{
				Vector3 p = transform.position;
				return new Rect(p.x - Screen.width / 2f, p.y - Screen.height / 2f, Screen.width, Screen.height);
			}
		}

		internal override void CopyFrom(Component source)
		{
			base.CopyFrom(source);
			Camera c = (Camera)source;
			viewport = c.viewport;
			fov = c.fov;
			aspectSet = c.aspectSet;
			aspectValue = c.aspectValue;
			projectionSet = c.projectionSet;
			projection = c.projection;
		}

		// OnPreRender to the enabled scripts on each active camera's object.
		internal static void SendPreRender()
		{
			foreach (GameObject go in Host.SceneObjects.ToArray())
			{
				Camera cam = go.GetComponent<Camera>();
				if (cam != null && cam.live)
				{
					Messages.SendToObject(go, "OnPreRender", null, true);
				}
			}
		}
	}
}

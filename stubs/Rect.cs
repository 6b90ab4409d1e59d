// Stand-in for the Unity engine (not the real UnityEngine), written for this project:
// an axis-aligned rectangle given by its corner (x, y) and its width and height, and Bounds, an
// axis-aligned box given by its centre and size.
using System.Globalization;

namespace UnityEngine
{
	public struct Rect
	{
		float left;
		float bottom;
		float w;
		float h;

		public Rect(float x, float y, float width, float height)
		{
			left = x;
			bottom = y;
			w = width;
			h = height;
		}

		public float x { get { return left; } set { left = value; } }
		public float y { get { return bottom; } set { bottom = value; } }
		public float width { get { return w; } set { w = value; } }
		public float height { get { return h; } set { h = value; } }

		// Setting one edge keeps the opposite edge where it is.
		public float xMin { get { return left; } set { float right = xMax; left = value; w = right - left; } }
		public float yMin { get { return bottom; } set { float top = yMax; bottom = value; h = top - bottom; } }
		public float xMax { get { return left + w; } set { w = value - left; } }
		public float yMax { get { return bottom + h; } set { h = value - bottom; } }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", left, bottom, w, h);
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		internal Vector3 extents { get { return size * 0.5f; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}
}

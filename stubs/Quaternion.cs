// Stand-in for the Unity engine (not the real UnityEngine), written for this project:
// a rotation quaternion. Euler angles are in degrees and applied in the order z, then x, then y.
using System;

namespace UnityEngine
{
	/// <summary>
	/// With no ToString of its own, a Quaternion prints as its type name in this stub, unlike
	/// Unity, which prints its four components.
	/// </summary>
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion Euler(float x, float y, float z)
		{
			Quaternion qx = Axis(1f, 0f, 0f, x);
			Quaternion qy = Axis(0f, 1f, 0f, y);
			Quaternion qz = Axis(0f, 0f, 1f, z);
			return Multiply(Multiply(qy, qx), qz);
		}

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360.0;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		// Each angle in [0, 360).
		public Vector3 eulerAngles
		{
			get
			{
				float m01 = 2f * (x * y - w * z);
				float m02 = 2f * (x * z + w * y);
				float m10 = 2f * (x * y + w * z);
				float m11 = 1f - 2f * (x * x + z * z);
				float m12 = 2f * (y * z - w * x);
				float m20 = 2f * (x * z - w * y);
				float m22 = 1f - 2f * (x * x + y * y);
				double ex, ey, ez;
				if (Math.Abs(m12) < 0.999999f)
				{
					ex = Math.Asin(-m12);
					ey = Math.Atan2(m02, m22);
					ez = Math.Atan2(m10, m11);
				}
				else
				{
					float m00 = 1f - 2f * (y * y + z * z);
					ex = m12 < 0 ? Math.PI / 2 : -Math.PI / 2;
					ey = Math.Atan2(-m20, m00);
					ez = 0;
				}
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
			set
			{
				this = Euler(value.x, value.y, value.z);
			}
		}

		static float Degrees(double radians)
		{
			float d = (float)(radians * 180.0 / Math.PI);
			d = Mathf.Repeat(d, 360f);
			return d >= 360f ? 0f : d;
		}

		// The rotation b followed by the rotation a.
		internal static Quaternion Multiply(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		internal Quaternion Inverse()
		{
			float n = x * x + y * y + z * z + w * w;
			return n > 0f ? new Quaternion(-x / n, -y / n, -z / n, w / n) : identity;
		}

		// Rotates v by this quaternion.
		internal Vector3 Rotate(Vector3 v)
		{
			float tx = 2f * (y * v.z - z * v.y);
			float ty = 2f * (z * v.x - x * v.z);
			float tz = 2f * (x * v.y - y * v.x);
			return new Vector3(
				v.x + w * tx + (y * tz - z * ty),
				v.y + w * ty + (z * tx - x * tz),
				v.z + w * tz + (x * ty - y * tx));
		}

		internal bool IsIdentity
		{
			get { return x == 0f && y == 0f && z == 0f; }
		}
	}
}

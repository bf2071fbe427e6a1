// Stand-in for Unity's vector and rotation types (UnityEngine): the real math that the AI scripts steer with.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			// v + 2w(q x v) + 2 q x (q x v)
			Vector3 t = new Vector3(q.y * v.z - q.z * v.y, q.z * v.x - q.x * v.z, q.x * v.y - q.y * v.x) * 2;
			return v + t * q.w + new Vector3(q.y * t.z - q.z * t.y, q.z * t.x - q.x * t.z, q.x * t.y - q.y * t.x);
		}

		/// <summary>
		/// Unlike Unity, where Quaternion.Inverse is public, this stub's Inverse is internal.
		/// </summary>
		internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		// Yaw about up, then pitch, so that the rotated forward points along the given direction.
		public static Quaternion LookRotation(Vector3 forward)
		{
			double yaw = Math.Atan2(forward.x, forward.z) / 2;
			double pitch = -Math.Atan2(forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) / 2;
			return new Quaternion(0, (float)Math.Sin(yaw), 0, (float)Math.Cos(yaw)) * new Quaternion((float)Math.Sin(pitch), 0, 0, (float)Math.Cos(pitch));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Max(0f, Math.Min(1f, t));
			double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			float sign = dot < 0 ? -1f : 1f;
			dot = Math.Abs(dot);
			double theta = Math.Acos(Math.Min(1.0, dot));
			double sa = 1 - t, sb = t;
			if (theta > 1e-4)
			{
				sa = Math.Sin((1 - t) * theta) / Math.Sin(theta);
				sb = Math.Sin(t * theta) / Math.Sin(theta);
			}
			sb *= sign;
			Quaternion q = new Quaternion((float)(sa * a.x + sb * b.x), (float)(sa * a.y + sb * b.y), (float)(sa * a.z + sb * b.z), (float)(sa * a.w + sb * b.w));
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}
}

// Stand-in for Unity's Quaternion: a rotation, converted to and from Euler angles in degrees
// (Unity's order: z, then x, then y).
using System;

namespace UnityEngine
{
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

		public static Quaternion identity
		{
			get { return new Quaternion(0, 0, 0, 1); }
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(0, y) * Axis(1, x) * Axis(2, z);
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		// axis 0 = y, 1 = x, 2 = z
		static Quaternion Axis(int axis, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			float c = (float)Math.Cos(half);
			if (axis == 0)
			{
				return new Quaternion(0, s, 0, c);
			}
			if (axis == 1)
			{
				return new Quaternion(s, 0, 0, c);
			}
			return new Quaternion(0, 0, s, c);
		}

		public Vector3 eulerAngles
		{
			get
			{
				double sinX = Math.Clamp(2 * (w * x - y * z), -1.0, 1.0);
				double ax = Math.Asin(sinX);
				double ay = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
				double az = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				double toDeg = 180 / Math.PI;
				return new Vector3(NormalizeAngle((float)(ax * toDeg)), NormalizeAngle((float)(ay * toDeg)), NormalizeAngle((float)(az * toDeg)));
			}
		}

		internal static float NormalizeAngle(float degrees)
		{
			degrees %= 360;
			return degrees < 0 ? degrees + 360 : degrees;
		}

		public static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}
}

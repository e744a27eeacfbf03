// Stand-in for UnityEngine.Quaternion: rotations with Unity's conventions (left-handed,
// Euler angles applied Z, then X, then Y: rotation = Ry * Rx * Rz; eulerAngles in 0..360).
using System;

namespace UnityEngine
{
	public struct Quaternion : IEquatable<Quaternion>
	{
		public const float kEpsilon = 0.000001f;

		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public Vector3 eulerAngles
		{
			get { return ToEuler(this); }
			set { this = Euler(value); }
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			return AxisRotation(0, y) * AxisRotation(1, x) * AxisRotation(2, z);
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		// axis 0 = Y, 1 = X, 2 = Z; angle in degrees.
		static Quaternion AxisRotation(int axis, float degrees)
		{
			double half = degrees * (Math.PI / 180.0) * 0.5;
			float s = (float)Math.Sin(half);
			float c = (float)Math.Cos(half);
			switch (axis) {
			case 0: return new Quaternion(0f, s, 0f, c);
			case 1: return new Quaternion(s, 0f, 0f, c);
			default: return new Quaternion(0f, 0f, s, c);
			}
		}

		static Vector3 ToEuler(Quaternion q)
		{
			double qx = q.x, qy = q.y, qz = q.z, qw = q.w;
			double norm = qx * qx + qy * qy + qz * qz + qw * qw;
			if (norm > 0.0 && Math.Abs(norm - 1.0) > 1e-12) {
				double inv = 1.0 / Math.Sqrt(norm);
				qx *= inv; qy *= inv; qz *= inv; qw *= inv;
			}
			// Rotation matrix elements needed for R = Ry * Rx * Rz.
			double m12 = 2.0 * (qy * qz - qw * qx);
			double ex, ey, ez;
			if (m12 < -0.999999 || m12 > 0.999999) {
				// Gimbal lock: X is +-90; put the whole remaining turn into Y.
				ex = m12 < 0 ? Math.PI * 0.5 : -Math.PI * 0.5;
				double m00 = 1.0 - 2.0 * (qy * qy + qz * qz);
				double m20 = 2.0 * (qx * qz - qw * qy);
				ey = Math.Atan2(-m20, m00);
				ez = 0.0;
			} else {
				ex = Math.Asin(-m12);
				double m02 = 2.0 * (qx * qz + qw * qy);
				double m22 = 1.0 - 2.0 * (qx * qx + qy * qy);
				double m10 = 2.0 * (qx * qy + qw * qz);
				double m11 = 1.0 - 2.0 * (qx * qx + qz * qz);
				ey = Math.Atan2(m02, m22);
				ez = Math.Atan2(m10, m11);
			}
			return new Vector3(Degrees0To360(ex), Degrees0To360(ey), Degrees0To360(ez));
		}

		static float Degrees0To360(double radians)
		{
			double deg = radians * (180.0 / Math.PI);
			deg %= 360.0;
			if (deg < 0.0) deg += 360.0;
			deg += 0.0;	// -0 becomes 0
			float f = (float)deg;
			if (f >= 360f) f = 0f;
			return f;
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			if (n.sqrMagnitude == 0f) return identity;
			double half = angle * (Math.PI / 180.0) * 0.5;
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 zAxis = forward.normalized;
			// Unity also logs "Look rotation viewing vector is zero" in this case. This stub
			// returns identity without logging anything.
			if (zAxis.sqrMagnitude == 0f) return identity;	// zero viewing vector
			Vector3 xAxis = Vector3.Cross(upwards, zAxis);
			if (xAxis.sqrMagnitude < 1e-12f) {
				// Up is parallel to forward: the shortest turn from Vector3.forward to forward.
				Vector3 axis = Vector3.Cross(Vector3.forward, zAxis);
				if (axis.sqrMagnitude < 1e-12f) return zAxis.z > 0f ? identity : new Quaternion(0f, 1f, 0f, 0f);
				return AngleAxis((float)Math.Acos(Mathf.Clamp(zAxis.z, -1f, 1f)) * Mathf.Rad2Deg, axis);
			}
			xAxis.Normalize();
			Vector3 yAxis = Vector3.Cross(zAxis, xAxis);
			return FromBasis(xAxis, yAxis, zAxis);
		}

		// Rotation whose matrix has the given columns (right, up, forward).
		static Quaternion FromBasis(Vector3 c0, Vector3 c1, Vector3 c2)
		{
			double m00 = c0.x, m01 = c1.x, m02 = c2.x;
			double m10 = c0.y, m11 = c1.y, m12 = c2.y;
			double m20 = c0.z, m21 = c1.z, m22 = c2.z;
			double trace = m00 + m11 + m22;
			double qx, qy, qz, qw;
			if (trace > 0.0) {
				double s = Math.Sqrt(trace + 1.0) * 2.0;
				qw = 0.25 * s;
				qx = (m21 - m12) / s;
				qy = (m02 - m20) / s;
				qz = (m10 - m01) / s;
			} else if (m00 > m11 && m00 > m22) {
				double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
				qw = (m21 - m12) / s;
				qx = 0.25 * s;
				qy = (m01 + m10) / s;
				qz = (m02 + m20) / s;
			} else if (m11 > m22) {
				double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
				qw = (m02 - m20) / s;
				qx = (m01 + m10) / s;
				qy = 0.25 * s;
				qz = (m12 + m21) / s;
			} else {
				double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
				qw = (m10 - m01) / s;
				qx = (m02 + m20) / s;
				qy = (m12 + m21) / s;
				qz = 0.25 * s;
			}
			return new Quaternion((float)qx, (float)qy, (float)qz, (float)qw);
		}

		public static Quaternion Inverse(Quaternion rotation)
		{
			float n = Dot(rotation, rotation);
			if (n == 0f) return rotation;
			return new Quaternion(-rotation.x / n, -rotation.y / n, -rotation.z / n, rotation.w / n);
		}

		public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
		{
			return new Quaternion(
				lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
				lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
				lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
				lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			float x2 = rotation.x * 2f, y2 = rotation.y * 2f, z2 = rotation.z * 2f;
			float xx = rotation.x * x2, yy = rotation.y * y2, zz = rotation.z * z2;
			float xy = rotation.x * y2, xz = rotation.x * z2, yz = rotation.y * z2;
			float wx = rotation.w * x2, wy = rotation.w * y2, wz = rotation.w * z2;
			return new Vector3(
				(1f - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z,
				(xy + wz) * point.x + (1f - (xx + zz)) * point.y + (yz - wx) * point.z,
				(xz - wy) * point.x + (yz + wx) * point.y + (1f - (xx + yy)) * point.z);
		}

		// Equal when they describe (almost) the same rotation, as in Unity.
		public static bool operator ==(Quaternion lhs, Quaternion rhs) { return Dot(lhs, rhs) > 1f - kEpsilon; }
		public static bool operator !=(Quaternion lhs, Quaternion rhs) { return !(lhs == rhs); }

		public override bool Equals(object other) { return other is Quaternion && Equals((Quaternion)other); }
		public bool Equals(Quaternion other) { return x == other.x && y == other.y && z == other.z && w == other.w; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}
	}
}

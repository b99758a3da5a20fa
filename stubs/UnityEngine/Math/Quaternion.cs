// Stand-in for Unity's Quaternion (math only, not the engine).
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Unity conventions: left-handed axes, Euler(x, y, z) rotates about z, then x, then y
	/// (q = qY * qX * qZ), and eulerAngles returns degrees in 0..360.
	/// </summary>
	[Serializable]
	public struct Quaternion : IEquatable<Quaternion>
	{
		public const float kEpsilon = 0.000001f;

		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		public Vector3 eulerAngles
		{
			get { return MakePositive(ToEulerDegrees(this)); }
			set { this = Euler(value); }
		}

		public static Quaternion Normalize(Quaternion q)
		{
			float mag = (float)Math.Sqrt(Dot(q, q));
			if (mag < Mathf.Epsilon) return identity;
			return new Quaternion(q.x / mag, q.y / mag, q.z / mag, q.w / mag);
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			const double d2r = Math.PI / 180.0;
			double hx = x * d2r * 0.5, hy = y * d2r * 0.5, hz = z * d2r * 0.5;
			double cx = Math.Cos(hx), sx = Math.Sin(hx);
			double cy = Math.Cos(hy), sy = Math.Sin(hy);
			double cz = Math.Cos(hz), sz = Math.Sin(hz);
			// (qY * qX) * qZ with qX = (sx,0,0,cx), qY = (0,sy,0,cy), qZ = (0,0,sz,cz).
			return new Quaternion(
				(float)(cy * sx * cz + sy * cx * sz),
				(float)(sy * cx * cz - cy * sx * sz),
				(float)(cy * cx * sz - sy * sx * cz),
				(float)(cy * cx * cz + sy * sx * sz));
		}
		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double mag = Math.Sqrt((double)axis.x * axis.x + (double)axis.y * axis.y + (double)axis.z * axis.z);
			if (mag < 1e-6) return identity;
			double half = angle * (Math.PI / 180.0) * 0.5;
			double s = Math.Sin(half) / mag;
			return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(half));
		}

		/// <summary>Angle in degrees; the axis is +x when the angle is about zero. A quaternion
		/// that is not normalizable gives NaN, as in Unity.</summary>
		public void ToAngleAxis(out float angle, out Vector3 axis)
		{
			Quaternion q = Normalize(this);
			float rad = 2f * (float)Math.Acos(q.w);
			if (Math.Abs(rad) <= 0.000001f)
			{
				angle = rad * Mathf.Rad2Deg;
				axis = Vector3.right;
				return;
			}
			float div = 1f / (float)Math.Sqrt(1f - q.w * q.w);
			axis = new Vector3(q.x * div, q.y * div, q.z * div);
			angle = rad * Mathf.Rad2Deg;
		}

		/// <summary>Rotation whose +Z faces forward and whose +Y lies toward upwards. When
		/// forward is parallel to upwards it is the shortest turn from +Z to forward; a zero
		/// forward gives identity.</summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			double fx = forward.x, fy = forward.y, fz = forward.z;
			double fm = Math.Sqrt(fx * fx + fy * fy + fz * fz);
			// A zero forward returns identity silently in this stub, while Unity also logs "Look
			// rotation viewing vector is zero" before returning identity.
			if (fm < Vector3.kEpsilon) return identity;
			fx /= fm; fy /= fm; fz /= fm;
			// right = Cross(up, forward)
			double rx = upwards.y * fz - upwards.z * fy;
			double ry = upwards.z * fx - upwards.x * fz;
			double rz = upwards.x * fy - upwards.y * fx;
			double rm = Math.Sqrt(rx * rx + ry * ry + rz * rz);
			if (rm < Vector3.kEpsilon) return FromToRotation(Vector3.forward, new Vector3((float)fx, (float)fy, (float)fz));
			rx /= rm; ry /= rm; rz /= rm;
			// up = Cross(forward, right)
			double ux = fy * rz - fz * ry;
			double uy = fz * rx - fx * rz;
			double uz = fx * ry - fy * rx;
			return FromMatrix(rx, ux, fx, ry, uy, fy, rz, uz, fz);
		}
		public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);

		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			Vector3 from = fromDirection.normalized, to = toDirection.normalized;
			if (from == Vector3.zero || to == Vector3.zero) return identity;
			double dot = Vector3.Dot(from, to);
			if (dot < -1.0 + 1e-6)
			{
				// Opposite: half turn about an axis perpendicular to from.
				Vector3 axis = Vector3.Cross(Math.Abs(from.x) < Math.Abs(from.y) && Math.Abs(from.x) < Math.Abs(from.z)
					? Vector3.right : (Math.Abs(from.y) <= Math.Abs(from.z) ? Vector3.up : Vector3.forward), from);
				return AngleAxis(180f, axis);
			}
			Vector3 c = Vector3.Cross(from, to);
			return Normalize(new Quaternion(c.x, c.y, c.z, (float)(1.0 + dot)));
		}

		public static Quaternion Inverse(Quaternion q)
		{
			float n = Dot(q, q);
			if (n < Mathf.Epsilon) return q;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public static float Dot(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;

		/// <summary>Normalized linear interpolation along the shorter way; t is clamped to 0..1.</summary>
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => LerpUnclamped(a, b, Mathf.Clamp01(t));
		public static Quaternion LerpUnclamped(Quaternion a, Quaternion b, float t)
		{
			if (Dot(a, b) < 0f) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			return Normalize(new Quaternion(
				a.x + t * (b.x - a.x), a.y + t * (b.y - a.y), a.z + t * (b.z - a.z), a.w + t * (b.w - a.w)));
		}

		public static Quaternion operator *(Quaternion lhs, Quaternion rhs) => new Quaternion(
			lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
			lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
			lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
			lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);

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

		// As in Unity: q and -q are the same rotation but compare unequal.
		public static bool operator ==(Quaternion lhs, Quaternion rhs) => Dot(lhs, rhs) > 1f - kEpsilon;
		public static bool operator !=(Quaternion lhs, Quaternion rhs) => !(lhs == rhs);

		/// <summary>
		/// Components are compared with ==, so a quaternion holding NaN is not equal to itself in
		/// this stub, while Unity's Equals compares each component with float.Equals, which treats
		/// NaN as equal to NaN.
		/// </summary>
		public bool Equals(Quaternion other) => x == other.x && y == other.y && z == other.z && w == other.w;
		public override bool Equals(object other) => other is Quaternion q && Equals(q);
		public override int GetHashCode() =>
			x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1);

		public override string ToString() => ToString("F1");
		public string ToString(string format) => string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})",
			x.ToString(format, CultureInfo.InvariantCulture), y.ToString(format, CultureInfo.InvariantCulture),
			z.ToString(format, CultureInfo.InvariantCulture), w.ToString(format, CultureInfo.InvariantCulture));

		// Rotation matrix (columns right, up, forward) to quaternion.
		static Quaternion FromMatrix(double m00, double m01, double m02, double m10, double m11, double m12,
									 double m20, double m21, double m22)
		{
			double qx, qy, qz, qw;
			double trace = m00 + m11 + m22;
			if (trace > 0)
			{
				double s = Math.Sqrt(trace + 1.0) * 2.0;
				qw = 0.25 * s; qx = (m21 - m12) / s; qy = (m02 - m20) / s; qz = (m10 - m01) / s;
			}
			else if (m00 > m11 && m00 > m22)
			{
				double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
				qw = (m21 - m12) / s; qx = 0.25 * s; qy = (m01 + m10) / s; qz = (m02 + m20) / s;
			}
			else if (m11 > m22)
			{
				double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
				qw = (m02 - m20) / s; qx = (m01 + m10) / s; qy = 0.25 * s; qz = (m12 + m21) / s;
			}
			else
			{
				double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
				qw = (m10 - m01) / s; qx = (m02 + m20) / s; qy = (m12 + m21) / s; qz = 0.25 * s;
			}
			double n = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
			return new Quaternion((float)(qx / n), (float)(qy / n), (float)(qz / n), (float)(qw / n));
		}

		// Inverse of Euler: angles in degrees, each in -180..180 before MakePositive.
		static Vector3 ToEulerDegrees(Quaternion q)
		{
			double x = q.x, y = q.y, z = q.z, w = q.w;
			double n = Math.Sqrt(x * x + y * y + z * z + w * w);
			if (n < 1e-30) return Vector3.zero;
			x /= n; y /= n; z /= n; w /= n;
			double m01 = 2 * (x * y - w * z), m02 = 2 * (x * z + w * y);
			double m00 = 1 - 2 * (y * y + z * z);
			double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z), m12 = 2 * (y * z - w * x);
			double m22 = 1 - 2 * (x * x + y * y);
			const double r2d = 180.0 / Math.PI;
			double ex, ey, ez;
			if (m12 < 0.999998)
			{
				if (m12 > -0.999998)
				{
					ex = Math.Asin(-m12);
					ey = Math.Atan2(m02, m22);
					ez = Math.Atan2(m10, m11);
				}
				else
				{
					// Looking straight down (x = 90): only y - z is defined, so z is 0.
					ex = Math.PI * 0.5;
					ey = Math.Atan2(m01, m00);
					ez = 0;
				}
			}
			else
			{
				// Looking straight up (x = -90): only y + z is defined, so z is 0.
				ex = -Math.PI * 0.5;
				ey = Math.Atan2(-m01, m00);
				ez = 0;
			}
			return new Vector3((float)(ex * r2d), (float)(ey * r2d), (float)(ez * r2d));
		}

		static Vector3 MakePositive(Vector3 euler)
		{
			const float negativeFlip = -0.0001f * Mathf.Rad2Deg;
			const float positiveFlip = 360f + negativeFlip;
			if (euler.x < negativeFlip) euler.x += 360f; else if (euler.x > positiveFlip) euler.x -= 360f;
			if (euler.y < negativeFlip) euler.y += 360f; else if (euler.y > positiveFlip) euler.y -= 360f;
			if (euler.z < negativeFlip) euler.z += 360f; else if (euler.z > positiveFlip) euler.z -= 360f;
			return euler;
		}
	}
}

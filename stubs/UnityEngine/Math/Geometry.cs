// Stand-in for Unity's Rect, Bounds, Ray and Plane (math only, not the engine).
using System;
using System.Globalization;

namespace UnityEngine
{
	[Serializable]
	public struct Rect : IEquatable<Rect>
	{
		float m_XMin, m_YMin, m_Width, m_Height;

		public Rect(float x, float y, float width, float height) { m_XMin = x; m_YMin = y; m_Width = width; m_Height = height; }

		public float x { get => m_XMin; set => m_XMin = value; }
		public float y { get => m_YMin; set => m_YMin = value; }
		public float width { get => m_Width; set => m_Width = value; }
		public float height { get => m_Height; set => m_Height = value; }

		/// <summary>
		/// Unity also defines == and != for Rect; this stub defines neither, so Rect values compare
		/// only through Equals.
		/// </summary>
		public bool Equals(Rect other) =>
			x.Equals(other.x) && y.Equals(other.y) && width.Equals(other.width) && height.Equals(other.height);
		public override bool Equals(object other) => other is Rect r && Equals(r);
		public override int GetHashCode() =>
			x.GetHashCode() ^ (width.GetHashCode() << 2) ^ (y.GetHashCode() >> 2) ^ (height.GetHashCode() >> 1);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture,
			"(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
	}

	/// <summary>Axis-aligned box stored as center and extents (half the size).</summary>
	[Serializable]
	public struct Bounds : IEquatable<Bounds>
	{
		Vector3 m_Center, m_Extents;

		public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5f; }

		public Vector3 center { get => m_Center; set => m_Center = value; }
		public Vector3 extents { get => m_Extents; set => m_Extents = value; }
		public Vector3 min { get => m_Center - m_Extents; set => SetMinMax(value, max); }
		public Vector3 max { get => m_Center + m_Extents; set => SetMinMax(min, value); }

		public void SetMinMax(Vector3 min, Vector3 max)
		{
			m_Extents = (max - min) * 0.5f;
			m_Center = min + m_Extents;
		}

		public void Encapsulate(Vector3 point) => SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));

		/// <summary>
		/// Unity's == for Bounds compares center and extents with Vector3's approximate ==; this
		/// stub defines no == or !=, so Bounds compare only through this exact Equals.
		/// </summary>
		public bool Equals(Bounds other) => center.Equals(other.center) && extents.Equals(other.extents);
		public override bool Equals(object other) => other is Bounds b && Equals(b);
		public override int GetHashCode() => center.GetHashCode() ^ (extents.GetHashCode() << 2);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture,
			"Center: {0}, Extents: {1}", m_Center, m_Extents);
	}

	[Serializable]
	public struct Ray
	{
		Vector3 m_Origin, m_Direction;

		// The direction is stored normalized.
		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

		public Vector3 origin { get => m_Origin; set => m_Origin = value; }
		public Vector3 direction { get => m_Direction; set => m_Direction = value.normalized; }

		public Vector3 GetPoint(float distance) => m_Origin + m_Direction * distance;

		public override string ToString() => string.Format(CultureInfo.InvariantCulture,
			"Origin: {0}, Dir: {1}", m_Origin, m_Direction);
	}

	/// <summary>Points p on the plane satisfy Dot(normal, p) + distance = 0.</summary>
	[Serializable]
	public struct Plane
	{
		Vector3 m_Normal;
		float m_Distance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			m_Normal = Vector3.Normalize(inNormal);
			m_Distance = -Vector3.Dot(m_Normal, inPoint);
		}

		/// <summary>
		/// True when the ray hits the plane in front of its origin. A ray parallel to the plane
		/// gives false with enter 0; one pointing away gives false with a negative enter.
		/// </summary>
		public bool Raycast(Ray ray, out float enter)
		{
			float vdot = Vector3.Dot(ray.direction, m_Normal);
			float ndot = -Vector3.Dot(ray.origin, m_Normal) - m_Distance;
			if (Mathf.Approximately(vdot, 0f))
			{
				enter = 0f;
				return false;
			}
			enter = ndot / vdot;
			return enter > 0f;
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture,
			"(normal:{0}, distance:{1:F1})", m_Normal, m_Distance);
	}
}

// Stand-in for the Unity engine: its vectors, rotations, colours and rectangles.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() => $"({Text.Of(x)}, {Text.Of(y)})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		/// <summary>
		/// Any index other than 0 or 1 gives z here, while Unity's indexer throws for an index
		/// outside 0 to 2.
		/// </summary>
		internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public override string ToString() => $"({Text.Of(x)}, {Text.Of(y)}, {Text.Of(z)})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		const float Rad = (float)Math.PI / 180;

		internal Quaternion Normalized()
		{
			float n = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
			return n == 0 ? identity : new Quaternion(x / n, y / n, z / n, w / n);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		// Degrees, turned about z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => Axis(new Vector3(0, 1, 0), y) * Axis(new Vector3(1, 0, 0), x) * Axis(Vector3.forward, z);

		static Quaternion Axis(Vector3 a, float degrees)
		{
			float s = (float)Math.Sin(degrees * Rad / 2);
			return new Quaternion(a.x * s, a.y * s, a.z * s, (float)Math.Cos(degrees * Rad / 2));
		}

		// Forward along the direction, with no roll.
		public static Quaternion LookRotation(Vector3 forward) => Euler(-(float)Math.Asin(forward.y / forward.magnitude) / Rad, (float)Math.Atan2(forward.x, forward.z) / Rad, 0);

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, s = 1;
			if (dot < 0) { dot = -dot; s = -1; }
			float wa = 1 - t, wb = t * s;
			if (dot < 0.9995f)
			{
				float angle = (float)Math.Acos(dot), sin = (float)Math.Sin(angle);
				wa = (float)Math.Sin(wa * angle) / sin;
				wb = (float)Math.Sin(t * angle) / sin * s;
			}
			return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb).Normalized();
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		/// <summary>
		/// Printed as (r, g, b, a) with at most two decimals, while Unity prints RGBA( ) with
		/// three.
		/// </summary>
		public override string ToString() => $"({Text.Of(r)}, {Text.Of(g)}, {Text.Of(b)}, {Text.Of(a)})";
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		internal bool Contains(Vector3 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		internal Vector3 center => new Vector3(x + width / 2, y + height / 2, 0);
		/// <summary>
		/// Printed as four bare numbers, while Unity labels each one as x:, y:, width: and height:.
		/// </summary>
		public override string ToString() => $"({Text.Of(x)}, {Text.Of(y)}, {Text.Of(width)}, {Text.Of(height)})";
	}

	static class Text
	{
		// Numbers as the screen prints them: two decimals at most.
		internal static string Of(float f) => (Math.Round(f, 2) + 0.0).ToString("0.##", CultureInfo.InvariantCulture);
	}
}

// A stand-in for the Unity engine, not Unity: the value types that the game's scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 down => new Vector3 (0, -1, 0);
		public static Vector3 left => new Vector3 (-1, 0, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);
		public static Vector3 back => new Vector3 (0, 0, -1);

		/// <summary>
		/// Any index other than 0 or 1 gives z here, where Unity throws for indices outside 0 to 2.
		/// </summary>
		public float this [int i] => i == 0 ? x : i == 1 ? y : z;

		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);

		public Vector3 normalized => magnitude > 1E-05f ? this * (1 / magnitude) : new Vector3 ();

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);

		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		// Equal within Unity's tolerance, so face normals with float noise still match.
		public static bool operator == (Vector3 a, Vector3 b) => (a - b).magnitude < 1E-05f;

		public static bool operator != (Vector3 a, Vector3 b) => !(a == b);

		/// <summary>
		/// Uses the tolerant == here, unlike Unity, whose Vector3.Equals compares components
		/// exactly.
		/// </summary>
		public override bool Equals (object other) => other is Vector3 v && this == v;

		public override int GetHashCode () => (x, y, z).GetHashCode ();

		/// <summary>
		/// Drops trailing zeros, as in (1, 0.5, 0), where Unity prints a fixed number of decimals.
		/// </summary>
		public override string ToString () => FormattableString.Invariant ($"({x:0.##}, {y:0.##}, {z:0.##})");

		internal static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		internal static Quaternion identity => new Quaternion (0, 0, 0, 1);

		internal Quaternion inverse => new Quaternion (-x, -y, -z, w);

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}

		// The rotation whose forward is the given direction and whose up leans toward the given up.
		public static Quaternion LookRotation (Vector3 forward, Vector3 upwards)
		{
			Vector3 f = forward.normalized;
			if (f.magnitude == 0)
				return identity;
			Vector3 r = Vector3.Cross (upwards, f).normalized;
			if (r.magnitude == 0)
				r = Vector3.Cross (Vector3.forward, f).normalized;
			if (r.magnitude == 0)
				r = Vector3.right;
			Vector3 u = Vector3.Cross (f, r);
			// The matrix whose columns are r, u and f, as a quaternion.
			float trace = r.x + u.y + f.z;
			if (trace > 0) {
				float s = MathF.Sqrt (trace + 1) * 2;
				return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z) {
				float s = MathF.Sqrt (1 + r.x - u.y - f.z) * 2;
				return new Quaternion (s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				float s = MathF.Sqrt (1 + u.y - r.x - f.z) * 2;
				return new Quaternion ((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float t = MathF.Sqrt (1 + f.z - r.x - u.y) * 2;
			return new Quaternion ((f.x + r.z) / t, (f.y + u.z) / t, t / 4, (r.y - u.x) / t);
		}

		// Normalized linear interpolation along the shorter way, t clamped to 0..1.
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp (t, 0, 1);
			float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
			Quaternion q = new Quaternion (a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
			float n = MathF.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color blue => new Color (0, 0, 1);
		public static Color clear => new Color (0, 0, 0, 0);

		/// <summary>
		/// Drops trailing zeros, as in RGBA(1, 0, 0, 1), where Unity prints three decimals per
		/// channel.
		/// </summary>
		public override string ToString () => FormattableString.Invariant ($"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})");
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color (Color32 c) => new Color (c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public struct Bounds
	{
		internal Vector3 min, max;

		public Vector3 size => max - min;

		public void Encapsulate (Bounds bounds)
		{
			this = Of (new[] { min, max, bounds.min, bounds.max });
		}

		// The smallest box holding every point; empty at the origin when there are none.
		internal static Bounds Of (IEnumerable<Vector3> points)
		{
			if (!points.Any ())
				return new Bounds ();
			return new Bounds {
				min = new Vector3 (points.Min (p => p.x), points.Min (p => p.y), points.Min (p => p.z)),
				max = new Vector3 (points.Max (p => p.x), points.Max (p => p.y), points.Max (p => p.z))
			};
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;

		/// <summary>
		/// Prints bare numbers such as (0, 20, 200, 20), where Unity labels them x:, y:, width: and
		/// height:.
		/// </summary>
		public override string ToString () => FormattableString.Invariant ($"({x}, {y}, {width}, {height})");
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 normal, point;
		public float distance;
	}

	public static class Mathf
	{
		/// <summary>
		/// An empty array throws here, from LINQ's Max, where Unity's Mathf.Max returns 0.
		/// </summary>
		public static float Max (params float[] values) => values.Max ();
	}
}

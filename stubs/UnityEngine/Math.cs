/*
 * Stand-in for the Unity engine: vectors, quaternions, colours, Mathf and Random.
 */
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2 (0, 0); } }
		public static Vector2 one { get { return new Vector2 (1, 1); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y); } }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }
		public static bool operator == (Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }

		public static Vector2 ClampMagnitude (Vector2 v, float max) { return v.sqrMagnitude > max * max ? v.normalized * max : v; }

		public override bool Equals (object o) { return o is Vector2 && this == (Vector2)o; }
		public override int GetHashCode () { return x.GetHashCode () ^ (y.GetHashCode () << 2); }
		public override string ToString () { return string.Format ("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 left { get { return new Vector3 (-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public Vector3 normalized { get { return Normalize (this); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }

		public static Vector3 Normalize (Vector3 v) { float m = v.magnitude; return m > 1e-5f ? v / m : zero; }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross (Vector3 a, Vector3 b) { return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return LerpUnclamped (a, b, Mathf.Clamp01 (t)); }
		public static Vector3 LerpUnclamped (Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
		public static Vector3 MoveTowards (Vector3 a, Vector3 b, float maxDelta)
		{
			Vector3 v = b - a;
			float m = v.magnitude;
			return m <= maxDelta || m == 0 ? b : a + v / m * maxDelta;
		}
		// Turns a towards b by at most maxRadians and changes its length by at most maxMagnitude.
		public static Vector3 RotateTowards (Vector3 a, Vector3 b, float maxRadians, float maxMagnitude)
		{
			float ma = a.magnitude, mb = b.magnitude;
			float m = Mathf.MoveTowards (ma, mb, maxMagnitude);
			if (ma < 1e-5f || mb < 1e-5f)
				return MoveTowards (a, b, maxMagnitude);
			Vector3 na = a / ma, nb = b / mb;
			float angle = (float)Math.Acos (Mathf.Clamp (Dot (na, nb), -1, 1));
			if (angle <= maxRadians || angle < 1e-6f)
				return nb * m;
			Vector3 axis = Cross (na, nb);
			if (axis.sqrMagnitude < 1e-10f)
				axis = Math.Abs (na.y) < 0.99f ? Cross (na, up) : Cross (na, right);
			return Quaternion.AngleAxis (maxRadians * Mathf.Rad2Deg, axis) * na * m;
		}

		public override bool Equals (object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode () { return x.GetHashCode () ^ (y.GetHashCode () << 2) ^ (z.GetHashCode () >> 2); }
		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = 2f * Vector3.Cross (u, v);
			return v + q.w * t + Vector3.Cross (u, t);
		}

		/// <summary>
		/// Unlike Unity, which compares the dot product itself against one minus a small epsilon,
		/// this takes its absolute value, so q and its negation -q, which give the same rotation,
		/// count as equal here.
		/// </summary>
		public static bool operator == (Quaternion a, Quaternion b) { return Math.Abs (Dot (a, b)) > 0.999999f; }
		public static bool operator != (Quaternion a, Quaternion b) { return !(a == b); }

		public static float Dot (Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			axis = axis.normalized;
			float h = angle * Mathf.Deg2Rad * 0.5f, s = (float)Math.Sin (h);
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos (h));
		}

		// Unity order: z, then x, then y (applied to the vector).
		public static Quaternion Euler (float x, float y, float z)
		{
			return AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		}

		public static Quaternion Euler (Vector3 e) { return Euler (e.x, e.y, e.z); }

		public Vector3 eulerAngles {
			get {
				Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * Vector3.right;
				float ex = (float)Math.Asin (Mathf.Clamp (-f.y, -1, 1)) * Mathf.Rad2Deg, ey, ez;
				if (Math.Abs (f.y) < 0.9999f) {
					ey = (float)Math.Atan2 (f.x, f.z) * Mathf.Rad2Deg;
					ez = (float)Math.Atan2 (r.y, u.y) * Mathf.Rad2Deg;
				} else {
					ey = (float)Math.Atan2 (-r.z, r.x) * Mathf.Rad2Deg;
					ez = 0;
				}
				return new Vector3 (Mathf.Repeat (ex, 360), Mathf.Repeat (ey, 360), Mathf.Repeat (ez, 360));
			}
			set { this = Euler (value); }
		}

		public static Quaternion LookRotation (Vector3 forward) { return LookRotation (forward, Vector3.up); }

		public static Quaternion LookRotation (Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized;
			// A zero forward gives identity silently; Unity also returns identity but logs that
			// the look rotation viewing vector is zero.
			if (f.sqrMagnitude < 1e-10f)
				return identity;
			Vector3 r = Vector3.Cross (up, f);
			if (r.sqrMagnitude < 1e-10f)
				r = Vector3.Cross (Math.Abs (f.y) < 0.99f ? Vector3.up : Vector3.forward, f);
			r = r.normalized;
			Vector3 u = Vector3.Cross (f, r);
			// rotation matrix columns r, u, f
			float m00 = r.x, m01 = u.x, m02 = f.x, m10 = r.y, m11 = u.y, m12 = f.y, m20 = r.z, m21 = u.z, m22 = f.z;
			float tr = m00 + m11 + m22;
			Quaternion q;
			if (tr > 0) {
				float s = (float)Math.Sqrt (tr + 1) * 2;
				q = new Quaternion ((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			} else if (m00 > m11 && m00 > m22) {
				float s = (float)Math.Sqrt (1 + m00 - m11 - m22) * 2;
				q = new Quaternion (0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			} else if (m11 > m22) {
				float s = (float)Math.Sqrt (1 + m11 - m00 - m22) * 2;
				q = new Quaternion ((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			} else {
				float s = (float)Math.Sqrt (1 + m22 - m00 - m11) * 2;
				q = new Quaternion ((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalize (q);
		}

		static Quaternion Normalize (Quaternion q)
		{
			float m = (float)Math.Sqrt (Dot (q, q));
			return m < 1e-10f ? identity : new Quaternion (q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01 (t);
			if (Dot (a, b) < 0)
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
			return Normalize (new Quaternion (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01 (t);
			float d = Dot (a, b);
			if (d < 0) {
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
				d = -d;
			}
			if (d > 0.9995f)
				return Lerp (a, b, t);
			float th = (float)Math.Acos (d), s = (float)Math.Sin (th);
			float wa = (float)Math.Sin ((1 - t) * th) / s, wb = (float)Math.Sin (t * th) / s;
			return new Quaternion (a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
		}


		public override bool Equals (object o) { return o is Quaternion && this == (Quaternion)o; }
		public override int GetHashCode () { return x.GetHashCode () ^ (y.GetHashCode () << 2) ^ (z.GetHashCode () >> 2) ^ (w.GetHashCode () >> 1); }
		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }

		public static Color white { get { return new Color (1, 1, 1); } }

		public static Color operator * (Color c, float d) { return new Color (c.r * d, c.g * d, c.b * d, c.a * d); }
		public static Color operator + (Color x, Color y) { return new Color (x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
		public static Color operator - (Color x, Color y) { return new Color (x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
		/// <summary>
		/// Components are compared exactly here, whereas Unity compares colours as four-component
		/// vectors within a small tolerance, so nearly equal colours that Unity calls equal are
		/// unequal here.
		/// </summary>
		public static bool operator == (Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator != (Color x, Color y) { return !(x == y); }

		public override bool Equals (object o) { return o is Color && this == (Color)o; }
		public override int GetHashCode () { return r.GetHashCode () ^ (g.GetHashCode () << 2) ^ (b.GetHashCode () >> 2) ^ (a.GetHashCode () >> 1); }
		public override string ToString () { return string.Format ("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Abs (float f) { return Math.Abs (f); }
		public static float Sqrt (float f) { return (float)Math.Sqrt (f); }
		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Pow (float f, float p) { return (float)Math.Pow (f, p); }
		public static float Sign (float f) { return f >= 0 ? 1 : -1; }
		public static float Min (float a, float b) { return a < b ? a : b; }
		public static float Floor (float f) { return (float)Math.Floor (f); }
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
		public static int CeilToInt (float f) { return (int)Math.Ceiling (f); }
		public static float Clamp (float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01 (float v) { return Clamp (v, 0, 1); }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
		public static float Repeat (float t, float length) { return Clamp (t - Floor (t / length) * length, 0, length); }
		public static float MoveTowards (float a, float b, float d) { return Abs (b - a) <= d ? b : a + Sign (b - a) * d; }
		public static float DeltaAngle (float a, float b) { float d = Repeat (b - a, 360); return d > 180 ? d - 360 : d; }
	}

	// Seeded generator: EngineLoop.Reset reseeds it so that runs repeat.
	public static class Random
	{
		/// <summary>
		/// Starts from a fixed seed of 0, unlike Unity, whose start seed changes from run to run;
		/// and because this is System.Random, a given seed yields other numbers than Unity's
		/// generator does.
		/// </summary>
		static System.Random rng = new System.Random (0);

		public static void InitState (int seed) { rng = new System.Random (seed); }
		public static int Range (int min, int max) { return max <= min ? min : rng.Next (min, max); }
	}
}

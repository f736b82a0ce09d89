// Stand-in for Unity's engine: Vector2, Vector3, Quaternion, Rect, Mathf, Random (no Unity runs here).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		internal float Length () => MathF.Sqrt (x * x + y * y + z * z);

		public static float Distance (Vector3 a, Vector3 b) => (a - b).Length ();

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01 (t);

		internal static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		internal Vector3 Normalized () => Length () > 1e-5f ? this * (1 / Length ()) : zero;
	}

	public struct Quaternion
	{
		internal float x, y, z, w;

		Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		internal static Quaternion identity => new Quaternion (0, 0, 0, 1);

		internal static Quaternion Mul (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		// Degrees, applied z then x then y, as Unity does.
		internal static Quaternion Euler (float ex, float ey, float ez)
		{
			Quaternion Axis (float deg, float ax, float ay, float az)
			{
				float h = deg * MathF.PI / 360f;
				return new Quaternion (ax * MathF.Sin (h), ay * MathF.Sin (h), az * MathF.Sin (h), MathF.Cos (h));
			}
			return Mul (Mul (Axis (ey, 0, 1, 0), Axis (ex, 1, 0, 0)), Axis (ez, 0, 0, 1));
		}

		// The rotation whose forward (z) axis is `forward`, with world up as near its y axis as can be.
		public static Quaternion LookRotation (Vector3 forward)
		{
			Vector3 f = forward.Normalized (), r = Vector3.Cross (new Vector3 (0, 1, 0), f).Normalized ();
			if (r.Length () == 0) r = new Vector3 (1, 0, 0);
			Vector3 u = Vector3.Cross (f, r);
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
	}

	public struct Rect
	{
		internal Rect (float width, float height) { this.width = width; this.height = height; }

		public float width, height;
	}

	public static class Mathf
	{
		public static float Ceil (float f) => MathF.Ceiling (f);
		public static int CeilToInt (float f) => (int)MathF.Ceiling (f);
		public static int Clamp (int value, int min, int max) => Math.Clamp (value, min, max);
		internal static float Clamp01 (float value) => Math.Clamp (value, 0f, 1f);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01 (t);
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed gives the same sequence on every run, whereas Unity seeds its generator
		/// differently on each start.
		/// </summary>
		internal static System.Random generator = new System.Random (0);

		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned, whereas Unity's float Range
		/// can return max.
		/// </summary>
		public static float Range (float min, float max) => min + (float)generator.NextDouble () * (max - min);
	}
}

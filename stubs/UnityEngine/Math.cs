// Stand-in for the Unity engine: vectors, rotations, rectangles, colours and random numbers.
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public float magnitude { get { return (float)System.Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		internal N.Vector3 N { get { return new N.Vector3(x, y, z); } }
		internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion
	{
		internal N.Quaternion q;
		internal Quaternion(N.Quaternion q) { this.q = q; }
		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }
		public static Quaternion Euler(float x, float y, float z)
		{
			const float rad = (float)System.Math.PI / 180f;
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad));
		}
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return new Quaternion(N.Quaternion.CreateFromAxisAngle(axis.normalized.N, angle * (float)System.Math.PI / 180f));
		}
		// The rotation whose forward is the given direction, keeping up as near to world up as it can.
		public static Quaternion LookRotation(Vector3 forward)
		{
			// A zero forward normalises to NaN in this stub. Unity logs an error and returns
			// identity.
			N.Vector3 f = N.Vector3.Normalize(forward.N);
			N.Vector3 r = N.Vector3.Cross(N.Vector3.UnitY, f);
			if (r.LengthSquared() < 1e-8f) r = N.Vector3.UnitX;
			r = N.Vector3.Normalize(r);
			N.Vector3 u = N.Vector3.Cross(f, r);
			N.Matrix4x4 m = new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
			return new Quaternion(N.Quaternion.Normalize(N.Quaternion.CreateFromRotationMatrix(m)));
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(N.Quaternion.Concatenate(b.q, a.q)); }
		public static Vector3 operator *(Quaternion a, Vector3 v) { return Vector3.From(N.Vector3.Transform(v.N, a.q)); }
		internal Quaternion inverse { get { return new Quaternion(N.Quaternion.Inverse(q)); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", x, y, width, height); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return System.Math.Abs(f); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : (value > max ? max : value); }
	}

	public static class Random
	{
		private static System.Random random = new System.Random();
		private static int currentSeed;
		public static int seed { get { return currentSeed; } set { currentSeed = value; random = new System.Random(value); } }
		public static float value { get { return (float)random.NextDouble(); } }
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		/// <summary>
		/// NextDouble never reaches 1, so max itself never comes out in this stub. Unity's float
		/// Range includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}
}

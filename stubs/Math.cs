// Stand-in for Unity (UnityEngine): the vector, rotation and colour types the scripts use, on System.Numerics.
// Angles are in degrees and rotations apply z, then x, then y, as in Unity.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal N.Vector3 n => new N.Vector3(x, y, z);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.n + b.n);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.n - b.n);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.n * d);
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var toTarget = target.n - current.n;
			var distance = toTarget.Length();
			return distance <= maxDistanceDelta ? target : new Vector3(current.n + toTarget * (maxDistanceDelta / distance));
		}
		public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
	}

	public struct Quaternion
	{
		internal N.Quaternion q;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad) };
		public static Vector3 operator *(Quaternion rotation, Vector3 point) => new Vector3(N.Vector3.Transform(point.n, rotation.q));
		/// <summary>
		/// Euler angles can only be read here; Unity's eulerAngles is public and can also be set.
		/// </summary>
		internal Vector3 eulerAngles
		{
			get
			{
				Vector3 forward = this * Vector3.forward, up = this * new Vector3(0, 1, 0), right = this * new Vector3(1, 0, 0);
				return new Vector3(Mathf.Degrees(Math.Asin(Math.Clamp(-forward.y, -1, 1))), Mathf.Degrees(Math.Atan2(forward.x, forward.z)), Mathf.Degrees(Math.Atan2(right.y, up.y)));
			}
		}
	}

	public static class Mathf
	{
		internal const float Deg2Rad = MathF.PI / 180;
		internal static float Degrees(double radians) => (float)((Math.Round(radians / Deg2Rad, 3) % 360 + 360) % 360);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
		public static float LerpAngle(float a, float b, float t)
		{
			var delta = ((b - a) % 360 + 360) % 360;
			return Lerp(a, a + (delta > 180 ? delta - 360 : delta), t);
		}
	}

	/// <summary>
	/// Colours here have no alpha channel, unlike Unity's Color, which also carries a and makes
	/// white and red opaque.
	/// </summary>
	public struct Color
	{
		public float r, g, b;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
		public static Color white => new Color(1, 1, 1);
		public static Color red => new Color(1, 0, 0);
	}
}

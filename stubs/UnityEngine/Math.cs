// Stand-in for the Unity engine (not Unity): vectors, rotations, colours, Mathf and Random.
using System;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 MoveTowards (Vector2 current, Vector2 target, float maxDistanceDelta) {
			var v = Vector3.MoveTowards (new Vector3 (current.x, current.y, 0), new Vector3 (target.x, target.y, 0), maxDistanceDelta);
			return new Vector2 (v.x, v.y);
		}
		public override string ToString () => $"({x:F2}, {y:F2})";
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal N.Vector3 V => new (x, y, z);
		internal static Vector3 Of (N.Vector3 v) => new (v.X, v.Y, v.Z);
		public static Vector3 operator + (Vector3 a, Vector3 b) => Of (a.V + b.V);
		public static Vector3 operator - (Vector3 a, Vector3 b) => Of (a.V - b.V);
		public static float Dot (Vector3 a, Vector3 b) => N.Vector3.Dot (a.V, b.V);
		public static float Distance (Vector3 a, Vector3 b) => N.Vector3.Distance (a.V, b.V);
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			var d = target.V - current.V;
			float length = d.Length ();
			// When current equals target and maxDistanceDelta is negative, length is 0, so the
			// division yields NaN components in this stub, whereas Unity returns target whenever
			// the two points coincide; Vector2.MoveTowards routes through here and shares this.
			return length <= maxDistanceDelta ? target : Of (current.V + d / length * maxDistanceDelta);
		}
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		Quaternion (N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
		N.Quaternion Q => new (x, y, z, w);
		const float Deg = MathF.PI / 180;
		public static Quaternion identity => new (N.Quaternion.Identity);
		public static Quaternion Euler (Vector3 euler) => new (N.Quaternion.CreateFromYawPitchRoll (euler.y * Deg, euler.x * Deg, euler.z * Deg));
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) => new (N.Quaternion.Lerp (a.Q, b.Q, Math.Clamp (t, 0, 1)));
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => new (N.Quaternion.Slerp (a.Q, b.Q, Math.Clamp (t, 0, 1)));
		public static Quaternion LookRotation (Vector3 forward) {
			float length = forward.V.Length ();
			return length == 0 ? identity : new (N.Quaternion.CreateFromYawPitchRoll (MathF.Atan2 (forward.x, forward.z), -MathF.Asin (forward.y / length), 0));
		}
		public static Quaternion Inverse (Quaternion q) => new (N.Quaternion.Inverse (q.Q));
		public static Vector3 operator * (Quaternion q, Vector3 v) => Vector3.Of (N.Vector3.Transform (v.V, q.Q));
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2}, {w:F2})";
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new (1, 1, 1);
		public static Color red => new (1, 0, 0);
		public override string ToString () => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public static class Mathf {
		public static float Max (float a, float b) => Math.Max (a, b);
	}

	public static class Random {
		static readonly System.Random random = new ();
		public static int Range (int min, int max) => random.Next (min, max);
	}
}

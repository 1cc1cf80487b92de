// Stand-in for the Unity engine: vectors, colours and the maths that the game calls.
using System;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y);
		}
	}

	/// <summary>
	/// No == is defined, so this Vector3 compares only with exact Equals; Unity's Vector3 also has
	/// an == that allows a tiny difference.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y) : this(x, y, 0) {
		}

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float f) {
			return new Vector3(a.x * f, a.y * f, a.z * f);
		}

		public override string ToString() {
			return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b) : this(r, g, b, 1) {
		}

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color operator +(Color x, Color y) {
			return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
		}

		public static Color operator -(Color x, Color y) {
			return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
		}

		public static Color operator *(Color x, float f) {
			return new Color(x.r * f, x.g * f, x.b * f, x.a * f);
		}
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;

		public static float Cos(float f) {
			return (float)Math.Cos(f);
		}

		public static float Sin(float f) {
			return (float)Math.Sin(f);
		}

		public static int Max(int a, int b) {
			return Math.Max(a, b);
		}

		public static float Max(float a, float b) {
			return Math.Max(a, b);
		}

		public static int Min(int a, int b) {
			return Math.Min(a, b);
		}

		public static float Min(float a, float b) {
			return Math.Min(a, b);
		}
	}
}

// Stand-in for the Unity engine's math types: only the members that the project calls. Not Unity.
using System;

namespace UnityEngine
{
	public record struct Vector2(float x, float y)
	{
		public static Vector2 zero { get { return default; } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	}

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero { get { return default; } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	/// <summary>
	/// Holds a rotation as Euler angles in degrees; the game only turns about the z axis.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return default; } }
	}

	public record struct Rect(float x, float y, float width, float height);

	public static class Mathf
	{
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
	}

	/// <summary>
	/// Seeded once, so runs with the same input are the same.
	/// </summary>
	public static class Random
	{
		static System.Random s_random = new System.Random(1);

		public static float Range(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }
	}
}

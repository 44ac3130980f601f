// Stand-in for the Unity engine: vectors, bounds, math helpers, time and mouse input.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }

		public static Vector2 up { get { return new Vector2 (0, 1); } }

		public static Vector2 operator - (Vector2 a)
		{
			return new Vector2 (-a.x, -a.y);
		}

		public static Vector2 operator - (Vector2 a, Vector2 b)
		{
			return new Vector2 (a.x - b.x, a.y - b.y);
		}

		public static bool operator == (Vector2 a, Vector2 b)
		{
			Vector2 d = a - b;
			return d.x * d.x + d.y * d.y < 1e-10f;
		}

		public static bool operator != (Vector2 a, Vector2 b)
		{
			return !(a == b);
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}

		public override bool Equals (object other)
		{
			return other is Vector2 && this == (Vector2)other;
		}

		public override int GetHashCode ()
		{
			return x.GetHashCode () ^ y.GetHashCode ();
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }

		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp (t, 0, 1);
			return a + (b - a) * t;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		/// <summary>
		/// Approximate, as in the engine: vectors closer than 1e-5 are equal.
		/// </summary>
		public static bool operator == (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
		}

		public static bool operator != (Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals (object other)
		{
			return other is Vector3 && this == (Vector3)other;
		}

		public override int GetHashCode ()
		{
			return x.GetHashCode () ^ y.GetHashCode () ^ z.GetHashCode ();
		}

		public override string ToString ()
		{
			return string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		/// <summary>
		/// Quaternion has no fields in this stub, so identity carries no rotation, unlike Unity,
		/// where identity is (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds (Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 min { get { return center - size * 0.5f; } }

		public Vector3 max { get { return center + size * 0.5f; } }

		public bool Contains (Vector3 point)
		{
			return point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y
				&& point.z >= min.z && point.z <= max.z;
		}
	}

	public struct LayerMask
	{
		private int mask;

		public static implicit operator int (LayerMask layerMask)
		{
			return layerMask.mask;
		}

		public static implicit operator LayerMask (int mask)
		{
			return new LayerMask { mask = mask };
		}
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;

		/// <summary>
		/// 1 for zero or more, -1 below zero.
		/// </summary>
		public static float Sign (float f)
		{
			return f >= 0 ? 1 : -1;
		}

		public static float Clamp (float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Clamp (t, 0, 1);
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random ();

		/// <summary>
		/// An int from min up to, not including, max; min itself when they are equal.
		/// </summary>
		public static int Range (int min, int max)
		{
			return max <= min ? min : random.Next (min, max);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Here deltaTime is whatever the last Engine.Frame call was given (1/60 by default) and 0
		/// before any frame, not measured time as in Unity.
		/// </summary>
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		internal static bool down;
		internal static bool held;

		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// Only the left button exists here. Both GetMouseButtonDown and GetMouseButton give false
		/// for any other button, unlike Unity, which also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown (int button)
		{
			return button == 0 && down;
		}

		public static bool GetMouseButton (int button)
		{
			return button == 0 && held;
		}
	}
}

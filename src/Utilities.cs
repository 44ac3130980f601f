using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Zalmera
{
	public static class Utilities
	{
		/// <summary>
		/// Only lets types from the expected assembly, or basic values, arrays and generic collections
		/// of the core library built from such types, be deserialized.
		/// </summary>
		private sealed class RestrictedBinder : SerializationBinder
		{
			private readonly System.Reflection.Assembly allowedAssembly;

			public RestrictedBinder (System.Reflection.Assembly allowedAssembly)
			{
				this.allowedAssembly = allowedAssembly;
			}

			public override Type BindToType (string assemblyName, string typeName)
			{
				// A type name that cannot be resolved is rejected the same way as a disallowed
				// type.
				Type type = Type.GetType (typeName + ", " + assemblyName);
				if (type == null || !IsAllowed (type))
					throw new SerializationException ("Type not allowed: " + typeName);
				return type;
			}

			private bool IsAllowed (Type type)
			{
				// Types from the assembly of the requested T are always accepted, unless that is the
				// core library, whose types are held to the rules below.
				if (type.Assembly == allowedAssembly && allowedAssembly != typeof(object).Assembly)
					return true;
				// Outside that assembly, only core library types are considered, and delegate
				// types never are.
				if (type.Assembly != typeof(object).Assembly || typeof(Delegate).IsAssignableFrom (type))
					return false;
				if (type.IsArray)
					return IsAllowed (type.GetElementType ());
				// Generic types must come from System or System.Collections.Generic, with every
				// type argument checked recursively. For example, List<int> passes, but
				// Dictionary<string, Action> fails because Action is a delegate.
				if (type.IsGenericType) {
					if (type.Namespace != "System" && type.Namespace != "System.Collections.Generic")
						return false;
					foreach (Type arg in type.GetGenericArguments ())
						if (!IsAllowed (arg))
							return false;
					return true;
				}
				// Any other core type must be a primitive, an enum, or one of the listed value
				// types, or string.
				return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
					|| type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid);
			}
		}

		/// <summary>
		/// Gets the mouse position in world point.
		/// </summary>
		/// <value>The mouse position.</value>
		public static Vector2 MousePosition {
			get {
				// The world point is returned as a Vector2, so its z is dropped.
				return Camera.main.ScreenToWorldPoint (Input.mousePosition);
			}
		}

		/// <summary>
		/// Gets the mouse position viewport in viewport point.
		/// </summary>
		/// <value>The mouse position viewport.</value>
		public static Vector2 MousePositionViewport {
			get {
				return Camera.main.ScreenToViewportPoint (Input.mousePosition);
			}
		}

		/// <summary>
		/// Gets the childs components recursive.
		/// </summary>
		/// <returns>The childs components recursive.</returns>
		/// <param name="transformForSearch">Transformfor search.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static List<T> GetChildsComponents<T> (Transform transformForSearch) where T : UnityEngine.Component
		{
			var components = new List<T> ();
			// The search is depth-first: a child's descendants are added before the child itself,
			// and transformForSearch is never checked.
			foreach (Transform transform in transformForSearch) {
				components.AddRange (GetChildsComponents<T> (transform));
				T component = transform.gameObject.GetComponent<T> ();
				if (component != null)
					components.Add (component);
			}
			return components;
		}

		/// <summary>
		/// Ray2Ds to the specified layer.
		/// </summary>
		/// <returns>The 2d.</returns>
		/// <param name="layer">Target layer.</param>
		public static RaycastHit2D Ray2D (LayerMask layer)
		{
			// A zero direction makes this a point test at the mouse, returning the first collider
			// found there.
			return Physics2D.Raycast (MousePosition, Vector2.zero, Mathf.Infinity, layer);
		}

		/// <summary>
		/// Ray2Ds to the specified layer.
		/// </summary>
		/// <returns>The 2d.</returns>
		/// <param name="layer">Target layer.</param>
		public static RaycastHit2D Ray2DCustom (LayerMask layer, Vector3 position)
		{
			return Physics2D.Raycast (position, Vector2.zero, Mathf.Infinity, layer);
		}

		/// <summary>
		/// Ray2Ds to the specified layer A vector pointing downwards of the 'position'
		/// </summary>
		/// <returns>The 2d.</returns>
		/// <param name="layer">Layer.</param>
		/// <param name="position">Position.</param>
		public static RaycastHit2D Ray2DCustomDown (LayerMask layer, Vector3 position)
		{
			return Physics2D.Raycast (position, -Vector2.up, Mathf.Infinity, layer);
		}

		/// <summary>
		/// Ray2s to the specified layer and it's calculated normal.
		/// </summary>
		/// <returns>The d all.</returns>
		/// <param name="layer">Layer.</param>
		public static RaycastHit2D[] Ray2DAll (LayerMask layer)
		{
			return Physics2D.RaycastAll (MousePosition, Vector2.zero, Mathf.Infinity, layer);
		}

		public static RaycastHit2D[] Ray2DAllCustom (LayerMask layer, Vector3 position)
		{
			return Physics2D.RaycastAll (position, Vector2.zero, Mathf.Infinity, layer);
		}

		/// <summary>
		/// Splits the string by COMMA and returns it back as array of strings.
		/// </summary>
		/// <returns>The string array.</returns>
		/// <param name="text">String for split.</param>
		public static string[] SplitStringComma (String text)
		{
			return text.Split (',');
		}

		/// <summary>
		/// Remapes a variable to new value interval.
		/// </summary>
		/// <returns>The Converted value.</returns>
		/// <param name="value">Value.</param>
		/// <param name="fromMin">From minimum.</param>
		/// <param name="fromMax">From max.</param>
		/// <param name="toMin">To minimum.</param>
		/// <param name="toMax">To max.</param>
		public static float RemapInterval (float value, float fromMin, float fromMax, float toMin, float toMax)
		{
			// The result is not clamped. For example, 5 in 0..10 maps to 150 in 100..200. Equal
			// fromMin and fromMax divide by zero and give infinity or NaN.
			return toMin + (value - fromMin) * (toMax - toMin) / (fromMax - fromMin);
		}

		/// <summary>
		/// Serializes a object for network transfer.
		/// </summary>
		/// <returns>The serialized object.</returns>
		/// <param name="objectToSerialize">Serializable object.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static string SerializeObject<T> (T objectToSerialize)
		{
			BinaryFormatter formatter = new BinaryFormatter ();
			MemoryStream stream = new MemoryStream ();

			try {
                formatter.Serialize (stream, objectToSerialize);
				stream.Position = 0;
				return Convert.ToBase64String (stream.ToArray ());
			} finally {
				// The stream is closed even when serialization throws.
				stream.Close ();
			}
		}

		/// <summary>
		/// Deserializes the object from string.
		/// </summary>
		/// <returns>The object.</returns>
		/// <param name="str">Serialized string.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static T DeserializeObject<T> (string str)
		{
			BinaryFormatter formatter = new BinaryFormatter ();
			// Only types accepted by RestrictedBinder can be created, and they are judged against
			// the assembly of T. Invalid Base64 throws a FormatException before any stream exists.
			formatter.Binder = new RestrictedBinder (typeof(T).Assembly);
			byte[] serializedBytes = Convert.FromBase64String (str);
			MemoryStream stream = new MemoryStream (serializedBytes);

			try {
                // If the root object is not a T, the cast throws InvalidCastException.
                return (T)formatter.Deserialize (stream);
			} finally {
				stream.Close ();
			}
		}
	}
}

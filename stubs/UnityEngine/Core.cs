// Stand-in for the Unity engine: objects, components and behaviours, only the members the game's
// scripts call. Frames, messages and coroutines are driven by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool (Object obj)
		{
			return obj != null;
		}

		/// <summary>
		/// Copies a game object and its hierarchy; the copy is placed at the position and gets "(Clone)"
		/// after its name.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Copy ((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			Engine.AwakeAll (copy);
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public int layer;
		private bool active = true;

		public GameObject () : this ("New Game Object")
		{
		}

		public GameObject (string name)
		{
			this.name = name;
			Attach (new Transform ());
			Engine.objects.Add (this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get { return active; } }

		internal bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (active && !value)
				SendMessage ("OnDisable");
			active = value;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		/// <summary>
		/// Adds first the components that [RequireComponent] names, then this one, and runs its Awake.
		/// </summary>
		public Component AddComponent (Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes (typeof(RequireComponent), true))
				foreach (Type needed in require.types)
					if (needed != null && GetComponent (needed) == null)
						AddComponent (needed);
			Component component = (Component)Activator.CreateInstance (type, true);
			Attach (component);
			Engine.Awake (component);
			return component;
		}

		internal void Attach (Component component)
		{
			component.gameObject = this;
			Transform newTransform = component as Transform;
			if (newTransform == null) {
				components.Add (component);
				return;
			}
			// A RectTransform takes the place of the plain Transform, as in the engine.
			if (transform != null) {
				newTransform.SetParent (transform.parent);
				components.Remove (transform);
			}
			components.Insert (0, newTransform);
			transform = newTransform;
		}

		public T GetComponent<T> ()
		{
			return (T)(object)GetComponent (typeof(T));
		}

		internal Component GetComponent (Type type)
		{
			foreach (Component component in components)
				if (type.IsInstanceOfType (component))
					return component;
			return null;
		}

		/// <summary>
		/// Calls the named method on every behaviour of an active object, with the value if it takes one.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			if (!activeInHierarchy)
				return;
			foreach (Component component in components.ToArray ())
				if (component is MonoBehaviour)
					Engine.Call (component, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public bool CompareTag (string tag)
		{
			return gameObject.tag == tag;
		}

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInParent<T> ()
		{
			for (Transform current = transform; current != null; current = current.parent) {
				T found = current.gameObject.GetComponent<T> ();
				if (found != null)
					return found;
			}
			return default(T);
		}

		public T GetComponentInChildren<T> ()
		{
			T found = GetComponent<T> ();
			if (found != null)
				return found;
			foreach (Transform child in transform) {
				found = child.GetComponentInChildren<T> ();
				if (found != null)
					return found;
			}
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		private class Timer
		{
			public IEnumerator routine;
			public string method;
			public float wait;
			public int frame;
		}

		private readonly List<Timer> coroutines = new List<Timer> ();
		private readonly List<Timer> invokes = new List<Timer> ();
		internal bool started;

		public static void print (object message)
		{
			Console.WriteLine (message);
		}

		/// <summary>
		/// Runs the routine to its first yield now; the rest runs in later frames.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Timer timer = new Timer { routine = routine, frame = Engine.frameCount };
			if (Step (timer))
				coroutines.Add (timer);
		}

		public void StartCoroutine (string methodName, object value = null)
		{
			StartCoroutine ((IEnumerator)Engine.Call (this, methodName, value));
		}

		public void StopAllCoroutines ()
		{
			coroutines.Clear ();
		}

		public void Invoke (string methodName, float time)
		{
			invokes.Add (new Timer { method = methodName, wait = time, frame = Engine.frameCount });
		}

		private static bool Step (Timer timer)
		{
			if (!timer.routine.MoveNext ())
				return false;
			WaitForSeconds wait = timer.routine.Current as WaitForSeconds;
			timer.wait = wait != null ? wait.seconds : 0;
			return true;
		}

		/// <summary>
		/// A timer started in this frame waits for the next one.
		/// </summary>
		private static bool Due (Timer timer, float dt)
		{
			if (timer.frame == Engine.frameCount)
				return false;
			timer.wait -= dt;
			return timer.wait <= 0.0001f;
		}

		internal void Tick (float dt)
		{
			foreach (Timer timer in coroutines.ToArray ())
				if (coroutines.Contains (timer) && Due (timer, dt) && !Step (timer))
					coroutines.Remove (timer);
			foreach (Timer timer in invokes.ToArray ())
				if (Due (timer, dt)) {
					invokes.Remove (timer);
					Engine.Call (this, timer.method, null);
				}
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type[] types;

		public RequireComponent (Type type, Type type2 = null, Type type3 = null)
		{
			types = new[] { type, type2, type3 };
		}
	}

	/// <summary>
	/// A field that Instantiate copies even when it is not public.
	/// </summary>
	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute (float min, float max)
		{
		}
	}
}

// Stand-in for the Unity engine: the host's part. Unity itself runs the frames, the mouse and the
// messages; here a host program (the example, the tests) drives them through this class.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static int frameCount;
		private static GameObject held;

		/// <summary>
		/// Unloads the scene: OnDestroy for every started behaviour, then every object is gone.
		/// </summary>
		public static void Reset ()
		{
			foreach (MonoBehaviour behaviour in Behaviours ())
				if (behaviour.started)
					Call (behaviour, "OnDestroy", null);
			objects.Clear ();
			held = null;
			Input.down = Input.held = false;
		}

		/// <summary>
		/// One frame of dt seconds: pending Starts, OnMouseDrag while the mouse is held, Update,
		/// coroutines and Invoke timers, then sounds whose clip has ended stop.
		/// </summary>
		public static void Frame (float dt = 1f / 60)
		{
			frameCount++;
			Time.deltaTime = dt;
			MonoBehaviour[] behaviours = Behaviours ();
			foreach (MonoBehaviour behaviour in behaviours)
				if (!behaviour.started && Runs (behaviour)) {
					behaviour.started = true;
					Call (behaviour, "Start", null);
				}
			if (held != null)
				held.SendMessage ("OnMouseDrag");
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.started && Runs (behaviour))
					Call (behaviour, "Update", null);
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.gameObject.activeInHierarchy)
					behaviour.Tick (dt);
			foreach (GameObject go in objects.ToArray ())
				if (go.activeInHierarchy)
					foreach (Component component in go.components.ToArray ())
						if (component is AudioSource)
							((AudioSource)component).Tick (dt);
			Input.down = false;
		}

		/// <summary>
		/// Presses the mouse at a screen point: OnMouseDown goes to the object whose enabled collider
		/// is under it, the one nearest the camera.
		/// </summary>
		public static void Press (Vector3 screenPoint)
		{
			Move (screenPoint);
			Input.down = Input.held = true;
			held = null;
			foreach (RaycastHit2D hit in Physics2D.RaycastAll (Camera.main.ScreenToWorldPoint (screenPoint), Vector2.zero, Mathf.Infinity, ~0))
				if (held == null || hit.collider.transform.position.z < held.transform.position.z)
					held = hit.collider.gameObject;
			if (held != null)
				held.SendMessage ("OnMouseDown");
		}

		public static void Move (Vector3 screenPoint)
		{
			Input.mousePosition = screenPoint;
		}

		/// <summary>
		/// Releases the mouse: OnMouseUp goes to the object that was pressed.
		/// </summary>
		public static void Release ()
		{
			Input.held = false;
			if (held != null)
				held.SendMessage ("OnMouseUp");
			held = null;
		}

		private static bool Runs (MonoBehaviour behaviour)
		{
			return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		private static MonoBehaviour[] Behaviours ()
		{
			List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
			foreach (GameObject go in objects.ToArray ())
				foreach (Component component in go.components)
					if (component is MonoBehaviour)
						behaviours.Add ((MonoBehaviour)component);
			return behaviours.ToArray ();
		}

		internal static void Awake (Component component)
		{
			if (component is MonoBehaviour)
				Call (component, "Awake", null);
		}

		internal static void AwakeAll (GameObject go)
		{
			foreach (Component component in go.components.ToArray ())
				Awake (component);
			foreach (Transform child in go.transform)
				AwakeAll (child.gameObject);
		}

		/// <summary>
		/// Copies an object and its children; each component gets the original's public and
		/// [SerializeField] fields, but no delegates.
		/// </summary>
		internal static GameObject Copy (GameObject original, Transform parent)
		{
			GameObject copy = new GameObject (original.name) { tag = original.tag, layer = original.layer };
			copy.SetActive (original.activeSelf);
			foreach (Component component in original.components) {
				Component target = component.GetType () == typeof(Transform)
					? copy.transform : (Component)Activator.CreateInstance (component.GetType (), true);
				if (target != copy.transform)
					copy.Attach (target);
				if (target is Transform)
					copy.transform.SetParent (parent);
				for (Type type = component.GetType (); type != typeof(Component); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if ((field.IsPublic || field.IsDefined (typeof(SerializeField), false)) && !field.IsInitOnly
						    && !typeof(Delegate).IsAssignableFrom (field.FieldType))
							field.SetValue (target, field.GetValue (component));
			}
			foreach (Transform child in original.transform)
				Copy (child.gameObject, copy.transform);
			return copy;
		}

		/// <summary>
		/// Calls a method by name, with the value if it takes one parameter; returns its result.
		/// </summary>
		internal static object Call (object target, string method, object value)
		{
			for (Type type = target.GetType (); type != null; type = type.BaseType)
				foreach (MethodInfo info in type.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					int count = info.GetParameters ().Length;
					if (info.Name != method || count > 1)
						continue;
					try {
						return info.Invoke (target, count == 0 ? null : new[] { value });
					} catch (TargetInvocationException e) {
						ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
					}
				}
			return null;
		}
	}
}

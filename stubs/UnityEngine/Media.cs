// Stand-in for the Unity engine: camera, sprites, animator and audio. Nothing is rendered, no
// animation plays and no sound is heard: an AudioSource prints its object's name when it plays.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// An orthographic camera over a screen of pixelWidth by pixelHeight.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public int pixelWidth = 1000;
		public int pixelHeight = 1000;

		/// <summary>
		/// The enabled camera of an active object tagged "MainCamera".
		/// </summary>
		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects) {
					Camera camera = go.tag == "MainCamera" && go.activeInHierarchy ? go.GetComponent<Camera> () : null;
					if (camera != null)
						return camera;
				}
				return null;
			}
		}

		public float aspect { get { return (float)pixelWidth / pixelHeight; } }

		public Vector3 ScreenToWorldPoint (Vector3 position)
		{
			Vector3 viewport = ScreenToViewportPoint (position);
			Vector3 center = transform.position;
			return new Vector3 (center.x + (viewport.x - .5f) * 2 * orthographicSize * aspect,
				center.y + (viewport.y - .5f) * 2 * orthographicSize, center.z + position.z);
		}

		public Vector3 ScreenToViewportPoint (Vector3 position)
		{
			return new Vector3 (position.x / pixelWidth, position.y / pixelHeight, position.z);
		}
	}

	public class Sprite : Object
	{
		public Sprite (Rect rect, Vector2 pivot)
		{
			this.rect = rect;
			this.pivot = pivot;
		}

		public Rect rect { get; private set; }

		/// <summary>
		/// The pivot in pixels from the sprite's bottom left corner.
		/// </summary>
		public Vector2 pivot { get; private set; }
	}

	public class SpriteRenderer : Component
	{
		/// <summary>
		/// The sorting layers by id; a new name is added when it is first set.
		/// </summary>
		private static readonly List<string> sortingLayers = new List<string> { "Default" };

		public Sprite sprite;
		public bool enabled = true;
		public int sortingLayerID;
		public int sortingOrder;

		public string sortingLayerName {
			get { return sortingLayers [sortingLayerID]; }
			set {
				if (!sortingLayers.Contains (value))
					sortingLayers.Add (value);
				sortingLayerID = sortingLayers.IndexOf (value);
			}
		}
	}

	public struct AnimatorStateInfo
	{
		private readonly string state;

		internal AnimatorStateInfo (string state)
		{
			this.state = state;
		}

		public bool IsName (string name)
		{
			return state == name;
		}
	}

	/// <summary>
	/// Bool parameters and the current state of each named layer, "Default" at first.
	/// </summary>
	public class Animator : Behaviour
	{
		public string[] layers = { "Base Layer" };
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		private string[] states;

		private string[] States {
			get {
				if (states == null || states.Length != layers.Length)
					states = Array.ConvertAll (layers, layer => "Default");
				return states;
			}
		}

		public bool GetBool (string name)
		{
			bool value;
			return bools.TryGetValue (name, out value) && value;
		}

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public int GetLayerIndex (string layerName)
		{
			return Array.IndexOf (layers, layerName);
		}

		/// <summary>
		/// Without a layer the state goes to the layer named like it, else to layer 0.
		/// </summary>
		public void Play (string stateName, int layer = -1)
		{
			States [layer >= 0 ? layer : Math.Max (0, GetLayerIndex (stateName))] = stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex)
		{
			return new AnimatorStateInfo (States [layerIndex]);
		}
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Seconds.
		/// </summary>
		public float length;
	}

	/// <summary>
	/// Plays until Stop, or until its clip's length has passed when it does not loop.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		private float playedTime;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
			playedTime = 0;
			Console.WriteLine ("play: " + name);
		}

		public void Stop ()
		{
			isPlaying = false;
		}

		internal void Tick (float dt)
		{
			playedTime += dt;
			if (isPlaying && !loop && playedTime >= clip.length)
				isPlaying = false;
		}
	}
}

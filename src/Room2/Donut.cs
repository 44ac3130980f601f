using UnityEngine;
using Zalmera.Controller;
using Zalmera;

namespace Zalmera.Room2
{
	/// <summary>
	/// Behavioural script for donut on wall in ROOM 2.
	/// </summary>
	[RequireComponent (typeof(PickController))]
	public class Donut : MonoBehaviour
	{
		/// <summary>
		/// Bite areas.
		/// </summary>
		public LayerMask layer;

		/// <summary>
		/// All donut's possible frames
		/// </summary>
		public Sprite[] frames;

		/// <summary>
		/// All donut's possible eating sounds.
		/// </summary>
		public string[] eatSounds;

		/// <summary>
		/// Reference of picking controller.
		/// </summary>
		private PickController pickController;

		/// <summary>
		/// Determines whether the donut is near mouth.
		/// </summary>
		private bool nearMouth;

		/// <summary>
		/// Whether donut has been eaten.
		/// </summary>
		private bool isEaten;

		/// <summary>
		/// Destroy timer for when donut eaten.
		/// </summary>
		private float lifetime = 4;

		/// <summary>
		/// Donut's eating sounds.
		/// </summary>
		private AudioController[] sounds = new AudioController[5];

		/// <summary>
		/// Current eating step.
		/// </summary>
		private int counter = 1;

		/// <summary>
		/// Called on first frame.
		/// </summary>
		private void Start ()
		{
			pickController = GetComponent<PickController> ();
			pickController.TriggerMouseDrag += Drag;
			// sounds holds exactly five slots, so eatSounds may list at most five names. Drag uses
			// slot 3 and slots index - 1.
			for (int i = 0; i < eatSounds.Length; i++) {
				sounds [i] = SoundManager.Instance.Init (SoundManager.SoundType.Effect, eatSounds [i], 1f, false);
			}
		}

		/// <summary>
		/// Raises the mouse drag event.
		/// </summary>
		private void Drag ()
		{
			Collider2D[] collider = Physics2D.OverlapCircleAll (transform.position, 1, layer);
			foreach (Collider2D coll in collider) {
				if (coll.CompareTag ("Mouth")) {
					isEaten = true;
					// lifetime counts down from 4 only while the donut is held over a mouth.
					lifetime -= Time.deltaTime;
					if (lifetime <= 0) {
						if (!sounds [3].IsPlaying)
							sounds [3].Play ();
						// Deactivating runs OnDisable, which removes the drag handler.
						gameObject.SetActive (false);
						return;
					}
					// With 5 frames, index = 4 - (int)lifetime, so 3.98 gives 1 and 2.5 gives 2.
					// counter starts at 1, so each frame shows once and in order, with sound index
					// - 1. At 0 or below, sound 3 plays and the donut disappears.
					int index = frames.Length - 1 - (int)lifetime;
					if (index == counter) {
						counter++;
						if (!sounds [index - 1].IsPlaying)
							sounds [index - 1].Play ();
						pickController.spriteRenderer.sprite = frames [index];
					}
					return;
				}
			}
		}

		/// <summary>
		/// Raises the disable event.
		/// </summary>
		private void OnDisable ()
		{
			pickController.TriggerMouseDrag -= Drag;
		}
	}
}

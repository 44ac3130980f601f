using UnityEngine;
using Zalmera.Controller;
using Zalmera;

namespace Zalmera.Room2
{
	/// <summary>
	/// Behavioural script for water cup in ROOM 2.
	/// </summary>
	[RequireComponent (typeof(PickController))]
	public class WaterCup : MonoBehaviour
	{
		/// <summary>
		/// The water machine.
		/// </summary>
		public Transform waterMachine;
		
		/// <summary>
		/// Indicator whether actual cup is clone or not.
		/// </summary>
		internal bool isClone;
		
		/// <summary>
		/// Reference of picking controller.
		/// </summary>
		private PickController pickController;

		/// <summary>
		/// Cups default position.
		/// </summary>
		private Vector3 defaultPosition;

		/// <summary>
		/// Reference of empty cup sprite.
		/// </summary>
		private Sprite emptyCup;

		/// <summary>
		/// The drink sound reference.
		/// </summary>
		private AudioController drinkSound;

		/// <summary>
		/// Called on awake.
		/// </summary>
		private void Awake ()
		{
			// The position is captured before any drag, so copies appear where the original cup
			// started.
			defaultPosition = transform.position;
		}

		/// <summary>
		/// Called on first frame.
		/// </summary>
		private void Start ()
		{
			drinkSound = SoundManager.Instance.Init (SoundManager.SoundType.Effect, "Drinking from Container", 1, false);
			pickController = GetComponent<PickController> ();
			// Whatever sprite the cup has at Start counts as empty.
			emptyCup = pickController.spriteRenderer.sprite;
			pickController.TriggerMouseDown += MouseDown;
			pickController.TriggerActionDrag += TargetActionDrag;
		}

		/// <summary>
		/// Raises the mouse down event.
		/// </summary>
		private void MouseDown ()
		{
			DuplicateCup ();
		}

		/// <summary>
		/// Raises the target action drag event.
		/// </summary>
		/// <param name="obj">Target collider</param>
		private void TargetActionDrag (Collider2D obj)
		{
			if (obj.CompareTag ("Mouth")) {
				// Drinking needs a full cup and a silent drink sound. Repeated calls within the
				// half-second delay can queue several EmptyCup calls, and EmptyCup checks
				// IsPlaying before playing.
				if (!drinkSound.IsPlaying && pickController.spriteRenderer.sprite != emptyCup) {
					Invoke ("EmptyCup", .5f);
				}
			}
		}

		/// <summary>
		/// Removes water from cup.
		/// </summary>
		private void EmptyCup ()
		{
			if (!drinkSound.IsPlaying)
				drinkSound.Play ();
			pickController.spriteRenderer.sprite = emptyCup;
		}

		/// <summary>
		/// Duplicates the cup for later use.
		/// </summary>
		private void DuplicateCup ()
		{
			if (isClone)
				return;
			// isClone is set only after Instantiate, so the copy starts with it false and will
			// itself spawn the next cup when picked.
			var copy = Instantiate (this.gameObject, defaultPosition, Quaternion.identity) as GameObject;
			if (copy) {
				copy.transform.SetParent (waterMachine);
				copy.GetComponent<SpriteRenderer> ().enabled = false;
				// This drops the "(Clone)" suffix Unity adds, so the copy carries the original's
				// name.
				copy.name = this.name;
			}
			isClone = true;
		}

		/// <summary>
		/// Unsubscribe from events.
		/// </summary>
		private void OnDestroy ()
		{
			pickController.TriggerMouseDown -= MouseDown;
			pickController.TriggerActionDrag -= TargetActionDrag;
		}
	}
}

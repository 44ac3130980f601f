using UnityEngine;
using Zalmera;

namespace Zalmera
{
	[RequireComponent (typeof(BoxCollider2D))]
	public class TurnWater : MonoBehaviour
	{
		/// <summary>
		/// Placeholder where cup is placed to fill with water.
		/// </summary>
		public Transform cupPlaceHolder;

		/// <summary>
		/// The water drop.
		/// </summary>
		public GameObject waterDrop;

		/// <summary>
		/// Sprite of a filled cup.
		/// </summary>
		public Sprite fullCup;

		/// <summary>
		/// water sound reference.
		/// </summary>
		private AudioController waterSound;

		/// <summary>
		/// Current water state.
		/// </summary>
		private bool state = true;

		/// <summary>
		/// Called on first frame.
		/// </summary>
		private void Start ()
		{
			if (waterSound == null)
				waterSound = SoundManager.Instance.Init (SoundManager.SoundType.Effect, "Fill Paper Cup from Dispenser", 1, true);
		}

		/// <summary>
		/// Raises the mouse up event.
		/// </summary>
		private void OnMouseUp ()
		{
			// Water runs only when a cup sits under the placeholder.
			if (cupPlaceHolder.childCount < 1)
				return;
			// DropWater runs twice because state flips on each call. The first call shows the drop
			// and starts the sound. The call a second later hides the drop, stops the sound and
			// fills the cups.
			DropWater ();
			Invoke ("DropWater", 1);
		}

		/// <summary>
		/// Changes the water state.
		/// </summary>
		private void DropWater ()
		{
			waterSound.Play ();
			waterDrop.SetActive (state);

			if (!state) {
				waterSound.Stop ();
				foreach (Transform child in cupPlaceHolder)
					child.GetComponent<SpriteRenderer> ().sprite = fullCup;
			}
			state = !state;
		}
	}
}

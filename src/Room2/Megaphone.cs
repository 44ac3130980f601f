using System.Collections.Generic;
using UnityEngine;
using Zalmera.Controller;
using Zalmera;

namespace Zalmera.Room2
{
	/// <summary>
	/// Behavioural script for megaphone in ROOM 2.
	/// </summary>
	[RequireComponent (typeof(PickController))]
	public class Megaphone : MonoBehaviour
	{
		/// <summary>
		/// All possible woman sounds.
		/// </summary>
		public string[] womanSounds;
		/// <summary>
		/// All possible kids/teen sounds.
		/// </summary>
		public string[] kidsSounds;
		/// <summary>
		/// All possible police officer sounds.
		/// </summary>
		public string[] policeSounds;
		/// <summary>
		/// All possible thief sounds.
		/// </summary>
		public string[] thiefSounds;
		/// <summary>
		/// All possible men sounds.
		/// </summary>
		public string[] manSounds;
		/// <summary>
		/// Police woman sounds.
		/// </summary>
		public string[] copWoman;

		/// <summary>
		/// Reference of picking controller.
		/// </summary>
		private PickController pickController;

		/// <summary>
		/// Which mouth has it glued on.
		/// </summary>
		private Collider2D mouthArea;

		/// <summary>
		/// Whether the megaphone is glued on mouth.
		/// </summary>
		private bool inArea;

		/// <summary>
		/// The megaphone sound reference.
		/// </summary>
		private AudioController sound;


        /// <summary>
        /// object  counter
        /// </summary>
        static Dictionary <string, int> objectCounter;
		/// <summary>
		/// Called on first frame.
		/// </summary>
		private void Start ()
		{
			pickController = GetComponent<PickController> ();
			pickController.TriggerMouseDrag += MouseDrag;
			pickController.TriggerActionDrag += OnTargetActionDrag;
		}

		/// <summary>
		/// Raises the mouse drag event.
		/// </summary>
		private void MouseDrag ()
		{
			// Leaving the glued mouth's bounds re-arms the megaphone, so the next mouth contact
			// speaks again.
			if (inArea && mouthArea != null) {
				if (!mouthArea.bounds.Contains (transform.position))
					inArea = false;
			}
		}

		/// <summary>
		/// Raises the target action drag event.
		/// </summary>
		/// <param name="collider">Collider of mouth.</param>
		private void OnTargetActionDrag (Collider2D collider)
		{
			// Only the first mouth contact speaks. Later drag calls are ignored while the
			// megaphone is still in that area.
			if (!collider.CompareTag ("Mouth") || inArea)
				return;
			inArea = true;
			mouthArea = collider;
			PlaySound (collider);
		}

		/// <summary>
		/// Plays the sound over megaphone.
		/// </summary>
		/// <param name="collider">Collider.</param>
		private void PlaySound (Collider2D collider)
		{
			string sfx = "None";
            // The voice is chosen by the name of the mouth's parent, so a mouth must have a
            // parent. An unlisted name keeps "None", which is passed to Init as the clip name.
            // Each array used must be non-empty, since Random.Range(0, 0) returns 0.
            string characterName = collider.transform.parent.name;
			switch (characterName) {
			case "Burglar1":
			case "Burglar2":
				sfx = thiefSounds [Random.Range (0, thiefSounds.Length)];
                    break;
			case "Officer":
			case "Teacher":
			case "Salesman":
			case "Doctor":
                    sfx = manSounds [Random.Range (0, manSounds.Length)];
                break;
			case "Detective":
			case "Cop":
                    sfx = policeSounds [Random.Range (0, policeSounds.Length)];
                break;
			case "Boy":
			case "Girl":
			case "GirlTeen":
			case "BoyTeen":
                    sfx = kidsSounds [Random.Range (0, kidsSounds.Length)];
                    break;
			case "Woman":
                    sfx = womanSounds [Random.Range (0, womanSounds.Length)];
                  
                break;
			case "CopWoman":
                    sfx = copWoman [Random.Range (0, copWoman.Length)];
                    break;
		}

		// A new phrase starts only when none exists or the previous one has finished, so phrases
		// never overlap.
		if (sound == null) {
				sound = SoundManager.Instance.Init (SoundManager.SoundType.Effect, sfx, 1, false);
				sound.Play();
				
		} else if (!sound.IsPlaying) {
				sound = SoundManager.Instance.Init (SoundManager.SoundType.Effect, sfx, 1, false);
				sound.Play();
		}
    }


		/// <summary>
		/// Raises the collision enter2 d event.
		/// </summary>
		/// <param name="coll">Coll.</param>
		private void OnCollisionEnter2D (Collision2D coll)
		{
			// Random.Range(0, 100) gives 0 to 99, so 49 of every 100 collisions play the sound.
			if (Random.Range (0, 100) > 50) 
				SoundManager.Instance.Play (SoundManager.SoundType.Effect, "Megaphone Sound", 1, false, false);
        }

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		private void OnDestroy ()
		{
			pickController.TriggerActionDrag -= OnTargetActionDrag;
		}
	}
}

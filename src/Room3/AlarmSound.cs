using UnityEngine;
using Zalmera.Controller;
using Zalmera;

namespace Zalmera.Room3
{
	/// <summary>
	/// Behavioural script for Alarm (ROOM 3).
	/// </summary>
	[RequireComponent (typeof(AnimController))]
	public class AlarmSound : MonoBehaviour
	{
		/// <summary>
		/// The alarm sound reference.
		/// </summary>
		private static AudioController alarmSound;

		/// <summary>
		/// The alarm animator controller.
		/// </summary>
		private AnimController animController;

		/// <summary>
		/// Called on first frame.
		/// </summary>
		private void Start ()
		{
			// The field is static, so every alarm shares one looping controller, and Init runs
			// only for the first alarm to start.
			if (alarmSound == null)
				alarmSound = SoundManager.Instance.Init (SoundManager.SoundType.Effect, "Jail Cell Alarm", 1, true);
			animController = GetComponent<AnimController> ();
			animController.TriggerMouseUp += OnMouseUp;
		}

		/// <summary>
		/// Raises the mouse up event.
		/// </summary>
		private void OnMouseUp ()
		{
			// The sound follows the animator's toggle flag: true plays the loop and false stops
			// it.
			bool state = animController.animator.GetBool ("toggle");
			if (state)
				alarmSound.Play ();
			else
				alarmSound.Stop ();
		}

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		private void OnDestroy ()
		{
			animController.TriggerMouseUp -= OnMouseUp;
		}
	}
}

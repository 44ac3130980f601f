using UnityEngine;
using Zalmera.Controller;
using Zalmera;

namespace Zalmera.Room2
{
	/// <summary>
	/// Behavioural script for central picture in ROOM 2.
	/// </summary>
	[RequireComponent (typeof(PickController))]
	public class CameraPicture : MonoBehaviour
	{
		/// <summary>
		/// Reference of picking controller.
		/// </summary>
		private PickController pickController;

		/// <summary>
		/// Called on first frame.
		/// </summary>
		private void Start ()
		{
			pickController = GetComponent<PickController> ();
			pickController.TriggerAction += HandleTargetAction;
		}

		/// <summary>
		/// Handles target's collider action.
		/// </summary>
		/// <param name="collider">Collider.</param>
		private void HandleTargetAction (Collider2D collider)
		{
			// Only colliders tagged Pictures count. After a hit, the picked body no longer
			// responds to forces and stays where it landed.
			if (!collider.CompareTag ("Pictures"))
				return;
			pickController.rigidbody2D.isKinematic = true;
		}
	}
}

using UnityEngine;

namespace Zalmera.Controller {
	/// <summary>
	/// A click flips the Animator's "toggle" flag; listeners read the new flag on TriggerMouseUp.
	/// </summary>
	[RequireComponent(typeof(Animator))]
	public class AnimController : MonoBehaviour {
		public event System.Action TriggerMouseUp;

		internal Animator animator;

		void Awake () {
			animator = GetComponent<Animator>();
		}

		void OnMouseUp () {
			animator.SetBool("toggle", !animator.GetBool("toggle"));
			if (TriggerMouseUp != null) TriggerMouseUp();
		}
	}
}

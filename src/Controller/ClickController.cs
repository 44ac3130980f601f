using UnityEngine;

namespace Zalmera.Controller {
	/// <summary>
	/// Hands its object's presses to the IClickable beside it, and initialises it once at start.
	/// </summary>
	public class ClickController : MonoBehaviour {
		private IClickable clickable;

		void Start () {
			clickable = GetComponent<IClickable>();
			clickable.Init();
		}

		void OnMouseDown () {
			clickable.MouseDown();
		}

		void OnMouseUp () {
			clickable.MouseUp();
		}
	}
}

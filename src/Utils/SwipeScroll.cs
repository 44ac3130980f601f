using UnityEngine;

namespace Zalmera.Utils
{
	/// <summary>
	/// A drag that starts on empty space, where no collider is under the mouse, scrolls the camera
	/// through ScreenManager.TryScroll.
	/// </summary>
	[RequireComponent (typeof(ScreenManager))]
	public class SwipeScroll : MonoBehaviour
	{
		private ScreenManager screenManager;
		private bool swiping;
		private Vector3 lastMouse;

		private void Awake ()
		{
			screenManager = GetComponent<ScreenManager> ();
		}

		private void Update ()
		{
			if (Input.GetMouseButtonDown (0))
				swiping = !Utilities.Ray2D (~0);
			else if (swiping && Input.GetMouseButton (0)) {
				// Both points go through the camera as it is now, so its own move does not count.
				Camera cam = Camera.main;
				screenManager.TryScroll (cam.ScreenToWorldPoint (Input.mousePosition) - cam.ScreenToWorldPoint (lastMouse));
			}
			lastMouse = Input.mousePosition;
		}
	}
}

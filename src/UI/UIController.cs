using UnityEngine;

namespace Zalmera
{
	/// <summary>
	/// Holds the overlays that ScreenManager moves on and off the screen.
	/// </summary>
	public class UIController : MonoBehaviour
	{
		public static UIController Instance;

		public GameObject MenuOverlay;
		public GameObject IngameOverlay;
		public GameObject FishtankOverlay;

		private void Awake ()
		{
			Instance = this;
		}
	}
}

using UnityEngine;

namespace Zalmera
{
	/// <summary>
	/// Shows or hides the cross-marketing buttons, as ScreenManager asks for each scene.
	/// </summary>
	public class CrossMarketingController : MonoBehaviour
	{
		private static CrossMarketingController instance;

		public GameObject buttons;

		private void Awake ()
		{
			instance = this;
		}

		public static void ShowCrossMarketingButtons ()
		{
			instance.buttons.SetActive (true);
		}

		public static void HideCrossMarketingButtons ()
		{
			instance.buttons.SetActive (false);
		}
	}
}

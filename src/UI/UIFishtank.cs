using UnityEngine;

namespace Zalmera
{
	/// <summary>
	/// The fish tank screen, the first child of the fish tank overlay.
	/// </summary>
	public class UIFishtank : MonoBehaviour
	{
		public void ShowScreen ()
		{
			gameObject.SetActive (true);
		}
	}
}

/*
 * Toggles a bag open or closed on each click, playing the matching sound and flipping the active
 * state of every child.
 */
using UnityEngine;

namespace Zalmera.Room1{
	public class MoneyBag : MonoBehaviour {
		
		private bool isOpened;
		
		void OnMouseUp(){
			string SoundCue = (isOpened) ? "Money Bag Close" : "Money Bag Open";
			isOpened = !isOpened;
			
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, SoundCue);
			
			//Close/Open child (Drawer)
			foreach (Transform current in transform) {
				current.gameObject.SetActive (!current.gameObject.activeSelf);
			}
		}
	}
}

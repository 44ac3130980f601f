/*
 * Reports a mouse release on this drawer, with its index, through EventManager, so that
 * CabinetController toggles that drawer.
 */
using UnityEngine;

namespace Zalmera.Room1{
	public class CabinetDrawer : MonoBehaviour{
		/// <summary>
		/// used in cabinet controller
		/// </summary>
		[Range(0,3)] public int index;
		public Transform container;
		public SpriteRenderer mask;
		public SpriteRenderer spriteRenderer;
		
		void OnMouseUp(){
			EventManager.Instance.TriggerOpenCabinetDrawer(index);
		}
	}
	
}

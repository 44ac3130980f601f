using UnityEngine;
using Zalmera.Controller;

namespace Zalmera.Room1 {
	public class CabinetController : MonoBehaviour {
		/// <summary>
		/// used by BackFolder Script
		/// </summary>
		
		public GameObject[] drawers;
		public Sprite[] drawerStates;
		internal bool isDrawerOpen;
		private int lastOpenedDrawer;
		/// <summary>
		/// One counter per drawer.
		/// </summary>
		private int[] counters;
		
		void Start() {
			EventManager.Instance.OnOpenCabinetDrawer += HandleCabinetDrawer;
			counters = new int[drawers.Length];
		}
		
		public bool HandlePlaceFolder(){
			// Returns true only when the last opened drawer's counter is above 2.
			if (counters[lastOpenedDrawer] > 2) {
				return true;
			}
			return false;
		}
		
		public void PlaceObject(Transform obj) {
            //drawer parent - set CurrentDraggableFolder as its parent
            CabinetDrawer cabinetDrawer = drawers[lastOpenedDrawer].GetComponent<CabinetDrawer>();

            //hide mask effect in cabinet - apply sorting layer id and orderer to sprite
            int sortingID = cabinetDrawer.mask.sortingLayerID;

            //Setting up parameters - set parent of the folder to CurrentDraggableFolder parent in open container
            // turn on rigidbody isKinematic - otherwise noone object cant go in the closet on top of each others
            obj.GetComponent<Rigidbody2D>().isKinematic = true;
			obj.parent=cabinetDrawer.container.transform;

			//Setting up sorting layer/order
            SpriteRenderer spriteRenderer  = obj.GetComponent<SpriteRenderer>();
            if(spriteRenderer==null) // actually if we have to search childs sprites, we should first check tag to determine findChild doesnt have a bad impact on performance
                spriteRenderer = obj.GetComponent<PickController>().childSprite;

            spriteRenderer.sortingLayerID = sortingID; 
            // One order below the mask, so the mask covers the object and it looks like it is
            // inside the drawer.
            spriteRenderer.sortingOrder = cabinetDrawer.mask.sortingOrder - 1;
                              
            //Collider 
			obj.GetComponent<BoxCollider2D>().size=new Vector2(2,0.8f); // tall object cant go into closet - make it small, then replace it when pulled out

            //Object container position correction
            float cabinetWidth = cabinetDrawer.mask.sprite.rect.width;
			// Overhang in pixels: a 300 px sprite in a 200 px drawer gives 100, scale 1-100/300 =
			// 2/3, so the object fits the drawer's width.
			float objWidth = spriteRenderer.sprite.rect.width  - cabinetWidth;
			if(objWidth>0){
				float scale=1-(objWidth/spriteRenderer.sprite.rect.width);
				obj.localScale =Vector3.one * scale;
			}
			
			// offset and position
			float offset= spriteRenderer.sprite.pivot.y /100;
			// Objects under 1.3 units tall sit at a fixed height of 0.8 with the collider centred
			// on half their height.
			if(spriteRenderer.sprite.rect.height /100 < 1.3f){
				obj.localPosition=new Vector3(0,0.8f,0);
				obj.GetComponent<BoxCollider2D>().offset=new Vector2(0, (spriteRenderer.sprite.rect.height / 100) / 2);
			}else if(obj.name.Contains("Speaker")){
				obj.localPosition=new Vector3 (0.5f,offset,0);
				obj.GetComponent<BoxCollider2D>().offset =new Vector2(-0.5f,1.3f - offset);
			}
			else {
				obj.localPosition = new Vector3(0,offset,0);
                obj.GetComponent<BoxCollider2D>().offset = new Vector2(0, 1.3f - offset);
            }
		}
		
		private void HandleCabinetDrawer(int index) {
			//close last opened drawer
			if (index != lastOpenedDrawer) {
				// Only one drawer is open at a time: a different index closes the last one first.
				drawers [lastOpenedDrawer].GetComponent<Animator> ().SetBool ("toggle", false);
			}
			Animator drawer=drawers [index].GetComponent<Animator> ();
			bool state=drawer.GetBool("toggle");
			drawer.SetBool ("toggle", !state);
			
			//update last drawer
			lastOpenedDrawer = index;
			
			//update last animation state
			isDrawerOpen = !state;
			
			//SFX control
			string SoundCue=(state)? "File Drawer Close" : "File Drawer Open";
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, SoundCue);
		}

        void OnDestroy()
        {
			EventManager.Instance.OnOpenCabinetDrawer -= HandleCabinetDrawer;
		}
	}
}

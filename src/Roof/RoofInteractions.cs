using UnityEngine;
using System.Collections;
using Zalmera.Controller;

namespace Zalmera.Roof
{
    [RequireComponent(typeof(PickController))]
	public class RoofInteractions : MonoBehaviour {
		/// <summary>
		/// this class will take care of interactinos in roof scene
		/// which is object going behind panel when its dropped beside the badnaisha
		/// </summary>
		
		private PickController pickController;
		/// <summary>
		/// Set when the object is dropped on a "BehindPanel" collider and cleared on every new
		/// press.
		/// </summary>
		private bool isBehindPanel = false;
		private Collider2D targetCollider2D;
		
		void Start(){
			pickController=GetComponent<PickController>();
			pickController.TriggerMouseDown+=MouseDown;
			pickController.TriggerAction +=OnTargetAction;
		}
		
		void MouseDown(){
			isBehindPanel=false;
			StopAllCoroutines();
		}
		
		void OnTargetAction(Collider2D  collider){
			//Object is behind the panel
			if(collider.CompareTag("BehindPanel")){
				isBehindPanel=true;
				// The panel of this drop is kept, so the pull-back uses its bounds.
				targetCollider2D=collider;
			}
			
			//for pickup scene
			if(collider.CompareTag("HeliSeat")){
				transform.localScale=Vector3.one;
			}
		}
		
		/// <summary>
		/// if player clicks on behind panel object, then clicks on empty, trigger TriggerAction doesnt get called, thus it will follow the mouse
		/// so we check check collison exit with floor, then keep pulling back this gameobject
		/// </summary>
		/// <param name="coll">Coll.</param>
		void OnCollisionEnter2D(Collision2D coll){
			// Pulls the object out only after a drop behind the panel makes it touch the ground or
			// floor collider, found by name.
			if(targetCollider2D!=null && isBehindPanel){
				if(coll.collider.name=="GroundCollider" || coll.collider.name == "FloorCollider")
					StartCoroutine("MoveFromBehind");
			}
		}

        // objects which are dragged behind the panel (from table to behind the badnasha), pull it back gently
		IEnumerator MoveFromBehind(){
			float t =0;
			float leftX=targetCollider2D.bounds.min.x;
			float rightX=targetCollider2D.bounds.max.x;
			float cacheX=transform.position.x;
			// A sign of 0 or less, meaning the object is left of or level with the panel centre,
			// pulls it to the left edge; otherwise it goes to the right edge.
			float sign = Mathf.Sign(transform.position.x - targetCollider2D.transform.position.x);
			
			while(t<=1){
				// The speed of 2 finishes the slide in about half a second, whatever the frame
				// rate.
				t+= Time.deltaTime*2;
				float newX=Mathf.Lerp(cacheX, sign <=0? leftX : rightX, t);
				transform.position = new Vector3(newX, transform.position.y,transform.position.z);
				yield return null;
			}
		}

        void OnDestroy()
        {
			pickController.TriggerMouseDown -= MouseDown;
			pickController.TriggerAction -= OnTargetAction;
		}
	}
}

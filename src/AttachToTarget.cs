using UnityEngine;
using System.Collections;
using System;
using Zalmera.Controller;

namespace Zalmera {
	[RequireComponent(typeof(PickController ))]
	public class AttachToTarget : MonoBehaviour {
		/// <summary>
		/// three variables are responsible to manipulate This gameobject when attached to an object (ex: hat on hummie)
		/// disableSnap, disableChildCount & ignoreSnap
		/// </summary>
		public bool disableSnap=false; // no need to snap, just put in position (used in intro scene)
		public bool disableChildCount=false; // by default, an object cant have two hats - unless defined here
		public string ignoreSnap;

		//other scripts can listen to snap event
		public System.Action OnSnap;
		
		private PickController pickController;
		
		//bottom offset is to handle hats on Backpack hummie - has anchor point on bottom
		internal Vector3 bottomOffset;
		
		void Start () {
			pickController=GetComponent<PickController>();
			pickController.TriggerAction +=TargetAction;
		}
		
		void TargetAction (Collider2D col) {
			// attachment to the same target 
            // disable child count to allwo trigger againg and attach child to it
			if (col.transform.childCount > 0 && !disableChildCount) return;

			//if the draggable object is human, then we need bottom offset
			//ie: hummie has hat attachment point at bottom - so when a hat is attached to backpack main, handle the bottom offset
			if(pickController.isHuman){
				// Reset before OnUpdateLayers runs, so an offset from an earlier target is never
				// reused.
				bottomOffset=Vector3.zero;
				IUpdateLayer upd = GetComponent<IUpdateLayer>();
				//if this object is 'human', then we need bottom offset, since this hero is backpack, which has hat on its back anchor point
				if(upd!=null)upd.OnUpdateLayers(col);
			}
			
			//ignore snap for certain objects and layers (ex: Noise Voice sensor layer "PersonDrop: Backpack, Bloody, FactoryErin, FactoryMain,FactoryMale,FactoryNinja,FactorySanta" )
			if (!string.IsNullOrEmpty(ignoreSnap))
			foreach (string current in Utilities.SplitStringComma(ignoreSnap))
				if (current == col.tag) return;
			
			//attach hat to target
			pickController.rigidbody2D.isKinematic=true;
			//parent it to desired target
			transform.SetParent(col.transform);

			if(!disableSnap){
                // in Scene 4, need to reset the UpdateChildsLayers offsetvalue , then apply it with collider offsets/size
                UpdateChildsLayers updChilds=col.transform.GetComponentInParent<UpdateChildsLayers>();
                // Resets the target hierarchy's layer offsets before the snap so the new child is
                // placed from fresh values.
                if(updChilds != null)updChilds.MouseDown();

                // Stops any snap still running, so a quick second drop does not leave two
                // coroutines moving the object.
                StopAllCoroutines();
              	StartCoroutine("SnapObject", col);  
            }  
		}

        IEnumerator SnapObject(Collider2D col)
        {
            float t = 0;
            Vector3 defaultPosition = transform.position;
            while (t <= 1)
            {
                // Reaches the target in about a third of a second; OnSnap fires only after the
                // move is finished.
                t += Time.deltaTime * 3;
                // bottomOffset is subtracted for targets whose anchor point is at the bottom.
                transform.position = Vector3.Lerp(defaultPosition, col.transform.position - bottomOffset, t);
                yield return null;
            }

            if (OnSnap != null) OnSnap();
        }

        void OnDestroy()
        {
			pickController.TriggerAction -= TargetAction;
		}
	}
}

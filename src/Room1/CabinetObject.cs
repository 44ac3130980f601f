/*
 * Lets a picked-up object be stored in an open cabinet drawer. PickController's mouse-down,
 * mouse-up and target events drive the steps: holding, releasing, and placing through
 * CabinetController.PlaceObject.
 */
using UnityEngine;
using Zalmera.Controller;

namespace Zalmera.Room1 {
	public class CabinetObject : MonoBehaviour {
		/// <summary>
		/// used for wig case
		/// </summary>
		
		public BoxCollider2D dropArea;
		public CabinetController cabinet;

		private PickController pickController;
		private Vector2 colliderSize;
		private Vector2 colliderOffset;
		private BoxCollider2D coll;
		
		void Start() {
			coll = GetComponent<BoxCollider2D>();
			// The starting collider size and offset are saved so that mouse-down can undo the
			// smaller collider and scale that PlaceObject applies.
			colliderSize = coll.size;
			colliderOffset = coll.offset;
			pickController = GetComponent<PickController> ();
			pickController.TriggerMouseDown += HandleMouseDown;
			pickController.TriggerMouseUp += HandleMouseUp;
			pickController.TriggerAction += HandleTargetAction;
		}

        void OnDestroy()
        {
			pickController.TriggerMouseDown -= HandleMouseDown;
			pickController.TriggerMouseUp -= HandleMouseUp;
			pickController.TriggerAction -= HandleTargetAction;
		}
		
		void HandleMouseDown() {
			//SFX
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Put on Wig");

			// The drop area trigger is enabled only while the object is held.
			dropArea.enabled = true;
			coll.size = colliderSize;
			coll.offset = colliderOffset;
			transform.localScale = Vector3.one;
		}
		
		void HandleMouseUp() {
			dropArea.enabled = false;
		}
		
		void HandleTargetAction(Collider2D  collider) {
			// A drop on the cabinet is ignored unless a drawer is currently open.
			if (collider.tag == "Cabinet" &&cabinet.isDrawerOpen ){
				cabinet.PlaceObject(transform);
			}
		}		
	}
}

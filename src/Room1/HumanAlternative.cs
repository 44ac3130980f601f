using UnityEngine;
using Zalmera.Controller;

namespace Zalmera.Room1 {
    [RequireComponent(typeof(PickController))]
	public class HumanAlternative : MonoBehaviour {

		/// <summary>
		///  Replace target sprite when dragging over an alternative collider2d tag, for example when Human is draggedd over DriverSeat or Desk
		/// </summary>
		
		public Sprite alternativeSprite;
		public string targetTag;
		public Transform hatPlaceHolder; // objects that have to be deactivated while seated
		public Bodypart[] bodyPart;	
		
		private PickController pickController;
		private Collider2D targetCollider;
		private bool isInTheCar;
		
		void Start ()
		{
			pickController=GetComponent<PickController>();
			pickController.TriggerMouseDrag+=MouseDrag;
			pickController.TriggerActionDrag += TargetActionDrag;
			pickController.TriggerMouseUp += HandleMouseUp;
		}

		void OnDestroy(){
			pickController.TriggerMouseDrag -= MouseDrag;
			pickController.TriggerActionDrag-= TargetActionDrag;
			pickController.TriggerMouseUp-= HandleMouseUp;
		}
		
		void TargetActionDrag(Collider2D  col){
			//custom layers
			//if Object is dragging over car seat, then update sprite and prevent update sprite on airplane seat
			if ((col.gameObject.tag == "DriverSeat" || col.gameObject.tag == "HeliSeat") && col.transform.childCount == 0){
				// Free car and helicopter seats also hide the hat holders on release.
				isInTheCar = true;
			}
			
			//defult behaviour
			if (targetTag ==null) return;
			// Occupied targets are skipped, so a second character does not take a seated pose
			// there.
			if (col.transform.childCount > 0) return;
			
			foreach (string current in Utilities.SplitStringComma(targetTag)){
				if(!col.CompareTag(current))continue;
				
				UpdateCharacter(true);
				targetCollider = col;
			}
		}

		void MouseDrag() {
			if (targetCollider !=null) {
				// Leaving the target bounds while dragging puts the default pose back.
				if (!targetCollider.bounds.Contains(transform.position)) {
					UpdateCharacter(false);
				}
			}
		}

		void HandleMouseUp()
		{
			HatsState();
		}
		
		private void UpdateCharacter(bool state) {
			if (state) {
				pickController.spriteRenderer.sprite = alternativeSprite;

				//Apply new position to body part offsets while dragging over Target Collider
				for(int i=0 ; i < bodyPart.Length; i++ ){
					// A zero position means not yet recorded, so a body part whose real default is
					// the origin is recorded again on every entry.
					if(bodyPart[i].defaultPosition ==Vector3.zero)bodyPart[i].defaultPosition=bodyPart[i].part.localPosition;
					bodyPart[i].part.localPosition = new Vector3(bodyPart[i].newPosition.x,bodyPart[i].newPosition.y,bodyPart[i].part.localPosition.z);
				}
				
			}else{
				isInTheCar=false;
				pickController.spriteRenderer.sprite = pickController.defaultSprite;
				HatsState();

				//Revert back body parts to its default position
				for(int i=0 ; i < bodyPart.Length; i++ )
					bodyPart[i].part.localPosition=bodyPart[i].defaultPosition;
				
				targetCollider = null;
			}
		}
		
		void HatsState()
		{
			foreach(Transform hat in hatPlaceHolder){
				hat.gameObject.SetActive(!isInTheCar);
			}
		}

		//SFX control
		void OnCollisionEnter2D(Collision2D coll)
		{
			SoundManager.Instance.Play(SoundManager.SoundType.Effect,"General - 1. Placing Person on Floor");
		}
			
	}
}

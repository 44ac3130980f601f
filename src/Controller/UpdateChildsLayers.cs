using UnityEngine;

namespace Zalmera.Controller {
	/// <summary>
	/// On a character: keeps the sprites attached under it (hats, held objects) just above it, and
	/// puts it onto the layer of the target it is dropped on.
	/// </summary>
	public class UpdateChildsLayers : MonoBehaviour, IUpdateLayer {
		private SpriteRenderer spriteRenderer;
		private PickController pickController;

		void Awake () {
			spriteRenderer = GetComponent<SpriteRenderer>();
		}

		void Start () {
			pickController = GetComponent<PickController>();
			if (pickController != null) pickController.TriggerMouseDown += MouseDown;
		}

		/// <summary>
		/// Puts every sprite under the character on its sorting layer, one order above it.
		/// </summary>
		public void MouseDown () {
			foreach (SpriteRenderer child in Utilities.GetChildsComponents<SpriteRenderer>(transform)) {
				child.sortingLayerID = spriteRenderer.sortingLayerID;
				child.sortingOrder = spriteRenderer.sortingOrder + 1;
			}
		}

		/// <summary>
		/// The dropped character goes onto the target sprite's layer, above it (on a target without a
		/// sprite it keeps its own); the bottom offset makes its middle, not its bottom anchor, land
		/// on the target.
		/// </summary>
		public void OnUpdateLayers (Collider2D col) {
			SpriteRenderer target = col.GetComponentInParent<SpriteRenderer>();
			if (target != null) {
				spriteRenderer.sortingLayerID = target.sortingLayerID;
				spriteRenderer.sortingOrder = target.sortingOrder + 1;
			}
			MouseDown();
			GetComponent<AttachToTarget>().bottomOffset = GetComponent<BoxCollider2D>().offset;
		}

		void OnDestroy () {
			if (pickController != null) pickController.TriggerMouseDown -= MouseDown;
		}
	}
}

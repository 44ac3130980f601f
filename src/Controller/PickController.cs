using System.Collections.Generic;
using UnityEngine;

namespace Zalmera.Controller {
	/// <summary>
	/// Lets the player pick an object up, drag it and drop it; the object's other scripts listen to
	/// its events.
	/// </summary>
	[RequireComponent(typeof(Rigidbody2D))]
	public class PickController : MonoBehaviour {
		public event System.Action TriggerMouseDown;
		public event System.Action TriggerMouseDrag;
		public event System.Action TriggerMouseUp;
		// raised for each target collider under the object, while it is dragged and when it is dropped
		public event System.Action<Collider2D> TriggerActionDrag;
		public event System.Action<Collider2D> TriggerAction;

		public bool isHuman = false;
		// the layers whose colliders count as targets
		public LayerMask targetLayers = ~0;

		internal Rigidbody2D rigidbody2D;
		internal SpriteRenderer spriteRenderer;
		internal SpriteRenderer childSprite;
		internal Sprite defaultSprite;

		private Vector3 grabOffset;

		void Awake () {
			rigidbody2D = GetComponent<Rigidbody2D>();
			spriteRenderer = GetComponent<SpriteRenderer>();
			// an object without a sprite renderer of its own shows the first one among its children
			childSprite = GetComponentInChildren<SpriteRenderer>();
			if (childSprite != null) defaultSprite = childSprite.sprite;
		}

		void OnMouseDown () {
			rigidbody2D.isKinematic = true;
			// leaving the parent frees the target it sat on
			transform.SetParent(null);
			// hidden copies left behind (folders, cups) appear when they are picked
			if (childSprite != null) childSprite.enabled = true;
			grabOffset = transform.position - (Vector3)Utilities.MousePosition;
			if (TriggerMouseDown != null) TriggerMouseDown();
		}

		void OnMouseDrag () {
			Vector3 position = (Vector3)Utilities.MousePosition + grabOffset;
			transform.position = new Vector3(position.x, position.y, transform.position.z);
			if (TriggerActionDrag != null)
				foreach (Collider2D target in Targets()) TriggerActionDrag(target);
			if (TriggerMouseDrag != null) TriggerMouseDrag();
		}

		void OnMouseUp () {
			rigidbody2D.isKinematic = false;
			// the targets are taken at the drop, before TriggerMouseUp listeners turn drop areas off
			List<Collider2D> targets = Targets();
			if (TriggerMouseUp != null) TriggerMouseUp();
			if (TriggerAction != null)
				foreach (Collider2D target in targets) TriggerAction(target);
		}

		// the target colliders under the object, other than its own
		List<Collider2D> Targets () {
			List<Collider2D> targets = new List<Collider2D>();
			foreach (RaycastHit2D hit in Utilities.Ray2DAllCustom(targetLayers, transform.position))
				if (hit.collider.gameObject != gameObject) targets.Add(hit.collider);
			return targets;
		}
	}
}

using UnityEngine;

namespace Zalmera.Controller {
	/// <summary>
	/// Called by AttachToTarget when a character is dropped on a target.
	/// </summary>
	public interface IUpdateLayer {
		void OnUpdateLayers(Collider2D col);
	}
}

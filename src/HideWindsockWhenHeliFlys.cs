using UnityEngine;

/// <summary>
/// windsock in roof scene should be behind the helicopter for some reason, but has to be in front of it on intro scene
/// hence this dirty little script which modifies its sorting layer
/// </summary>

public class HideWindsockWhenHeliFlys : MonoBehaviour {

	/// <summary>
	/// Meant to be called from animation events at the start and end of the flight; both layer
	/// names must exist in the project's sorting layers.
	/// </summary>
	public SpriteRenderer windsock;
	public string WindsockTargetLayer = "S_DRAG";
	public string WindsockDefaultLayer = "S_ACTIVE";
	
	public void StartFlying () {
		windsock.sortingLayerName = WindsockTargetLayer;
	}
	
	public void StopFlying () {
		windsock.sortingLayerName = WindsockDefaultLayer;
	}
}

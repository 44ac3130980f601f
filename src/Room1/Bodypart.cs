using UnityEngine;

namespace Zalmera.Room1 {
	/// <summary>
	/// A body part that HumanAlternative moves to a new local position in the seated pose.
	/// </summary>
	[System.Serializable]
	public class Bodypart {
		public Transform part;
		public Vector3 newPosition;
		public Vector3 defaultPosition;
	}
}

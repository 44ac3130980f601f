// Stand-in for the Unity engine: the transform hierarchy. A child's world position is its parent's
// position plus its local position; scale and rotation do not carry over to children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform> ();

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// Setting the parent keeps the world position.
		/// </summary>
		public Transform parent { get { return parentTransform; } set { SetParent (value); } }

		public int childCount { get { return children.Count; } }

		public void SetParent (Transform newParent)
		{
			Vector3 world = position;
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add (this);
			position = world;
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		/// <summary>
		/// Enumerates a copy of the children, so a loop may reparent them.
		/// </summary>
		public IEnumerator GetEnumerator ()
		{
			return children.ToArray ().GetEnumerator ();
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 offsetMin;
		public Vector2 offsetMax;
	}
}

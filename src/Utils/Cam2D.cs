using UnityEngine;

namespace Zalmera.Utils
{
	/// <summary>
	/// The main camera's view in world units.
	/// </summary>
	[RequireComponent (typeof(Camera))]
	public class Cam2D : MonoBehaviour
	{
		public static Cam2D Instance;

		private Camera cam;

		private void Awake ()
		{
			Instance = this;
			cam = GetComponent<Camera> ();
		}

		/// <summary>
		/// The width of the view.
		/// </summary>
		public float Width {
			get { return cam.orthographicSize * 2 * cam.aspect; }
		}

		/// <summary>
		/// The middle of the view's left edge.
		/// </summary>
		public Vector3 MiddleLeft {
			get { return transform.position - new Vector3 (Width / 2, 0, 0); }
		}

		/// <summary>
		/// The middle of the view's right edge.
		/// </summary>
		public Vector3 MiddleRight {
			get { return transform.position + new Vector3 (Width / 2, 0, 0); }
		}
	}
}

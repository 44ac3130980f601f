// Stand-in for the Unity engine: 2D colliders and queries answered from their bounds. No bodies
// move and no gravity is simulated; collision messages are sent by the host with SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public Vector2 offset;

		/// <summary>
		/// A unit square around the offset, for shapes the stand-in does not measure.
		/// </summary>
		public virtual Bounds bounds { get { return Box (new Vector2 (1, 1)); } }

		internal Bounds Box (Vector2 size)
		{
			Vector3 position = transform.position;
			return new Bounds (new Vector3 (position.x + offset.x, position.y + offset.y, position.z), size);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);

		public override Bounds bounds { get { return Box (size); } }
	}

	public class PolygonCollider2D : Collider2D
	{
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
	}

	public class Collision2D
	{
		public Collision2D (Collider2D collider)
		{
			this.collider = collider;
		}

		public Collider2D collider { get; private set; }

		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;

		public static implicit operator bool (RaycastHit2D hit)
		{
			return hit.collider != null;
		}
	}

	public static class Physics2D
	{
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D[] hits = RaycastAll (origin, direction, distance, layerMask);
			return hits.Length > 0 ? hits [0] : new RaycastHit2D ();
		}

		/// <summary>
		/// A zero direction tests the point; otherwise hits are sorted by distance along the ray.
		/// </summary>
		public static RaycastHit2D[] RaycastAll (Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			List<KeyValuePair<float, Collider2D>> hits = new List<KeyValuePair<float, Collider2D>> ();
			foreach (Collider2D collider in Colliders (layerMask)) {
				float along = Along (collider.bounds, origin, direction);
				if (along >= 0 && along <= distance)
					hits.Add (new KeyValuePair<float, Collider2D> (along, collider));
			}
			return hits.OrderBy (hit => hit.Key).Select (hit => new RaycastHit2D { collider = hit.Value }).ToArray ();
		}

		public static Collider2D[] OverlapCircleAll (Vector2 point, float radius, int layerMask)
		{
			List<Collider2D> found = new List<Collider2D> ();
			foreach (Collider2D collider in Colliders (layerMask)) {
				Bounds b = collider.bounds;
				float dx = point.x - Mathf.Clamp (point.x, b.min.x, b.max.x);
				float dy = point.y - Mathf.Clamp (point.y, b.min.y, b.max.y);
				if (dx * dx + dy * dy <= radius * radius)
					found.Add (collider);
			}
			return found.ToArray ();
		}

		/// <summary>
		/// Enabled colliders of active objects whose layer is in the mask.
		/// </summary>
		internal static IEnumerable<Collider2D> Colliders (int layerMask)
		{
			foreach (GameObject go in Engine.objects.ToArray ())
				if (go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
					foreach (Component component in go.components)
						if (component is Collider2D && ((Collider2D)component).enabled)
							yield return (Collider2D)component;
		}

		/// <summary>
		/// How far along the ray the box is entered: 0 when the origin is inside, -1 when it is missed.
		/// </summary>
		private static float Along (Bounds b, Vector2 origin, Vector2 direction)
		{
			float[] o = { origin.x, origin.y }, d = { direction.x, direction.y };
			float[] min = { b.min.x, b.min.y }, max = { b.max.x, b.max.y };
			float length = (float)Math.Sqrt (d [0] * d [0] + d [1] * d [1]);
			float enter = 0, exit = float.PositiveInfinity;
			for (int axis = 0; axis < 2; axis++) {
				float step = length > 0 ? d [axis] / length : 0;
				if (Math.Abs (step) < 1e-6f) {
					if (o [axis] < min [axis] || o [axis] > max [axis])
						return -1;
					continue;
				}
				float t1 = (min [axis] - o [axis]) / step, t2 = (max [axis] - o [axis]) / step;
				enter = Math.Max (enter, Math.Min (t1, t2));
				exit = Math.Min (exit, Math.Max (t1, t2));
			}
			return enter <= exit ? enter : -1;
		}
	}
}

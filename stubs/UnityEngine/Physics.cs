// Stand-in for the Unity engine: an orthographic camera on a 540 x 960 screen, and box colliders tested as rectangles.
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		public const float screenWidth = 540, screenHeight = 960;
		public float orthographicSize = 5;

		public float aspect {
			// A fixed 540 × 960 screen, while Unity's aspect follows the real view.
			get { return screenWidth / screenHeight; }
		}

		public static Camera main {
			get {
				GameObject o = GameObject.FindGameObjectWithTag("MainCamera");
				return o ? o.GetComponent<Camera>() : null;
			}
		}

		public Ray ScreenPointToRay(Vector3 pixel) {
			Vector3 p = transform.position;
			float x = p.x + (pixel.x / screenWidth - 0.5f) * 2 * orthographicSize * aspect;
			float y = p.y + (pixel.y / screenHeight - 0.5f) * 2 * orthographicSize;
			return new Ray { origin = new Vector3(x, y, p.z), direction = new Vector3(0, 0, 1) };
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public class Collider : Component {
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Collider2D : Component {
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);

		internal bool holds(Vector2 point) {
			return Physics.holds(transform.position, size.x, size.y, point);
		}

		internal bool overlaps(BoxCollider2D other) {
			Vector3 d = transform.position - other.transform.position;
			return Math.Abs(d.x) < (size.x + other.size.x) / 2 && Math.Abs(d.y) < (size.y + other.size.y) / 2;
		}
	}

	public class Collision2D {
		public Collider2D collider;
	}

	public static class Physics {
		/// <summary>
		/// Hits the nearest box whose rectangle holds the ray's x and y.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			foreach (BoxCollider box in Engine.All<BoxCollider>()) {
				Vector3 p = box.transform.position;
				// Only the origin's x and y are tested, whatever the direction, and the lowest z
				// wins, unlike Unity, which follows the ray along its direction.
				if (holds(p, box.size.x, box.size.y, new Vector2(ray.origin.x, ray.origin.y)) && (hit.collider == null || p.z < hit.collider.transform.position.z)) {
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}

		/// <summary>
		/// Whether the rectangle of that size around center holds the point.
		/// </summary>
		internal static bool holds(Vector3 center, float width, float height, Vector2 point) {
			return Math.Abs(point.x - center.x) <= width / 2 && Math.Abs(point.y - center.y) <= height / 2;
		}
	}

	public static class Physics2D {
		public static Collider2D OverlapPoint(Vector2 point) {
			return Engine.All<BoxCollider2D>().Find(box => box.holds(point));
		}
	}
}

// Stand-in for the Unity engine: time and input, which the host sets for the next frame.
namespace UnityEngine {
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// Mouse button 0 and the touches stay as the host last set them; button 1 is never held.
	/// </summary>
	public static class Input {
		private static bool held, wasHeld, nextHeld;
		private static Vector3 nextPosition;
		private static Touch[] touches = new Touch[0], nextTouches = new Touch[0];

		public static Vector3 mousePosition { get; private set; }

		public static int touchCount {
			get { return touches.Length; }
		}

		public static void SetMouse(Vector3 position, bool button0) {
			nextPosition = position;
			nextHeld = button0;
		}

		public static void SetTouches(params Touch[] next) {
			nextTouches = next;
		}

		internal static void NextFrame() {
			wasHeld = held;
			held = nextHeld;
			mousePosition = nextPosition;
			touches = nextTouches;
		}

		public static bool GetMouseButton(int button) {
			return button == 0 && held;
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && held && !wasHeld;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && !held && wasHeld;
		}

		public static Touch GetTouch(int index) {
			return touches[index];
		}
	}
}

// Stand-in for the Unity engine: the frame loop and scene loading, which the host (the example or a test) drives.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		internal static int levelToLoad = -1;
		private static HashSet<(BoxCollider2D, BoxCollider2D)> overlapping = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		/// <summary>
		/// Builds level N in place of the scene files that the engine would load.
		/// </summary>
		public static Action<int> levelBuilder;

		/// <summary>
		/// Runs one frame of the given length: Start, Update, collisions, then the destroys and the load asked for.
		/// </summary>
		public static void Frame(float step) {
			Time.deltaTime = step;
			Time.time += step;
			Input.NextFrame();
			foreach (Behaviour behaviour in All<Behaviour>()) {
				if (behaviour.enabled && !behaviour.started) {
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach (Behaviour behaviour in All<Behaviour>()) {
				if (behaviour.enabled) {
					behaviour.Call("Update");
				}
			}
			collide();
			foreach (GameObject o in destroyQueue.ToArray()) {
				destroy(o);
			}
			destroyQueue.Clear();
			if (levelToLoad >= 0) {
				int level = levelToLoad;
				levelToLoad = -1;
				Load(level);
			}
		}

		/// <summary>
		/// Destroys every object that DontDestroyOnLoad does not keep, then builds the level.
		/// </summary>
		public static void Load(int level) {
			foreach (GameObject o in objects.ToArray()) {
				if (!o.kept) {
					destroy(o);
				}
			}
			overlapping.Clear();
			levelBuilder(level);
		}

		internal static List<T> All<T>() {
			List<T> found = new List<T>();
			foreach (GameObject o in objects.ToArray()) {
				found.AddRange(o.GetComponents<T>());
			}
			return found;
		}

		private static void destroy(GameObject o) {
			if (o.destroyed) {
				return;
			}
			foreach (Transform child in o.transform.children.ToArray()) {
				destroy(child.gameObject);
			}
			foreach (Behaviour behaviour in o.GetComponents<Behaviour>()) {
				if (behaviour.enabled) {
					behaviour.Call("OnDisable");
				}
			}
			foreach (Component component in o.components) {
				component.destroyed = true;
			}
			if (o.transform.parent) {
				o.transform.parent.children.Remove(o.transform);
			}
			o.destroyed = o.transform.destroyed = true;
			objects.Remove(o);
		}

		/// <summary>
		/// Sends the enter messages for each pair of 2D boxes that began to overlap in this frame.
		/// </summary>
		private static void collide() {
			List<BoxCollider2D> boxes = All<BoxCollider2D>();
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Count; i++) {
				for (int j = i + 1; j < boxes.Count; j++) {
					BoxCollider2D a = boxes[i], b = boxes[j];
					if (!a.overlaps(b)) {
						continue;
					}
					now.Add((a, b));
					if (overlapping.Contains((a, b))) {
						continue;
					}
					if (a.isTrigger || b.isTrigger) {
						a.gameObject.SendMessage("OnTriggerEnter2D", b);
						b.gameObject.SendMessage("OnTriggerEnter2D", a);
					}
					else {
						a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b });
						b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a });
					}
				}
			}
			overlapping = now;
		}
	}
}

// Stand-in for the Unity engine: objects, components and transforms, kept in memory. Nothing is drawn.
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) {
			return (object)o != null && !o.destroyed;
		}

		// As in the engine, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) {
			if (!a || !b) {
				return !a && !b;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static void Destroy(Object obj) {
			// Only a GameObject is queued; a component passed here stays, unlike Unity, which
			// destroys components too.
			if (obj is GameObject o) {
				Engine.destroyQueue.Add(o);
			}
		}

		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform = new Transform();
		internal bool kept;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Awake, then OnEnable, run at once, as the engine runs them.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Behaviour behaviour = component as Behaviour;
			if (behaviour) {
				behaviour.Call("Awake");
				behaviour.Call("OnEnable");
			}
			return component;
		}

		public T GetComponent<T>() {
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>() {
			List<T> found = new List<T>();
			foreach (Component component in components) {
				if (component is T one) {
					found.Add(one);
				}
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() {
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.children.Count; i++) {
				found = transform.children[i].gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		/// <summary>
		/// A behaviour without the method is skipped silently; Unity's SendMessage logs an error
		/// when no component receives the message.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (Behaviour behaviour in GetComponents<Behaviour>()) {
				behaviour.Call(methodName, value);
			}
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(o => o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.Find(o => o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() {
			return gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool started;

		/// <summary>
		/// Runs the message of that name when this behaviour has it, private or public.
		/// </summary>
		internal void Call(string method, params object[] args) {
			MethodInfo found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (found != null && found.GetParameters().Length == args.Length) {
				found.Invoke(this, args);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 position {
			// The parent's position is only added, with no rotation or scale, unlike Unity, which
			// applies the parent's full transform.
			get { return parentTransform ? parentTransform.position + localPosition : localPosition; }
			set { localPosition = parentTransform ? value - parentTransform.position : value; }
		}

		/// <summary>
		/// A new parent keeps the world position.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value) {
					value.children.Add(this);
				}
				position = world;
			}
		}
	}
}

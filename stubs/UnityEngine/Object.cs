// Stand-in for Unity's engine: objects, components and the scene graph of the current level.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		readonly int id = ++lastId;
		public string name;

		public int GetInstanceID() { return id; }

		// A copy of the GameObject and its components, active, in the current level.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Unity clones any Object with its whole hierarchy and the original's active state;
			// this stub takes only a GameObject, copies no children, shallow-copies its components
			// and leaves the copy active.
			GameObject from = (GameObject)original;
			GameObject copy = new GameObject(from.name);
			copy.tag = from.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in from.components)
			{
				if (c is Transform) continue;
				Component clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy;
		}

		// The object and its children get no more messages and leave at the end of the frame.
		public static void DestroyObject(Object obj) { ((GameObject)obj).destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject kept = target as GameObject ?? ((Component)target).gameObject;
			kept.kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed, kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		internal bool alive => !destroyed && (transform.parent == null || transform.parent.gameObject.alive);
		internal bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T found) return found;
			return null;
		}

		// Calls the method, private or public, on each MonoBehaviour that has it.
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (alive && c is MonoBehaviour) Engine.Call(c, methodName, value);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		// This object first, then the children depth first.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			// Unity's GetComponentsInChildren() skips inactive objects by default, but this stub
			// includes them.
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform from, List<T> found) where T : Component
		{
			foreach (Component c in from.gameObject.components)
				if (c is T t) found.Add(t);
			foreach (Transform child in from.children) Collect(child, found);
		}
	}

	public class MonoBehaviour : Component { }

	// Plain world values: no parent math.
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			// Unity accepts null to detach a child and removes it from its old parent; here null
			// throws and the old parent keeps the child.
			set { parentTransform = value; value.children.Add(this); }
		}

		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Transform FindChild(string name) { return children.Find(c => c.gameObject.name == name); }

		public void Translate(Vector3 translation) { position = position + rotation * translation; }
	}
}

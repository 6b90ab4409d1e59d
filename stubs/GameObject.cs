// Stand-in for the Unity engine (not the real UnityEngine), written for this project:
// a named, tagged object in the scene that holds a Transform and other components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform ownTransform;
		bool selfActive = true;
		string ownTag = "Untagged";

		// inScene: a live scene object (not a prefab, not destroyed); keepOnLoad: DontDestroyOnLoad.
		internal bool inScene;
		internal bool keepOnLoad;

		public GameObject()
			: this("New Game Object")
		{
		}

		public GameObject(string name)
			: this(name, true)
		{
		}

		internal GameObject(string name, bool register)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.go = this;
			components.Add(ownTransform);
			if (register)
			{
				Host.Register(this);
			}
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public string tag
		{
			get { return ownTag; }
			set { ownTag = value ?? "Untagged"; }
		}

		public bool activeSelf
		{
			get { return selfActive; }
		}

		// Active itself and every parent up the chain active; never for prefabs.
		public bool activeInHierarchy
		{
			get
			{
				if (!inScene || !selfActive)
				{
					return false;
				}
				Transform p = ownTransform.ParentTransform;
				return ReferenceEquals(p, null) || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (selfActive == value)
			{
				return;
			}
			selfActive = value;
			RefreshTree();
		}

		// Brings every behaviour of this object and its children in line with its active state:
		// Awake on first activation, then OnEnable or OnDisable as needed.
		internal void RefreshTree()
		{
			int count = components.Count;
			for (int i = 0; i < count && i < components.Count; i++)
			{
				if (components[i] is Behaviour b)
				{
					b.Refresh();
				}
			}
			List<Transform> children = ownTransform.children;
			for (int i = 0; i < children.Count; i++)
			{
				children[i].gameObject.RefreshTree();
			}
		}

		internal void SetActiveSilently(bool value)
		{
			selfActive = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// On an active object the new behaviour gets Awake and OnEnable at once.
		internal Component AddComponent(Type componentType)
		{
			if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract || componentType == typeof(Transform))
			{
				throw new ArgumentException("Cannot add a component of type " + componentType);
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			if (c is Behaviour b)
			{
				b.Refresh();
			}
			return c;
		}

		public T GetComponent<T>()
		{
			for (int i = 0; i < components.Count; i++)
			{
				if (components[i] is T found && !components[i].destroyed)
				{
					return found;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			for (int i = 0; i < components.Count; i++)
			{
				if (components[i] is T c && !components[i].destroyed)
				{
					found.Add(c);
				}
			}
			return found.ToArray();
		}

		// The first active scene object with that name, in creation order.
		public static GameObject Find(string name)
		{
			return Host.FindActive(name);
		}

		internal override Object CloneObject()
		{
			return Cloner.Clone(this);
		}
	}
}

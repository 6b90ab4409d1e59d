// Stand-in for the Unity engine (not the real UnityEngine), written for this project:
// components, behaviours that can be enabled, and MonoBehaviour, the base of the game's scripts.
// Engine messages (Awake, Start, Update, OnTriggerEnter2D...) reach a script's methods by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject
		{
			get { return go; }
		}

		public Transform transform
		{
			get { return go.transform; }
		}

		public override string name
		{
			get { return go.name; }
			set { go.name = value; }
		}

		public string tag
		{
			get { return go.tag; }
		}

		internal override bool IsGone
		{
			get { return destroyed || ReferenceEquals(go, null) || go.destroyed; }
		}

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}

		// Copies this kind of component's own settings from source, when the object is cloned.
		internal virtual void CopyFrom(Component source)
		{
		}

		internal override Object CloneObject()
		{
			GameObject copy = Cloner.Clone(go);
			return copy.components[go.components.IndexOf(this)];
		}
	}

	public class Behaviour : Component
	{
		bool enabledSelf = true;

		// live: enabled on an active scene object, with OnEnable sent (and OnDisable not yet).
		internal bool live;
		internal bool awoken;

		public bool enabled
		{
			get { return enabledSelf; }
			set
			{
				if (enabledSelf == value)
				{
					return;
				}
				enabledSelf = value;
				Refresh();
			}
		}

		internal void Refresh()
		{
			if (IsGone || !go.inScene)
			{
				return;
			}
			bool active = go.activeInHierarchy;
			if (active && !awoken)
			{
				awoken = true;
				OnAwake();
				active = !IsGone && go.activeInHierarchy;
			}
			bool wanted = active && enabledSelf;
			if (wanted != live)
			{
				live = wanted;
				OnLiveChanged(wanted);
			}
		}

		internal virtual void OnAwake()
		{
		}

		internal virtual void OnLiveChanged(bool nowLive)
		{
		}

		internal override void CopyFrom(Component source)
		{
			enabledSelf = ((Behaviour)source).enabledSelf;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override void OnAwake()
		{
			Messages.Send(this, "Awake");
		}

		internal override void OnLiveChanged(bool nowLive)
		{
			Messages.Send(this, nowLive ? "OnEnable" : "OnDisable");
		}
	}

	// Finds a script's message methods by name, public or private, in its class or a base class
	// below MonoBehaviour, and remembers them per class.
	internal static class Messages
	{
		sealed class Handler
		{
			public MethodInfo method;
			public bool takesArgument;
		}

		static readonly Dictionary<Type, Dictionary<string, Handler>> cache = new Dictionary<Type, Dictionary<string, Handler>>();

		static Handler Lookup(Type type, string message)
		{
			if (!cache.TryGetValue(type, out Dictionary<string, Handler> table))
			{
				table = new Dictionary<string, Handler>();
				cache[type] = table;
			}
			if (table.TryGetValue(message, out Handler handler))
			{
				return handler;
			}
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(flags))
				{
					if (m.Name == message && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
					{
						handler = new Handler { method = m, takesArgument = m.GetParameters().Length == 1 };
						break;
					}
				}
				if (handler != null)
				{
					break;
				}
			}
			table[message] = handler;
			return handler;
		}

		// Exceptions thrown by the script come out unwrapped.
		internal static void Send(MonoBehaviour target, string message, object argument = null)
		{
			Handler h = Lookup(target.GetType(), message);
			if (h == null)
			{
				return;
			}
			object[] args = h.takesArgument ? new object[] { argument } : null;
			h.method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		// Sends to every script on the object; liveOnly keeps to enabled ones on active objects.
		internal static void SendToObject(GameObject go, string message, object argument, bool liveOnly)
		{
			List<Component> list = go.components;
			int count = list.Count;
			for (int i = 0; i < count && i < list.Count; i++)
			{
				if (list[i] is MonoBehaviour m && !m.IsGone && (m.live || !liveOnly))
				{
					Send(m, message, argument);
				}
			}
		}
	}
}

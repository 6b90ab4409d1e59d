// Stand-in for the Unity engine (not the real UnityEngine), written for this project:
// the deep copy behind Object.Instantiate for GameObjects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> scriptFields = new Dictionary<Type, FieldInfo[]>();

		// Copies the object and its children with their components. Scripts are fresh instances
		// with the original's public fields and enabled state; references to the original object,
		// its children or their components are pointed at the copies. The copy is a root object at
		// the original's world position, named "NAME(Clone)", and then wakes up like a new object.
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> sources = new List<GameObject>();
			List<GameObject> copies = new List<GameObject>();
			GameObject root = CopyTree(original, null, map, sources, copies);
			root.name = original.name + "(Clone)";
			root.transform.position = original.transform.position;
			root.transform.rotation = original.transform.rotation;
			root.transform.localScale = original.transform.LossyScale;

			List<Component> from = new List<Component>();
			List<Component> to = new List<Component>();
			for (int i = 0; i < sources.Count; i++)
			{
				foreach (Component c in sources[i].components)
				{
					if (c is Transform || c.destroyed)
					{
						continue;
					}
					Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.go = copies[i];
					copies[i].components.Add(copy);
					map[c] = copy;
					from.Add(c);
					to.Add(copy);
				}
			}
			for (int i = 0; i < from.Count; i++)
			{
				to[i].CopyFrom(from[i]);
				foreach (FieldInfo f in ScriptFields(from[i].GetType()))
				{
					f.SetValue(to[i], Remap(f.GetValue(from[i]), map));
				}
			}
			foreach (GameObject copy in copies)
			{
				Host.Register(copy);
			}
			root.RefreshTree();
			return root;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<GameObject> sources, List<GameObject> copies)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.SetActiveSilently(source.activeSelf);
			copy.transform.CopyLocal(source.transform);
			copy.transform.Attach(parent);
			map[source] = copy;
			map[source.transform] = copy.transform;
			sources.Add(source);
			copies.Add(copy);
			foreach (Transform child in source.transform.children)
			{
				if (!child.IsGone)
				{
					CopyTree(child.gameObject, copy.transform, map, sources, copies);
				}
			}
			return copy;
		}

		// The public, writable, non-delegate instance fields that the game's own classes declare.
		static FieldInfo[] ScriptFields(Type type)
		{
			if (scriptFields.TryGetValue(type, out FieldInfo[] fields))
			{
				return fields;
			}
			List<FieldInfo> list = new List<FieldInfo>();
			Assembly engine = typeof(Cloner).Assembly;
			for (Type t = type; t != null && t.Assembly != engine; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						list.Add(f);
					}
				}
			}
			fields = list.ToArray();
			scriptFields[type] = fields;
			return fields;
		}

		// Engine objects inside the copied tree become their copies; arrays and lists are copied.
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
			{
				return map.TryGetValue(o, out Object copy) ? copy : o;
			}
			if (value is Array array && array.Rank == 1)
			{
				Type element = array.GetType().GetElementType();
				if (element.IsValueType || element == typeof(string))
				{
					return array.Clone();
				}
				Array result = Array.CreateInstance(element, array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					result.SetValue(Remap(array.GetValue(i), map), i);
				}
				return result;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList result = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					result.Add(Remap(item, map));
				}
				return result;
			}
			return value;
		}
	}
}

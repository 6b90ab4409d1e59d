// Stand-in for the Unity engine (not the real UnityEngine), written for this project:
// the base of every engine object. A destroyed object compares equal to null, as in Unity.
using System;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;

		internal int id = ++lastId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		internal virtual bool IsGone
		{
			get { return destroyed; }
		}

		// A deep copy: a GameObject comes with its children and components, a component brings its
		// whole GameObject and the copy of that component is returned.
		public static T Instantiate<T>(T original) where T : Object
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			return (T)original.CloneObject();
		}

		internal virtual Object CloneObject()
		{
			Object copy = (Object)MemberwiseClone();
			copy.id = ++lastId;
			copy.destroyed = false;
			copy.objectName = objectName + "(Clone)";
			return copy;
		}

		// The object goes at the end of the current frame (or of the next one, when called between
		// frames).
		public static void Destroy(Object obj)
		{
			Host.QueueDestroy(obj);
		}

		// Keeps the object's whole hierarchy (from its root) through level loads.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (target is Component c)
			{
				go = c.gameObject;
			}
			if (go != null)
			{
				go.transform.Root.gameObject.keepOnLoad = true;
			}
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.IsGone;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			if (other == null)
			{
				return IsGone;
			}
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return id;
		}
	}
}

// Stand-in for the Unity engine (not the real UnityEngine), written for this project:
// an object's place in the hierarchy. A world position is the parent's world position plus the
// local position; rotations compose through the parents and scales multiply.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Vector3 localPos;
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform()
		{
		}

		internal Transform ParentTransform
		{
			get { return parentTransform; }
		}

		internal Transform Root
		{
			get
			{
				Transform t = this;
				while (!ReferenceEquals(t.parentTransform, null))
				{
					t = t.parentTransform;
				}
				return t;
			}
		}

		public Vector3 localPosition
		{
			get { return localPos; }
			set { localPos = value; }
		}

		public Vector3 position
		{
			get { return ReferenceEquals(parentTransform, null) ? localPos : parentTransform.position + localPos; }
			set { localPos = ReferenceEquals(parentTransform, null) ? value : value - parentTransform.position; }
		}

		public Quaternion rotation
		{
			get { return ReferenceEquals(parentTransform, null) ? localRot : Quaternion.Multiply(parentTransform.rotation, localRot); }
			set { localRot = ReferenceEquals(parentTransform, null) ? value : Quaternion.Multiply(parentTransform.rotation.Inverse(), value); }
		}

		public Vector3 localScale
		{
			get { return localScl; }
			set { localScl = value; }
		}

		// The world scale: the local scales multiplied up the chain.
		internal Vector3 LossyScale
		{
			get
			{
				if (ReferenceEquals(parentTransform, null))
				{
					return localScl;
				}
				Vector3 p = parentTransform.LossyScale;
				return new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
			}
		}

		public Transform parent
		{
			get { return parentTransform; }
		}

		// Keeps the world position, rotation and scale.
		public void SetParent(Transform newParent)
		{
			if (ReferenceEquals(newParent, parentTransform))
			{
				return;
			}
			for (Transform t = newParent; !ReferenceEquals(t, null); t = t.parentTransform)
			{
				if (ReferenceEquals(t, this))
				{
					throw new InvalidOperationException("A transform cannot be parented under itself or its children.");
				}
			}
			Vector3 worldPos = position;
			Quaternion worldRot = rotation;
			Vector3 worldScale = LossyScale;
			Attach(newParent);
			position = worldPos;
			rotation = worldRot;
			if (!ReferenceEquals(newParent, null))
			{
				Vector3 p = newParent.LossyScale;
				worldScale = new Vector3(Divide(worldScale.x, p.x), Divide(worldScale.y, p.y), Divide(worldScale.z, p.z));
			}
			localScl = worldScale;
			gameObject.RefreshTree();
		}

		static float Divide(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		// Links under newParent (or to the root) without touching local values.
		internal void Attach(Transform newParent)
		{
			if (!ReferenceEquals(parentTransform, null))
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (!ReferenceEquals(newParent, null))
			{
				newParent.children.Add(this);
			}
		}

		// A child by name, active or not; "a/b" goes down one level per part.
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.gameObject.name == part && !child.IsGone)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		internal void CopyLocal(Transform source)
		{
			localPos = source.localPos;
			localRot = source.localRot;
			localScl = source.localScl;
		}
	}
}

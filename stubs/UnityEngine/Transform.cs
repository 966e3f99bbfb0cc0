// Stand-in for Unity's Transform: parent, children in creation order, local position, rotation and
// scale. World position is the parent's position plus the parent's lossy scale times the local
// position; rotation is kept but never applied to positions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's Transform, this class does not implement IEnumerable, so a foreach over a
	/// transform does not compile. Children are reached through childCount and GetChild instead.
	/// </summary>
	public class Transform : Component
	{
		[NonSerialized]
		internal Transform parentValue;
		[NonSerialized]
		internal List<Transform> children = new List<Transform>();
		[NonSerialized]
		Vector3 localPositionValue;
		[NonSerialized]
		Vector3 localEulerAnglesValue;
		[NonSerialized]
		Vector3 localScaleValue = Vector3.one;

		// Setting the parent keeps the local position and scale.
		public Transform parent
		{
			get { return parentValue; }
			set
			{
				if (ReferenceEquals(parentValue, value))
				{
					return;
				}
				bool wasActive = gameObject.activeInHierarchy;
				SetParentQuietly(value);
				if (wasActive != gameObject.activeInHierarchy)
				{
					Engine.RefreshActive(gameObject);
				}
			}
		}

		internal void SetParentQuietly(Transform value)
		{
			if ((object)parentValue != null)
			{
				parentValue.children.RemoveAll(c => ReferenceEquals(c, this));
			}
			parentValue = value;
			if ((object)value != null)
			{
				value.children.Add(this);
			}
		}

		public Transform root
		{
			get { return (object)parentValue == null ? this : parentValue.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		// A child by name, or a descendant by a path "a/b/c"; inactive ones too.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if ((object)next == null)
				{
					return null;
				}
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public Vector3 localPosition
		{
			get { return localPositionValue; }
			set { localPositionValue = value; }
		}

		public Vector3 localScale
		{
			get { return localScaleValue; }
			set { localScaleValue = value; }
		}

		public Vector3 lossyScale
		{
			get
			{
				if ((object)parentValue == null)
				{
					return localScaleValue;
				}
				return Vector3.Scale(parentValue.lossyScale, localScaleValue);
			}
		}

		public Vector3 position
		{
			get
			{
				if ((object)parentValue == null)
				{
					return localPositionValue;
				}
				return parentValue.position + Vector3.Scale(parentValue.lossyScale, localPositionValue);
			}
			set
			{
				if ((object)parentValue == null)
				{
					localPositionValue = value;
					return;
				}
				Vector3 scale = parentValue.lossyScale;
				Vector3 offset = value - parentValue.position;
				localPositionValue = new Vector3(Divide(offset.x, scale.x), Divide(offset.y, scale.y), Divide(offset.z, scale.z));
			}
		}

		static float Divide(float a, float b)
		{
			return b == 0 ? 0 : a / b;
		}

		public Vector3 localEulerAngles
		{
			get { return localEulerAnglesValue; }
			set { localEulerAnglesValue = new Vector3(Quaternion.NormalizeAngle(value.x), Quaternion.NormalizeAngle(value.y), Quaternion.NormalizeAngle(value.z)); }
		}

		public Quaternion localRotation
		{
			get { return Quaternion.Euler(localEulerAnglesValue); }
			set { localEulerAnglesValue = value.eulerAngles; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Quaternion rotation
		{
			get
			{
				if ((object)parentValue == null)
				{
					return localRotation;
				}
				return parentValue.rotation * localRotation;
			}
			set
			{
				if ((object)parentValue == null)
				{
					localRotation = value;
					return;
				}
				localRotation = Quaternion.Inverse(parentValue.rotation) * value;
			}
		}
	}
}

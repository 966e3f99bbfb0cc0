// Stand-in for Unity's Object: the base of everything the engine owns. A destroyed object equals
// null through ==, != and bool, as in Unity; Instantiate, Destroy, DontDestroyOnLoad and
// FindObjectOfType live here.
using System;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized]
		internal string objectName = "";
		[NonSerialized]
		internal bool destroyed;
		[NonSerialized]
		internal bool destroyPending;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		internal object CloneAsset()
		{
			return MemberwiseClone();
		}

		internal virtual bool IsAlive
		{
			get { return !destroyed; }
		}

		static bool IsNull(Object o)
		{
			return (object)o == null || !o.IsAlive;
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

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
			{
				return false;
			}
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original);
		}

		public static void Destroy(Object obj)
		{
			Engine.RequestDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if ((object)go != null)
			{
				go.transform.root.gameObject.keepOnLoad = true;
			}
		}

		/// <summary>
		/// Only components are searched, so asking for typeof(GameObject) gives null here, while
		/// Unity returns an active GameObject.
		/// </summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				Component c = go.GetComponent(type);
				if ((object)c != null)
				{
					return c;
				}
			}
			return null;
		}
	}
}

// Stand-in for Unity's Component and Behaviour: something attached to a GameObject. Behaviour adds
// enabled, which sends OnEnable/OnDisable and stops Update while off.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized]
		internal GameObject owner;
		[NonSerialized]
		internal bool awoken;
		[NonSerialized]
		internal bool onEnabled;
		[NonSerialized]
		internal bool started;

		internal override bool IsAlive
		{
			get { return !destroyed && (object)owner != null && !owner.destroyed; }
		}

		public GameObject gameObject
		{
			// This stub returns the owner even after destruction, whereas Unity throws a
			// MissingReferenceException.
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public Renderer renderer
		{
			get { return owner.GetComponent<Renderer>(); }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T>() where T : Component
		{
			return owner.GetComponent<T>();
		}

		public Component GetComponent(Type type)
		{
			return owner.GetComponent(type);
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return owner.GetComponentInChildren<T>();
		}

		public void SendMessage(string methodName)
		{
			owner.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			owner.SendMessage(methodName, value);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			owner.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			owner.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value)
				{
					return;
				}
				enabledValue = value;
				if (awoken && IsAlive && owner.activeInHierarchy)
				{
					Engine.RefreshEnabled(this);
				}
			}
		}
	}
}

// Stand-in for Unity's GameObject: a named, activatable holder of components with a Transform.
// Activation runs Awake/OnEnable/OnDisable through Engine; SendMessage reaches every script on it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;
		Transform transformValue;

		public GameObject(string name)
		{
			Init(name);
		}

		public GameObject(string name, params Type[] components)
		{
			Init(name);
			foreach (Type type in components)
			{
				AddComponent(type);
			}
		}

		internal GameObject(string name, bool active)
		{
			activeSelfValue = active;
			Init(name);
		}

		void Init(string name)
		{
			objectName = name;
			transformValue = new Transform();
			Engine.Attach(this, transformValue);
			Engine.objects.Add(this);
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return transformValue; }
		}

		public bool activeSelf
		{
			get { return activeSelfValue; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!activeSelfValue)
				{
					return false;
				}
				Transform parent = transformValue.parentValue;
				return (object)parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value)
			{
				return;
			}
			activeSelfValue = value;
			Transform parent = transformValue.parentValue;
			if ((object)parent == null || parent.gameObject.activeInHierarchy)
			{
				Engine.RefreshActive(this);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Engine.Attach(this, c);
			// With a particle system, Unity attaches a ParticleSystemRenderer. This stub attaches
			// a plain Renderer instead, and only when the object has no Renderer yet.
			if (c is ParticleSystem && (object)GetComponent<Renderer>() == null)
			{
				Engine.Attach(this, new Renderer());
			}
			if (activeInHierarchy)
			{
				Engine.RefreshActive(this);
			}
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
				{
					found.Add(c);
				}
			}
			return found.ToArray();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c);
		}

		// Self and children, depth first, active objects only (as Unity 4).
		public Component GetComponentInChildren(Type type)
		{
			if (activeInHierarchy)
			{
				Component c = GetComponent(type);
				if ((object)c != null)
				{
					return c;
				}
			}
			foreach (Transform child in transformValue.children)
			{
				Component c = child.gameObject.GetComponentInChildren(type);
				if ((object)c != null)
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return (T)GetComponentInChildren(typeof(T));
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		// Calls methodName (any access) on every script of this object; inactive objects get nothing.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool answered = false;
			if (activeInHierarchy)
			{
				foreach (Component c in components.ToArray())
				{
					if (c is MonoBehaviour && c.IsAlive && Engine.CallMessage(c, methodName, value))
					{
						answered = true;
					}
				}
			}
			if (!answered && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// Finds an active object by name, or by a path "a/b" ("/a/b" starts at a root object).
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			bool rooted = name.StartsWith("/");
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.activeInHierarchy && MatchesPath(go, path, rooted))
				{
					return go;
				}
			}
			return null;
		}

		static bool MatchesPath(GameObject go, string[] path, bool rooted)
		{
			Transform t = go.transform;
			int first = rooted ? 1 : 0;
			for (int i = path.Length - 1; i >= first; i--)
			{
				if ((object)t == null || t.name != path[i])
				{
					return false;
				}
				t = t.parentValue;
			}
			return !rooted || (object)t == null;
		}
	}
}

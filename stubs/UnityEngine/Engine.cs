// Stand-in for Unity's player loop, and the host's handle on it: scene builders, frames, input,
// the live objects, and the script callbacks (lifecycle calls and messages, by reflection).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static TextWriter Out = Console.Out;

		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Object> destroys = new List<Object>();
		static List<AsyncOperation> loads = new List<AsyncOperation>();
		static Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
		static bool quitRequested;
		static int frameCount;

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		// Destroys every object at once (no OnDisable/OnDestroy) and puts the engine back to its start.
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
				{
					c.destroyed = true;
				}
			}
			objects.Clear();
			coroutines.Clear();
			destroys.Clear();
			loads.Clear();
			Input.Clear();
			Input.mousePositionValue = Vector3.zero;
			Time.Reset();
			Random.Reseed();
			Application.loadedLevelName = "";
			quitRequested = false;
			frameCount = 0;
		}

		// Switches scene now: every object not kept by DontDestroyOnLoad goes, the scene's builder runs.
		public static void LoadScene(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				throw new ArgumentException("No scene registered as '" + name + "'");
			}
			SwitchScene(name);
		}

		internal static bool HasScene(string name)
		{
			return scenes.ContainsKey(name);
		}

		static void SwitchScene(string name)
		{
			ProcessDestroys();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && (object)go.transform.parentValue == null && !go.keepOnLoad)
				{
					DestroyNow(go);
				}
			}
			Application.loadedLevelName = name;
			scenes[name]();
			ProcessDestroys();
		}

		// One frame: Start of new scripts, Update, coroutines, LateUpdate, pending Destroys, scene switch.
		public static void Step(float dt)
		{
			frameCount++;
			Time.Advance(dt);
			// This stub runs only Start, Update, coroutines and LateUpdate in a frame, whereas
			// Unity also calls FixedUpdate and OnGUI, which scripts never receive here.
			RunStarts();
			foreach (MonoBehaviour m in Scripts())
			{
				if (m.started && Runnable(m))
				{
					Call(m, "Update");
				}
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done)
				{
					continue;
				}
				if (!c.owner.IsAlive || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
					continue;
				}
				if (!DestroyPending(c.owner) && c.Ready)
				{
					c.Advance();
				}
			}
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour m in Scripts())
			{
				if (m.started && Runnable(m))
				{
					Call(m, "LateUpdate");
				}
			}
			ProcessDestroys();
			foreach (AsyncOperation op in loads.ToArray())
			{
				if (op.allowSceneActivation)
				{
					loads.Remove(op);
					SwitchScene(op.sceneName);
					op.done = true;
					break;
				}
			}
			Input.Clear();
		}

		public static IEnumerable<GameObject> Objects
		{
			get { return objects.ToArray(); }
		}

		public static void SetMouse(Vector3 position, bool down, bool held, bool up)
		{
			Input.mousePositionValue = position;
			Input.mouseDown = down;
			Input.mouseHeld = held;
			Input.mouseUp = up;
		}

		public static void SetKeyDown(KeyCode key)
		{
			Input.keysDown.Add(key);
		}

		public static void Broadcast(string method, object arg)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && go.activeInHierarchy)
				{
					go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		public static bool QuitRequested
		{
			get { return quitRequested; }
		}

		public static int FrameCount
		{
			get { return frameCount; }
		}

		internal static void RequestQuit()
		{
			quitRequested = true;
		}

		internal static void RequestLoad(AsyncOperation op)
		{
			loads.Add(op);
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
			{
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour)
					{
						list.Add((MonoBehaviour)c);
					}
				}
			}
			return list;
		}

		static bool Runnable(MonoBehaviour m)
		{
			return m.IsAlive && m.awoken && m.enabled && m.gameObject.activeInHierarchy && !DestroyPending(m);
		}

		// Objects and components Destroy was called on get no more calls before they go.
		static bool DestroyPending(Component c)
		{
			if (c.destroyPending)
			{
				return true;
			}
			for (Transform t = c.transform; (object)t != null; t = t.parentValue)
			{
				if (t.gameObject.destroyPending)
				{
					return true;
				}
			}
			return false;
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour m in Scripts())
				{
					if (!m.started && Runnable(m))
					{
						m.started = true;
						any = true;
						object result = Call(m, "Start");
						if (result is IEnumerator && m.IsAlive && m.gameObject.activeInHierarchy)
						{
							m.StartCoroutine((IEnumerator)result);
						}
					}
				}
			}
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.owner = go;
			go.components.Add(c);
		}

		// Brings the scripts of go and below in line with its activeInHierarchy: Awake and OnEnable
		// when active, OnDisable (and coroutines stopped) when not.
		internal static void RefreshActive(GameObject go)
		{
			if (go.destroyed)
			{
				return;
			}
			if (go.activeInHierarchy)
			{
				foreach (Component c in go.components.ToArray())
				{
					if (!go.activeInHierarchy)
					{
						return;
					}
					if (!c.IsAlive)
					{
						continue;
					}
					if (!c.awoken)
					{
						c.awoken = true;
						Call(c, "Awake");
					}
					if (go.activeInHierarchy && c.IsAlive && c is Behaviour && ((Behaviour)c).enabled && !c.onEnabled)
					{
						c.onEnabled = true;
						Call(c, "OnEnable");
					}
				}
			}
			else
			{
				foreach (Component c in go.components.ToArray())
				{
					if (c.onEnabled)
					{
						c.onEnabled = false;
						Call(c, "OnDisable");
					}
					StopCoroutines(c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				RefreshActive(child.gameObject);
			}
		}

		internal static void RefreshEnabled(Behaviour b)
		{
			if (b.enabled && !b.onEnabled)
			{
				b.onEnabled = true;
				Call(b, "OnEnable");
			}
			else if (!b.enabled && b.onEnabled)
			{
				b.onEnabled = false;
				Call(b, "OnDisable");
			}
		}

		static void StopCoroutines(Component c)
		{
			foreach (Coroutine co in coroutines)
			{
				if (ReferenceEquals(co.owner, c))
				{
					co.done = true;
				}
			}
		}

		internal static void RequestDestroy(Object obj)
		{
			if ((object)obj == null || obj.destroyed)
			{
				return;
			}
			obj.destroyPending = true;
			destroys.Add(obj);
		}

		// OnDestroy may ask for more; they go in the same pass.
		static void ProcessDestroys()
		{
			while (destroys.Count > 0)
			{
				Object obj = destroys[0];
				destroys.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed)
			{
				return;
			}
			if (obj is GameObject)
			{
				GameObject go = (GameObject)obj;
				DisableTree(go);
				DestroyTree(go);
				go.transform.SetParentQuietly(null);
				objects.RemoveAll(o => o.destroyed);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted.");
			}
			else if (obj is Component)
			{
				Component c = (Component)obj;
				if (!c.IsAlive)
				{
					return;
				}
				if (c.onEnabled)
				{
					c.onEnabled = false;
					Call(c, "OnDisable");
				}
				if (c.awoken)
				{
					Call(c, "OnDestroy");
				}
				c.destroyed = true;
				StopCoroutines(c);
				c.owner.components.RemoveAll(x => ReferenceEquals(x, c));
			}
			else
			{
				obj.destroyed = true;
			}
		}

		static void DisableTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c.onEnabled)
				{
					c.onEnabled = false;
					Call(c, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				DisableTree(child.gameObject);
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c.awoken)
				{
					Call(c, "OnDestroy");
				}
				c.destroyed = true;
				StopCoroutines(c);
			}
			go.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray())
			{
				DestroyTree(child.gameObject);
			}
		}

		// The methods named name (any access) a script type has, most derived first.
		static MethodInfo[] Methods(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!methodCache.TryGetValue(type, out byName))
			{
				byName = new Dictionary<string, MethodInfo[]>();
				methodCache[type] = byName;
			}
			MethodInfo[] found;
			if (!byName.TryGetValue(name, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
						{
							list.Add(m);
						}
					}
				}
				found = list.ToArray();
				byName[name] = found;
			}
			return found;
		}

		// A lifecycle call: the script's parameterless method of that name, if it has one.
		static object Call(Component c, string name)
		{
			if (!(c is MonoBehaviour))
			{
				return null;
			}
			foreach (MethodInfo m in Methods(c.GetType(), name))
			{
				if (m.GetParameters().Length == 0)
				{
					return Invoke(m, c, null);
				}
			}
			return null;
		}

		// A message: the method taking one parameter gets value; else a parameterless one is called.
		internal static bool CallMessage(Component c, string name, object value)
		{
			MethodInfo chosen = null;
			foreach (MethodInfo m in Methods(c.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				bool fits = ps.Length == 1 ? value == null || ps[0].ParameterType.IsInstanceOfType(value) : value == null;
				if (fits)
				{
					chosen = m;
					break;
				}
				if (chosen == null)
				{
					chosen = m;
				}
			}
			if (chosen == null)
			{
				return false;
			}
			ParameterInfo[] parameters = chosen.GetParameters();
			object[] args = null;
			if (parameters.Length == 1)
			{
				Type type = parameters[0].ParameterType;
				args = new object[] { value ?? (type.IsValueType ? Activator.CreateInstance(type) : null) };
			}
			Invoke(chosen, c, args);
			return true;
		}

		// Exceptions in scripts are logged and the frame goes on, as in Unity.
		static object Invoke(MethodInfo m, object target, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
				return null;
			}
		}
	}
}

// Stand-in for the iTween plug-in: MoveTo, ScaleTo, ScaleFrom and RotateTo driven by a Hashtable of
// arguments. Each tween is an iTween component added to the tweened object; it advances with
// Time.deltaTime while its object is active, ends with its object, and at its end sends oncomplete
// to oncompletetarget (default: the tweened object), no receiver needed.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInOutCubic,
		easeInBack,
		easeOutBounce,
		easeOutExpo
	}

	/// <summary>
	/// The ease used when the arguments name none.
	/// </summary>
	const EaseType defaultEase = EaseType.easeOutExpo;

	string method;
	Hashtable args;
	float time;
	float delay;
	bool isLocal;
	EaseType ease;
	float elapsed;
	bool started;
	bool ended;
	Vector3 startValue;
	Vector3 endValue;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "MoveTo", args);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "ScaleTo", args);
	}

	/// <summary>
	/// Sets the scale to the given values, then tweens back to the scale the object had.
	/// </summary>
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Launch(target, "ScaleFrom", args);
	}

	/// <summary>
	/// Tweens the Euler angles, in degrees, without wrapping (z 720 from 0 turns twice).
	/// </summary>
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, "RotateTo", args);
	}

	/// <summary>
	/// Ends every tween on the object without sending their oncomplete.
	/// </summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (!tween.ended)
			{
				tween.End();
			}
		}
	}

	static void Launch(GameObject target, string method, Hashtable args)
	{
		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (running.ended || Channel(running.method) != Channel(method))
			{
				continue;
			}
			if (running.method == method && SameArgs(running.args, args))
			{
				return;
			}
			running.End();
		}

		iTween tween = target.AddComponent<iTween>();
		tween.method = method;
		tween.args = new Hashtable(args);
		tween.time = ReadFloat(args, "time", 1f);
		tween.delay = ReadFloat(args, "delay", 0f);
		tween.isLocal = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
		tween.ease = ReadEase(args);
		if (tween.delay <= 0f)
		{
			tween.Begin();
		}
	}

	/// <summary>
	/// Tweens of the same channel act on the same property, so a new one replaces the running one.
	/// </summary>
	static string Channel(string method)
	{
		return method == "ScaleFrom" ? "ScaleTo" : method;
	}

	static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count)
		{
			return false;
		}
		foreach (DictionaryEntry entry in a)
		{
			if (!b.ContainsKey(entry.Key))
			{
				return false;
			}
			object x = entry.Value;
			object y = b[entry.Key];
			if (IsNumber(x) && IsNumber(y))
			{
				if (Convert.ToDouble(x) != Convert.ToDouble(y))
				{
					return false;
				}
			}
			else if (!Equals(x, y))
			{
				return false;
			}
		}
		return true;
	}

	static bool IsNumber(object value)
	{
		return value is int || value is float || value is double || value is long;
	}

	static float ReadFloat(Hashtable args, string key, float defaultValue)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : defaultValue;
	}

	static EaseType ReadEase(Hashtable args)
	{
		if (!args.ContainsKey("easetype"))
		{
			return defaultEase;
		}
		object value = args["easetype"];
		if (value is string)
		{
			return (EaseType)Enum.Parse(typeof(EaseType), (string)value, true);
		}
		return (EaseType)value;
	}

	/// <summary>
	/// Takes the start value from the object and works out the end value; a missing axis keeps its value.
	/// </summary>
	void Begin()
	{
		started = true;
		Vector3 current = Read();
		Vector3 given = current;
		if (args.ContainsKey("x"))
		{
			given.x = Convert.ToSingle(args["x"]);
		}
		if (args.ContainsKey("y"))
		{
			given.y = Convert.ToSingle(args["y"]);
		}
		if (args.ContainsKey("z"))
		{
			given.z = Convert.ToSingle(args["z"]);
		}
		if (method == "ScaleFrom")
		{
			startValue = given;
			endValue = current;
			Write(startValue);
		}
		else
		{
			startValue = current;
			endValue = given;
		}
	}

	Vector3 Read()
	{
		switch (method)
		{
			case "MoveTo":
				return isLocal ? transform.localPosition : transform.position;
			case "RotateTo":
				return isLocal ? transform.localEulerAngles : transform.eulerAngles;
			default:
				return transform.localScale;
		}
	}

	void Write(Vector3 value)
	{
		switch (method)
		{
			case "MoveTo":
				if (isLocal)
				{
					transform.localPosition = value;
				}
				else
				{
					transform.position = value;
				}
				break;
			case "RotateTo":
				if (isLocal)
				{
					transform.localEulerAngles = value;
				}
				else
				{
					transform.eulerAngles = value;
				}
				break;
			default:
				transform.localScale = value;
				break;
		}
	}

	void Update()
	{
		if (ended)
		{
			return;
		}
		if (args == null)
		{
			// A copy made by Instantiate carries no tween.
			End();
			return;
		}
		if (!started)
		{
			delay -= Time.deltaTime;
			if (delay > 0f)
			{
				return;
			}
			Begin();
			return;
		}

		elapsed += Time.deltaTime;
		if (elapsed < time)
		{
			float t = Ease(ease, elapsed / time);
			Write(startValue + (endValue - startValue) * t);
			return;
		}

		Write(endValue);
		End();
		if (args.ContainsKey("oncomplete"))
		{
			GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			if (receiver != null)
			{
				receiver.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void End()
	{
		ended = true;
		Destroy(this);
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeInOutCubic:
				if (t < 0.5f)
				{
					return 4f * t * t * t;
				}
				float u = -2f * t + 2f;
				return 1f - u * u * u / 2f;
			case EaseType.easeInBack:
				const float s = 1.70158f;
				return t * t * ((s + 1f) * t - s);
			case EaseType.easeOutBounce:
				const float n = 7.5625f;
				const float d = 2.75f;
				if (t < 1f / d)
				{
					return n * t * t;
				}
				if (t < 2f / d)
				{
					t -= 1.5f / d;
					return n * t * t + 0.75f;
				}
				if (t < 2.5f / d)
				{
					t -= 2.25f / d;
					return n * t * t + 0.9375f;
				}
				t -= 2.625f / d;
				return n * t * t + 0.984375f;
			case EaseType.easeOutExpo:
				return 1f - Mathf.Pow(2f, -10f * t);
			default:
				return t;
		}
	}
}

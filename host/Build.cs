using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What a scene file holds, made by hand: objects under a parent, components with the fields the
/// editor would set, and buttons wired to the scripts' methods.
/// </summary>
public static class Build
{
	/// <summary>
	/// A new object under the parent (none for a root), active unless told otherwise.
	/// </summary>
	public static GameObject Object(string name, GameObject parent = null, bool active = true)
	{
		GameObject gameObject = new GameObject(name);
		if (parent != null)
		{
			gameObject.transform.parent = parent.transform;
		}
		gameObject.SetActive(active);
		return gameObject;
	}

	/// <summary>
	/// A new child object carrying a new component.
	/// </summary>
	public static T Child<T>(GameObject parent, string name) where T : Component
	{
		return Object(name, parent).AddComponent<T>();
	}

	public static UILabel Label(GameObject parent, string name, string text = "")
	{
		UILabel label = Child<UILabel>(parent, name);
		label.text = text;
		return label;
	}

	public static UISprite Sprite(GameObject parent, string name, string spriteName = "")
	{
		UISprite sprite = Child<UISprite>(parent, name);
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>
	/// Places the component's object at x, y under its parent.
	/// </summary>
	public static T At<T>(T component, float x, float y) where T : Component
	{
		component.transform.localPosition = new Vector3(x, y, 0);
		return component;
	}

	/// <summary>
	/// A closed MessageWindow (its object inactive) with a background and a Text label.
	/// </summary>
	public static MessageWindow MessageWindow(GameObject parent, string name)
	{
		GameObject window = Object(name, parent, false);
		MessageWindow message = window.AddComponent<MessageWindow>();
		Sprite(window, "Background", "window");
		message.textMesh = Label(window, "Text");
		return message;
	}

	/// <summary>
	/// A button: on click it sends the method (with its parameter) to the target and then loads
	/// the next scene, when given.
	/// </summary>
	public static TouchMessage Button(GameObject parent, string name, GameObject target = null, string method = null, string param = null, string nextScene = null)
	{
		TouchMessage touch = Object(name, parent).AddComponent<TouchMessage>();
		Child<UISprite>(touch.gameObject, "Sprite");
		if (target != null)
		{
			Send(touch, target, method, param);
		}
		touch.nextSceneName = nextScene;
		return touch;
	}

	/// <summary>
	/// One more message for a button to send.
	/// </summary>
	public static TouchMessage Send(TouchMessage touch, GameObject target, string method, string param = null)
	{
		TouchMessage.SendObject send = new TouchMessage.SendObject();
		send.sendObject = target;
		send.methodName = method;
		send.stringParam = param;
		touch.sendObjects.Add(send);
		return touch;
	}

	/// <summary>
	/// The scene's UI root: a UIRoot with NGUIUtilScalableUIRoot on it.
	/// </summary>
	public static GameObject UIRoot(string name = "UI Root")
	{
		GameObject root = Object(name);
		root.AddComponent<UIRoot>();
		root.AddComponent<NGUIUtilScalableUIRoot>();
		return root;
	}

	static readonly Type[] widgetTypes = { typeof(UILabel), typeof(UISprite), typeof(UIPanel), typeof(ParticleSystem), typeof(AudioSource), typeof(Transform), typeof(BoxCollider), typeof(Camera) };

	/// <summary>
	/// Gives every still-null widget field of the component (labels, sprites, panels, objects,
	/// particles, sounds, colliders, cameras, materials) a new child object named after the field.
	/// Returns the component.
	/// </summary>
	public static T Fill<T>(T component) where T : Component
	{
		for (Type type = component.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null || field.GetValue(component) != null)
				{
					continue;
				}
				if (field.FieldType == typeof(GameObject))
				{
					field.SetValue(component, Object(field.Name, component.gameObject));
				}
				else if (field.FieldType == typeof(Transform))
				{
					field.SetValue(component, Object(field.Name, component.gameObject).transform);
				}
				else if (Array.IndexOf(widgetTypes, field.FieldType) >= 0 || field.FieldType == typeof(UIWidget))
				{
					Type add = field.FieldType == typeof(UIWidget) ? typeof(UISprite) : field.FieldType;
					field.SetValue(component, Object(field.Name, component.gameObject).AddComponent(add));
				}
				else if (field.FieldType == typeof(Material))
				{
					field.SetValue(component, Activator.CreateInstance(typeof(Material), true));
				}
			}
		}
		return component;
	}
}

// Stand-in for Unity's Instantiate: copies an object's hierarchy as Unity's serializer would. Each
// component is a new instance (field initializers run), then its serialized fields are copied;
// references into the copied hierarchy are pointed at the copies, lists, arrays and
// [Serializable] values are copied, not shared. The copy has no parent and keeps the original's
// local position, rotation and scale, so setting its parent to the original's puts it in the same
// place (the parent property keeps local values).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Cloner
	{
		public static Object Instantiate(Object original)
		{
			GameObject root = original is Component ? ((Component)original).gameObject : original as GameObject;
			if ((object)root == null)
			{
				Object asset = (Object)original.CloneAsset();
				asset.objectName = original.name + "(Clone)";
				return asset;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> originals = new List<Component>();
			GameObject copy = CopyTree(root, map, originals);
			copy.objectName = root.name + "(Clone)";
			foreach (Component c in originals)
			{
				CopyFields(c, map[c], map);
			}
			if (copy.activeSelf)
			{
				Engine.RefreshActive(copy);
			}
			return original is Component ? (Object)map[original] : copy;
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<Component> originals)
		{
			GameObject copy = new GameObject(source.name, source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component made = (Component)Activator.CreateInstance(c.GetType(), true);
				Engine.Attach(copy, made);
				map[c] = made;
				originals.Add(c);
			}
			foreach (Transform child in source.transform.children)
			{
				CopyTree(child.gameObject, map, originals).transform.SetParentQuietly(copy.transform);
			}
			return copy;
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			for (Type t = source.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (Serialized(f))
					{
						f.SetValue(target, CopyValue(f.GetValue(source), map));
					}
				}
			}
		}

		// Engine components keep all their fields but the [NonSerialized] ones; scripts keep public
		// and [SerializeField] fields of types Unity serializes.
		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
			{
				return false;
			}
			if (f.DeclaringType.Assembly == typeof(Object).Assembly)
			{
				return true;
			}
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
			{
				return false;
			}
			return SerializableType(f.FieldType);
		}

		static bool SerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
			{
				return true;
			}
			if (t.Assembly == typeof(Object).Assembly)
			{
				return t.IsValueType;
			}
			if (t.IsArray)
			{
				return t.GetArrayRank() == 1 && SerializableElement(t.GetElementType());
			}
			if (IsList(t))
			{
				return SerializableElement(t.GetGenericArguments()[0]);
			}
			return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly
				&& !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t);
		}

		static bool SerializableElement(Type t)
		{
			return !t.IsArray && !IsList(t) && SerializableType(t);
		}

		static bool IsList(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null)
			{
				return null;
			}
			if (value is Object)
			{
				object copy;
				return map.TryGetValue(value, out copy) ? copy : value;
			}
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || t.Assembly == typeof(Object).Assembly)
			{
				return value;
			}
			if (value is Array)
			{
				Array source = (Array)value;
				Array array = Array.CreateInstance(t.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					array.SetValue(CopyValue(source.GetValue(i), map), i);
				}
				return array;
			}
			if (IsList(t))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
				{
					list.Add(CopyValue(item, map));
				}
				return list;
			}
			object made = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true)
				: RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(value, made, map);
			return made;
		}
	}
}

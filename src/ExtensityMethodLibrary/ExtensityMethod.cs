using System.Collections.Generic;
using UnityEngine;

namespace ExtensityMethodLibrary
{
	public static class ExtensityMethod
	{
		/// <summary>
		/// Removes null entries and entries whose object has been destroyed.
		/// </summary>
		public static void ClearNullItem<T>(ref List<T> list) where T : Object
		{
			list.RemoveAll(x => x == null);
		}

		public static void AddToListWithUniqueCheck<T>(ref List<T> list, T item)
		{
			if (!list.Contains(item))
			{
				list.Add(item);
			}
		}

		/// <summary>
		/// The first descendant with that name (depth first), or the object itself when none has it.
		/// </summary>
		public static GameObject GetObjectWithChild(this GameObject gameObject, string childName)
		{
			Transform child = FindDescendant(gameObject.transform, childName);
			return child != null ? child.gameObject : gameObject;
		}

		static Transform FindDescendant(Transform parent, string childName)
		{
			for (int i = 0; i < parent.childCount; i++)
			{
				Transform child = parent.GetChild(i);
				if (child.name == childName)
				{
					return child;
				}
				child = FindDescendant(child, childName);
				if (child != null)
				{
					return child;
				}
			}
			return null;
		}

		/// <summary>
		/// Components in gameObject and its children whose type, or a base type, has that name (short, or
		/// full such as "UnityEngine.Transform").
		/// </summary>
		public static Component[] GetComponentsInChildren(this GameObject gameObject, string typeName, bool includeInactive)
		{
			return System.Array.FindAll(gameObject.GetComponentsInChildren<Component>(includeInactive), c => IsTypeNamed(c.GetType(), typeName));
		}

		static bool IsTypeNamed(System.Type type, string typeName)
		{
			for (; type != null; type = type.BaseType)
			{
				if (type.Name == typeName || type.FullName == typeName)
				{
					return true;
				}
			}
			return false;
		}

		public static bool IsInLayerMask(this GameObject gameObject, LayerMask mask)
		{
			return (mask.value & (1 << gameObject.layer)) != 0;
		}
	}
}

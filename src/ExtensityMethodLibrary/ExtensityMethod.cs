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
		public static GameObject GetObjectWithChild(this GameObject obj, string childName)
		{
			Transform child = FindDescendant(obj.transform, childName);
			return child != null ? child.gameObject : obj;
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

		public static bool IsInLayerMask(this GameObject obj, LayerMask mask)
		{
			return (mask.value & (1 << obj.layer)) != 0;
		}
	}
}

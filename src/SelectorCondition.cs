/*
 * Base for components that prune the GameObjectSelector on the same object. CullResultWithResearch
 * runs a fresh search and then the subclass's CullResult, whose base version does nothing.
 */
using ExtensityMethodLibrary;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(GameObjectSelector))]
public class SelectorCondition : MonoBehaviour
{
    public GameObjectSelector targetSelector;
    public virtual void Reset()
    {
        targetSelector = gameObject.GetComponent<GameObjectSelector>();
    }

    [ContextMenu("Cull Result With Research")]
    public virtual void CullResultWithResearch()
    {
        targetSelector.SearchType();
        CullResult();
    }

    public virtual void CullResult()
    {

    }

    public static void CullDuplicateItems<T>(ref List<T> list) where T : UnityEngine.Object
    {
        ExtensityMethod.ClearNullItem(ref list);
        for (int i = 0; i < list.Count; i++)
        {
            // Keeps the last copy of each item: for [A,B,A] the first A is removed because its
            // last index is 2, leaving [B,A].
            int index = list.LastIndexOf(list[i]);
            if (i != index)
            {
                list.RemoveAt(i);
                i--;
            }
        }
    }
}

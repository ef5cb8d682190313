/*
 * Gathers components of the type named in targetTypeName from under each root transform into a
 * shared results list, which the condition components then cull in place and MaterialReplace
 * reads. The rest are static helpers. They build type filter strings of the form t:Name from an
 * enum or a System.Type, class a few asset types as sub-assets, widen min and max vectors per
 * axis, walk parent chains, and rename an object with its child count.
 */
using ExtensityMethodLibrary;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameObjectSelector : MonoBehaviour
{
    /// <summary>
    /// 判断这个组件对象是什么类型的资源，精简后的没有UnityEngine.的前缀
    /// </summary>
    public string targetTypeName = "Transform";
    /// <summary>
    /// Filled by SearchType, then pruned in place by the SelectorCondition subclasses;
    /// MaterialReplace reads it as it stands.
    /// </summary>
    public List<Component> results = new List<Component>();
    public bool includeInactive = true;

    public List<Transform> roots = new List<Transform>();

    public void Reset()
    {
        roots.Add(transform);
    }

    [ContextMenu("SearchType")]
    public void SearchType()
    {
        // A null list leaves the previous results untouched, because the clear below is skipped.
        if (roots == null)
        {
            return;
        }
        results.Clear();
        for (int i = 0; i < roots.Count; i++)
        {
            if (roots[i] != null)
            {
                results.AddRange(roots[i].gameObject.GetComponentsInChildren(targetTypeName,includeInactive));
            }
            else
            {
                // A null entry is logged with its index and skipped; later roots are still
                // searched.
                Debug.LogError("Null Root Item Elemnt At Index" + i, gameObject);
            }
        }
    }

    public enum AssetType
    {
        All,
        Scene,
        Model,
        Prefab,
        Script,
        AudioMixer,
        AudioClip,
        Mesh,
        Material,
        Shader,
        Texture,
        Sprite,
        Font,
        GUISkin,
        AnimationClip,
        RuntimeAnimatorController,
        PhysicMaterial
    }
    public static string GetFilterStr<T>() where T : UnityEngine.Object
    {
        return GetFilterStr(typeof(T));
    }

    public static string GetFilterStr(AssetType targetType)
    {
        if (targetType== AssetType.All)
        {
            return "t:object";
        }
        return "t:" + targetType.ToString();
    }

    public static string GetFilterStr(System.Type targetType)
    {
        // The full name is cut after the first dot, so UnityEngine.Mesh becomes Mesh and
        // UnityEngine.UI.Image becomes UI.Image; a name with no dot stays whole, since IndexOf
        // gives -1.
        string typeStr = targetType.ToString();
        typeStr = typeStr.Substring(typeStr.IndexOf('.') + 1);
        string result = "";
        string head = "t:";
        // Names matching an AssetType member pass through, MonoBehaviour and MonoScript map to
        // Script, GameObject maps to Prefab, and any other name is used unchanged.
        if (Enum.IsDefined(typeof(AssetType), typeStr))
        {
            result = head + typeStr;
        }
        else if (typeStr== "MonoBehaviour"|| typeStr == "MonoScript")
        {
            result = head + AssetType.Script.ToString();
        }
        else if (typeStr == "GameObject")
        {
            result = head + AssetType.Prefab.ToString();
        }
        else
        {
            result = head + typeStr;
        }

        // Unlike the AssetType overload, this result ends with a space, e.g. "t:Prefab " for
        // GameObject.
        return result + ' ';
    }

    public static bool IsSubAssetType(AssetType assetType)
    {
        if (assetType == AssetType.Mesh)
        {
            return true;
        }
        if (assetType == AssetType.Sprite)
        {
            return true;
        }
        if (assetType == AssetType.AnimationClip)
        {
            return true;
        }

        return false;
    }

    public static bool IsSubAssetType<T>()
    {
        // Uses the same first-dot trim as GetFilterStr(Type); a name that is not an AssetType
        // member returns false, so Parse only ever receives defined names.
        string typeStr = typeof(T).ToString();
        typeStr = typeStr.Substring(typeStr.IndexOf('.') + 1);
        if (!Enum.IsDefined(typeof(AssetType), typeStr))
        {
            return false;
        }
        try
        {
            return IsSubAssetType((AssetType)Enum.Parse(typeof(AssetType),typeStr));
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        return false;
    }

    /// <summary>
    /// Lowers min to current on each axis, e.g. current (1,5,-2) with min (0,3,0) gives (0,3,-2);
    /// CheckMaxPosiiton is the mirror.
    /// </summary>
    static public Vector3 CheckMinPosiiton(Vector3 current,Vector3 min)
    {
        min.x = Mathf.Min(current.x, min.x);
        min.y = Mathf.Min(current.y, min.y);
        min.z = Mathf.Min(current.z, min.z);
        return min;
    }
    static public Vector3 CheckMaxPosiiton(Vector3 current, Vector3 max)
    {
        max.x = Mathf.Max(current.x, max.x);
        max.y = Mathf.Max(current.y, max.y);
        max.z = Mathf.Max(current.z, max.z);
        return max;
    }

    /// <summary>
    /// Climbs from currentRoot through its parents until targetChild lies under it (IsChildOf also
    /// accepts the transform itself) and returns that ancestor. It returns null when no ancestor
    /// contains targetChild, and currentRoot unchanged when targetChild is null.
    /// </summary>
    public static Transform GetRootParent(Transform currentRoot, Transform targetChild)
    {
        while (targetChild != null && currentRoot != null)
        {
            if (targetChild.IsChildOf(currentRoot))
            {
                break;
            }
            else
            {
                currentRoot = currentRoot.parent;
            }
        }
        return currentRoot;
    }

    /// <summary>
    /// Recursively tests targetTransform and then each parent up to the top; true if any of them is
    /// in list, false for a null transform.
    /// </summary>
    public static bool IsParentContain(List<Transform> list,Transform targetTransform)
    {
        bool containFlag = false;
        if (targetTransform != null)
        {
            if (list.Contains(targetTransform))
            {
                containFlag = true;
            }
            if (!containFlag)
            {
                containFlag = IsParentContain(list, targetTransform.parent);
            }
        }
        return containFlag;
    }
    /// <summary>
    /// 重命名目标级联物体 添加其子对象数量添加到名字后面
    /// </summary>
    public static void RenameWithChildCount(GameObject targetGameObject)
    {
        string oldName = targetGameObject.name;
        // An existing :number suffix is cut off before the new count is appended, so repeated
        // calls replace it: Box:3 with 12 children becomes Box:12, and Box becomes Box:12.
        int index = indexOfCountId(oldName);
        int idLength = targetGameObject.transform.childCount.ToString().Length;
        targetGameObject.name = (index == -1) ? (oldName + ":" + targetGameObject.transform.childCount.ToString("D" + idLength)) : (oldName.Substring(0, index) + ":" + targetGameObject.transform.childCount.ToString("D" + idLength));
    }

    public static int indexOfCountId(string str)
    {
        int index = -1;
        int result = -1;
        // Scans right to left and keeps overwriting index, so the result is the leftmost colon
        // whose whole remainder parses as an Int32. For a:1:2 only :2 qualifies, because 1:2 does
        // not parse, giving 3; with no such colon the result stays -1.
        for (int i = str.Length - 1; i >= 0; i--)
        {
            if (str[i] == ':' && i + 1 < str.Length && Int32.TryParse(str.Substring(i + 1), out result))
            {
                index = i;
            }
        }
        return index;
    }

    public static GameObject FirstOrLastChildren(Transform root, int index)
    {
        if (root.childCount < 1)
        {
            return null;
        }
        // An even index picks the first child and any other the last; -1 % 2 is -1 in C#, so
        // negative odd values also pick the last.
        return (index % 2 == 0) ? root.GetChild(0).gameObject : root.GetChild(root.childCount - 1).gameObject;

    }

    public static void SetParent(Transform current, Transform targetParent)
    {
        current.SetParent(targetParent);
    }

}

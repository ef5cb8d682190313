/*
 * Keeps only results whose GameObject has a component found by the name in targetComponentName, or
 * lacks one when expectComponent is false. Reset sets the search type to Transform.
 */
using ExtensityMethodLibrary;
using UnityEngine;

public class SelectorComponentCondition : SelectorCondition
{
    public bool expectComponent;
    public string targetComponentName = "Collider";

    public override void Reset()
    {
        base.Reset();
        targetSelector.targetTypeName = "Transform";
    }

    [ContextMenu("Cull Result")]
    public override void CullResult()
    {
        if (targetSelector == null)
        {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Transform currentPart = targetSelector.results[i].transform;
            if (!CheckComponentWithRequire(currentPart, targetComponentName, expectComponent))
            {
                targetSelector.results.RemoveAt(i);
                // Stepping back after RemoveAt makes the next pass re-read the item that shifted
                // into this index.
                i--;
            }
        }

    }

    public bool CheckComponentWithRequire(Transform target, string componentName, bool requireFlag)
    {
        return (requireFlag && target.GetComponent(componentName) != null) || (!requireFlag && target.GetComponent(componentName) == null);
    }
}

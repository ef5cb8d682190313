/*
 * Prunes results by tag and layer. Each except tag removes items whose tag contains it, and a
 * non-empty expect tag list keeps only items whose tag contains some entry. The two layer masks
 * then remove items in exceptLayers and keep only items in expectLayers. Reset only wires up the
 * selector.
 */
using ExtensityMethodLibrary;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelectorTagAndLayerCondition : SelectorCondition
{
    public List<string> exceptTags = new List<string>();
    public List<string> expectTags = new List<string>();
    public LayerMask exceptLayers;
    public LayerMask expectLayers;


    public override void Reset()
    {
        base.Reset();
    }

    [ContextMenu("Cull Result")]
    public override void CullResult()
    {
        if (targetSelector == null)
        {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);
        for (int i = 0; i < exceptTags.Count; i++)
        {
            CullObjectByExceptTag(exceptTags[i]);
        }
        if (expectTags.Count > 0)
        {
            CullObjectByExpectTag(expectTags);
        }
        // A mask value of 0, meaning no layers are selected, skips that layer filter entirely.
        if (exceptLayers.value != 0)
        {
            CullObjectByExceptLayer(exceptLayers);
        }
        if (expectLayers.value != 0)
        {
            CullObjectByExpectLayer(expectLayers);
        }
    }

    private void CullObjectByExceptTag(string exceptTag)
    {
        // Null or empty tags are skipped, since they would match every tag through Contains.
        if (!string.IsNullOrEmpty(exceptTag))
        {
            for (int i = 0; i < targetSelector.results.Count; i++)
            {
                // Tags are matched by case-sensitive substring, so an except tag Enemy also
                // removes items tagged EnemyBoss.
                if (targetSelector.results[i].tag.Contains(exceptTag))
                {
                    targetSelector.results.RemoveAt(i);
                    i--;
                }
            }
        }
    }
    private void CullObjectByExpectTag(List<string> expectTagList)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            bool noMatch = true;
            for (int j = 0; j < expectTagList.Count; j++)
            {
                // An empty string in expectTags is not skipped and matches every tag, which
                // disables the filter.
                if (targetSelector.results[i].tag.Contains(expectTagList[j]))
                {
                    noMatch = false;
                    break;
                }
            }
            if (noMatch)
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    private void CullObjectByExceptLayer(LayerMask exceptLayer)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            // Layer membership is decided by IsInLayerMask on the item's GameObject.
            if (targetSelector.results[i].gameObject.IsInLayerMask(exceptLayer))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }
    private void CullObjectByExpectLayer(LayerMask expectLayer)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            if (!targetSelector.results[i].gameObject.IsInLayerMask(expectLayer))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }
}

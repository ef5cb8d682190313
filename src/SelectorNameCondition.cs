/*
 * Prunes results by object name, ignoring case through ToUpper on both sides. If parent keywords
 * are set, items whose parent name contains none of them are removed; each except word then
 * removes items whose own name contains it; and a non-empty expect list keeps only names
 * containing at least one word. Reset only wires up the selector, so the search type is left as it
 * was.
 */
using ExtensityMethodLibrary;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelectorNameCondition : SelectorCondition
{
    public List<string> parentKeyWords = new List<string>();
    public List<string> selfExceptWords = new List<string>();
    public List<string> selfExpectWords = new List<string>();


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
        if (parentKeyWords.Count > 0)
        {
            CullObjectByParentName(parentKeyWords);
        }
        for (int i = 0; i < selfExceptWords.Count; i++)
        {
            CullObjectByExceptSelfName(selfExceptWords[i]);
        }
        if (selfExpectWords.Count > 0)
        {
            CullObjectByExpectSelfName(selfExpectWords);
        }
    }

    private void CullObjectByExceptSelfName(string exceptWord)
    {
        // Null or empty words are skipped, because an empty string is contained in every name.
        if (!string.IsNullOrEmpty(exceptWord))
        {
            for (int i = 0; i < targetSelector.results.Count; i++)
            {
                if (targetSelector.results[i].name.ToUpper().Contains(exceptWord.ToUpper()))
                {
                    targetSelector.results.RemoveAt(i);
                    i--;
                }
            }
        }
    }
    private void CullObjectByParentName(List<string> parentWords)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            // Items with no parent are kept, so top-level objects pass the parent filter
            // untouched.
            if (targetSelector.results[i].transform.parent != null)
            {
                bool noMatch = true;
                for (int j = 0; j < parentWords.Count; j++)
                {
                    // Only the direct parent is checked, not higher ancestors.
                    if (targetSelector.results[i].transform.parent.name.ToUpper().Contains(parentWords[j].ToUpper()))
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
    }
    private void CullObjectByExpectSelfName(List<string> expectWords)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            bool noMatch = true;
            for (int j = 0; j < expectWords.Count; j++)
            {
                // An empty string in the expect list is not skipped and matches every name, which
                // disables this filter.
                if (targetSelector.results[i].name.ToUpper().Contains(expectWords[j].ToUpper()))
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
}

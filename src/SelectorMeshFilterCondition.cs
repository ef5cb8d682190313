/*
 * Prunes MeshFilter results in a fixed order: sub-mesh count, then except and expect meshes, then
 * except and expect words matched against the shared mesh's name. Each except entry removes its
 * matches, while a non-empty expect list keeps only items matching at least one entry, so an empty
 * expect list filters nothing. Reset sets the search type to MeshFilter, which every pass casts
 * the results to.
 */
using ExtensityMethodLibrary;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelectorMeshFilterCondition : SelectorCondition
{
    public List<Mesh> exceptMeshs = new List<Mesh>();
    public List<Mesh> expectMeshs = new List<Mesh>();
    public bool requireSingleSubMesh;
    public bool requireMultiSubMesh;

    /// <summary>
    /// Word lists match the shared mesh's name, not the object's name, and the match is
    /// case-sensitive. A filter with no mesh has no name and no sub-mesh.
    /// </summary>
    public List<string> selfExceptWords = new List<string>();
    /// <summary>
    /// Unlike the except words, an empty string here is not skipped; since Contains("") is true, it
    /// matches every filter that has a mesh.
    /// </summary>
    public List<string> selfExpectWords = new List<string>();

    public override void Reset()
    {
        base.Reset();
        targetSelector.targetTypeName = "MeshFilter";
    }

    [ContextMenu("Cull Result")]
    public override void CullResult()
    {
        if (targetSelector == null)
        {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);
        CullSubMeshArrayLength();
        for (int i = 0; i < exceptMeshs.Count; i++)
        {
            CullObjectByExceptMesh(exceptMeshs[i]);
        }
        if (expectMeshs.Count > 0)
        {
            CullObjectByExpectMesh(expectMeshs);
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

    private void CullObjectByExceptMesh(Mesh exceptMesh)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            MeshFilter tempMeshFilter = targetSelector.results[i] as MeshFilter;
            // Compares by mesh reference, not by name; a null entry removes filters that have no
            // mesh.
            if (tempMeshFilter.sharedMesh == exceptMesh)
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    private void CullObjectByExpectMesh(List<Mesh> expectMeshList)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            MeshFilter tempMeshFilter = targetSelector.results[i] as MeshFilter;
            bool noMatch = true;
            for (int j = 0; j < expectMeshList.Count; j++)
            {
                if (tempMeshFilter.sharedMesh == expectMeshList[j])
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

    private void CullObjectByExceptSelfName(string exceptWord)
    {
        // Null or empty words are skipped, since Contains with an empty string would match every
        // name.
        if (!string.IsNullOrEmpty(exceptWord))
        {
            for (int i = 0; i < targetSelector.results.Count; i++)
            {
                MeshFilter tempMeshFilter = targetSelector.results[i] as MeshFilter;
                if (tempMeshFilter.sharedMesh != null && tempMeshFilter.sharedMesh.name.Contains(exceptWord))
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
            MeshFilter tempMeshFilter = targetSelector.results[i] as MeshFilter;
            bool noMatch = true;
            for (int j = 0; j < expectWords.Count; j++)
            {
                // With any expect words set, a filter without a mesh finds no match and is
                // removed.
                if (tempMeshFilter.sharedMesh != null && tempMeshFilter.sharedMesh.name.Contains(expectWords[j]))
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

    void CullSubMeshArrayLength()
    {
        // With both flags set, the method returns at once; otherwise at most one of the two
        // removals can apply per item, so i is stepped back at most once.
        if (requireSingleSubMesh && requireMultiSubMesh)
        {
            return;
        }
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            MeshFilter tempMeshFilter = targetSelector.results[i] as MeshFilter;
            // Single mode removes meshes with more than one sub-mesh but keeps filters with no
            // mesh. Multi mode removes filters with no mesh or with at most one sub-mesh, so a
            // mesh with subMeshCount 2 passes only multi mode.
            if (requireSingleSubMesh && tempMeshFilter.sharedMesh != null && tempMeshFilter.sharedMesh.subMeshCount > 1)
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
            if (requireMultiSubMesh && (tempMeshFilter.sharedMesh == null || tempMeshFilter.sharedMesh.subMeshCount <= 1))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }
}

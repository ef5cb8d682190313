/*
 * Prunes Renderer results by their sharedMaterials array: first by slot count, then by material,
 * by texture under texturePropertyName, and by shader, in that order. For each kind, every except
 * entry removes renderers that contain it in any slot, and a non-empty expect list keeps only
 * renderers containing at least one of its entries; empty lists filter nothing. Reset sets the
 * search type to Renderer, which every pass casts the results to.
 */
using ExtensityMethodLibrary;
using System.Collections.Generic;
using UnityEngine;

public class SelectorRendererCondition : SelectorCondition
{
    public List<Material> exceptMaterials = new List<Material>();
    public List<Material> expectMaterials = new List<Material>();
    public List<Texture> exceptTextures = new List<Texture>();
    public List<Texture> expectTextures = new List<Texture>();
    public List<Shader> exceptShaders = new List<Shader>();
    public List<Shader> expectShaders = new List<Shader>();
    /// <summary>
    /// Setting both count flags turns the count filter off.
    /// </summary>
    public bool requireSingleMatetrial;
    public bool requireMultiMatetrial;
    /// <summary>
    /// Used by both texture passes to choose which texture on each material is tested.
    /// </summary>
    public string texturePropertyName = "_MainTex";


    public override void Reset()
    {
        base.Reset();
        targetSelector.targetTypeName = "Renderer";
    }

    [ContextMenu("Cull Result")]
    public override void CullResult()
    {
        if (targetSelector == null)
        {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);
        // Count filtering runs before the content passes, so requireSingleMatetrial with
        // expectMaterials keeps only single-slot renderers that hold one of the expected
        // materials.
        CullMaterialArrayLength();
        for (int i = 0; i < exceptMaterials.Count; i++)
        {
            CullObjectByExceptMaterial(exceptMaterials[i]);
        }
        if (expectMaterials.Count > 0)
        {
            CullObjectByExpectMaterial(expectMaterials);
        }

        for (int i = 0; i < exceptTextures.Count; i++)
        {
            CullObjectByExceptTexture(texturePropertyName, exceptTextures[i]);
        }
        if (expectTextures.Count > 0)
        {
            CullObjectByExpectTexture(texturePropertyName, expectTextures);
        }

        for (int i = 0; i < exceptShaders.Count; i++)
        {
            CullObjectByExceptShader(exceptShaders[i]);
        }
        if (expectShaders.Count > 0)
        {
            CullObjectByExpectShader(expectShaders);
        }

    }

    private void CullObjectByExceptMaterial(Material exceptMaterial)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Renderer tempRender = targetSelector.results[i] as Renderer;
            if (ContainTargetMaterial(tempRender, exceptMaterial))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// A renderer is kept if it contains any one of the listed materials, not all of them.
    /// </summary>
    private void CullObjectByExpectMaterial(List<Material> expectMaterialList)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Renderer tempRender = targetSelector.results[i] as Renderer;
            bool noMatch = true;
            for (int j = 0; j < expectMaterialList.Count; j++)
            {
                if (ContainTargetMaterial(tempRender, expectMaterialList[j]))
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

    /// <summary>
    /// Matches if any slot equals targetMaterial. Empty slots are not skipped, so a null target
    /// matches a renderer with an empty slot; a renderer with no slots never matches.
    /// </summary>
    public bool ContainTargetMaterial(Renderer targetRenderer, Material targetMaterial)
    {
        bool containFlag = false;
        for (int i = 0; i < targetRenderer.sharedMaterials.Length; i++)
        {
            if (targetRenderer.sharedMaterials[i] == targetMaterial)
            {
                containFlag = true;
                break;
            }
        }
        return containFlag;
    }

    /// <summary>
    /// Each except texture is tested separately, so a renderer is removed as soon as one of its
    /// materials shows a listed texture.
    /// </summary>
    private void CullObjectByExceptTexture(string targetPropertyName, Texture exceptTexture)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Renderer tempRender = targetSelector.results[i] as Renderer;
            if (ContainTargetTexture(tempRender, targetPropertyName, exceptTexture))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    private void CullObjectByExpectTexture(string targetPropertyName, List<Texture> expectTextureList)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Renderer tempRender = targetSelector.results[i] as Renderer;
            bool noMatch = true;
            for (int j = 0; j < expectTextureList.Count; j++)
            {
                if (ContainTargetTexture(tempRender, targetPropertyName, expectTextureList[j]))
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

    /// <summary>
    /// Empty slots are skipped. A material matches when the texture it returns for propertyName
    /// equals targetTexture, so a null target matches a material with no texture under that name.
    /// </summary>
    public bool ContainTargetTexture(Renderer targetRenderer, string propertyName, Texture targetTexture)
    {
        bool containFlag = false;
        for (int i = 0; i < targetRenderer.sharedMaterials.Length; i++)
        {
            if (targetRenderer.sharedMaterials[i] == null)
            {
                continue;
            }
            if (targetRenderer.sharedMaterials[i].GetTexture(propertyName) == targetTexture)
            {
                containFlag = true;
                break;
            }
        }
        return containFlag;
    }

    /// <summary>
    /// A renderer is removed if any of its materials uses exceptShader, even when its other
    /// materials use different shaders.
    /// </summary>
    private void CullObjectByExceptShader(Shader exceptShader)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Renderer tempRender = targetSelector.results[i] as Renderer;
            if (ContainTargetShader(tempRender, exceptShader))
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    private void CullObjectByExpectShader(List<Shader> expectShaderList)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Renderer tempRender = targetSelector.results[i] as Renderer;
            bool noMatch = true;
            for (int j = 0; j < expectShaderList.Count; j++)
            {
                if (ContainTargetShader(tempRender, expectShaderList[j]))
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
    /// <summary>
    /// Compares the shader of each non-null material by reference; empty slots never match, even
    /// for a null target shader.
    /// </summary>
    public bool ContainTargetShader(Renderer targetRenderer, Shader targetShader)
    {
        bool containFlag = false;
        for (int i = 0; i < targetRenderer.sharedMaterials.Length; i++)
        {
            if (targetRenderer.sharedMaterials[i] != null && targetRenderer.sharedMaterials[i].shader== targetShader)
            {
                containFlag = true;
                break;
            }
        }
        return containFlag;
    }

    /// <summary>
    /// Single mode removes renderers with more than one slot, keeping those with zero or one. Multi
    /// mode removes those with one or none, so a renderer needs at least two slots to stay. With
    /// both flags set, the method returns before looping, so at most one removal and one step back
    /// happen per item.
    /// </summary>
    void CullMaterialArrayLength()
	{
		if (requireSingleMatetrial&& requireMultiMatetrial)
		{
			return;
		}
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Renderer tempRender = targetSelector.results[i] as Renderer;
            if (requireSingleMatetrial&& tempRender.sharedMaterials.Length>1)
            {
				targetSelector.results.RemoveAt(i);
                i--;
			}
            if (requireMultiMatetrial && tempRender.sharedMaterials.Length <= 1)
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }
}

/*
 * Swaps materials on the renderers currently held in the selector's results, pairing oldMaterials
 * and newMaterials by index. It neither searches nor culls, so the results must be prepared by the
 * condition components before it runs.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SelectorRendererCondition))]
public class MaterialReplace : MonoBehaviour
{
    public SelectorRendererCondition selector;

    public List<Material> oldMaterials = new List<Material>();
    public List<Material> newMaterials = new List<Material>();

    private void Reset()
    {
        selector = gameObject.GetComponent<SelectorRendererCondition>();
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    [ContextMenu("Replace")]
	public void Replace()
	{
		List<Component> list = selector.targetSelector.results;
        for (int i = 0; i < list.Count; i++)
        {
            Renderer targetRenderer = list[i] as Renderer;
            Material[] materials = targetRenderer.sharedMaterials;
            // Pairs are applied in list order to the same array, so they chain: with A to B
            // followed by B to C, a slot holding A ends up as C.
            for (int j = 0; j < oldMaterials.Count; j++)
            {
                ReplaceMaterial(ref materials, oldMaterials[j], newMaterials[j]);
            }
            // Written back because the sharedMaterials getter hands out a copy of the array.
            targetRenderer.sharedMaterials = materials;
        }
    }

    public void ReplaceMaterial(ref Material[] materials,Material oldMaterial,Material newMaterial)
    {
        for (int i = 0; i < materials.Length; i++)
        {
            if (materials[i]== oldMaterial)
            {
                materials[i] = newMaterial;
            }
        }
    }
}

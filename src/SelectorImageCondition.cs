/*
 * Prunes Image results by sprite. Each except sprite removes the images showing it; then, if
 * expectSprites is non-empty, only images whose sprite matches one of them are kept, so an empty
 * expect list applies no filter. Reset sets the search type to Image, so the results can be read
 * as Image.
 */
using ExtensityMethodLibrary;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectorImageCondition : SelectorCondition
{
    public List<Sprite> exceptSprites = new List<Sprite>();
    public List<Sprite> expectSprites = new List<Sprite>();

    public override void Reset()
    {
        base.Reset();
        targetSelector.targetTypeName = "Image";
    }

    [ContextMenu("Cull Result")]
    public override void CullResult()
    {
        if (targetSelector == null)
        {
            return;
        }
        ExtensityMethod.ClearNullItem(ref targetSelector.results);
        for (int i = 0; i < exceptSprites.Count; i++)
        {
            CullObjectByExceptSprite(exceptSprites[i]);
        }
        if (expectSprites.Count > 0)
        {
            CullObjectByExpectSprite(expectSprites);
        }
    }

    private void CullObjectByExceptSprite(Sprite exceptSprite)
    {
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Image tempImage = targetSelector.results[i] as Image;
            // A null entry in exceptSprites removes images that have no sprite.
            if (tempImage.sprite == exceptSprite)
            {
                targetSelector.results.RemoveAt(i);
                i--;
            }
        }
    }

    private void CullObjectByExpectSprite(List<Sprite> expectSpriteList)
    {
        // Runs after the except pass, so a sprite listed in both lists ends up removed.
        for (int i = 0; i < targetSelector.results.Count; i++)
        {
            Image tempImage = targetSelector.results[i] as Image;
            bool noMatch = true;
            for (int j = 0; j < expectSpriteList.Count; j++)
            {
                if (tempImage.sprite == expectSpriteList[j])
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

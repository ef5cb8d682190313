/*
 * Clones a template tile into a paged grid of UI level entries and can add a cloned page
 * background for each page. MakeList builds the clones under the template's parent and adds page
 * backgrounds as pages fill. FreashPosition then lays out every tile, and both templates are
 * destroyed. Each page holds tileX columns by tileY rows, and pages are spaced by pageDistance
 * across, or up with useYDir.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelListMaker : MonoBehaviour
{
    private List<GameObject> list = new List<GameObject>();
    public GameObject copyLevel;
    public GameObject pagebg;
    public int tileX = 5;
    public int tileY = 2;

    public float tileXDistance = 10f;
    public float tileYDistance = 10f;
    public float pageDistance = 1280f;

    public int makeNumber = 30;
    public Vector2 positionOffset;

    public bool useYDir;

    public bool autoMaker;
    public bool freashPosition;

    void Awake()
    {
        if (autoMaker)
            MakeList(makeNumber);
    }

    public int GetPageCountPer()
    {
        return tileX * tileY;
    }

    /// <summary>
    /// Returns the zero-based page of a one-based level: with 5x2 tiles, level 10 gives 9/10 = 0
    /// and level 11 gives 10/10 = 1.
    /// </summary>
    public int GetLevelPage(int nowlevel)
    {
        return Mathf.CeilToInt((nowlevel - 1)/GetPageCountPer());
    }

    public List<GameObject> MakeList(int number)
    {
        list.Clear();
        int count = 0;
        int pagecount = 0;
        // The loop bound is only a ceiling, since the loop returns once count reaches number, so
        // at least one tile is made even when number is zero or less.
        for (int y = 0; y < 1000000; y++)
        {
            GameObject item = GameObject.Instantiate(copyLevel);
            item.transform.SetParent(copyLevel.transform.parent);
            item.transform.localScale = copyLevel.transform.localScale;
            item.name = copyLevel.name + "_" + count; 
            list.Add(item);
            count++;
            if (number <= count)
            {
                FreashPosition();
                // The templates are destroyed after cloning, so a later call has nothing left to
                // copy.
                Destroy(copyLevel);
                Destroy(pagebg);
                return list;
            }
            else
            {
                if (pagebg != null)
                {
                    // A background is added on the first tile and after each full page: with 10
                    // per page that is at y = 0, 9, 19, but not when that tile is the last one.
                    if ((y + 1)/(tileX*tileY) == pagecount)
                    {
                        GameObject newPage = GameObject.Instantiate(pagebg);
                        newPage.transform.parent = pagebg.transform.parent;
                        newPage.transform.localScale = pagebg.transform.localScale;
                        newPage.name = pagebg.name + "_" + pagecount;

                        if (useYDir)
                            newPage.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, pagecount*pageDistance);
                        else
                            newPage.GetComponent<RectTransform>().anchoredPosition = new Vector2(pagecount * pageDistance, 0);
                        newPage.transform.GetComponent<RectTransform>().SetSiblingIndex(0);
                        pagecount++;
                    }
                }
            }
        }
        return list;
    }

    private void FreashPosition()
    {
        int levelcount = 0;
        // Index = page*perPage + row*tileX + column; with 5x2 tiles, index 12 is page 1, row 0,
        // column 2, placed at (pageDistance + 2*tileXDistance, 0) plus positionOffset.
        for (int y = 0; y < 1000000; y++)
        {
            for (int yy = 0; yy < tileY; yy++)
            {
                for (int xx = 0; xx < tileX; xx++)
                {
                    if (useYDir)
                    {
                        list[levelcount].GetComponent<RectTransform>().anchoredPosition =
                            new Vector2(tileXDistance*xx, pageDistance*y + tileYDistance*yy) + positionOffset;
                    }
                    else
                    {
                        list[levelcount].GetComponent<RectTransform>().anchoredPosition =
                            new Vector2(pageDistance*y + tileXDistance*xx, tileYDistance*yy) + positionOffset;
                    }
                    levelcount++;
                    if (levelcount >= list.Count)
                        return;
                }
            }
        }
    }

    private void Update()
    {
        // FreashPosition reads list[0] before any bounds check, so it must not run on an empty
        // list.
        if (list.Count == 0)
            return;
        if (freashPosition)
        {
            FreashPosition();
        }
    }
}

/*
 * Maintains a row of page-indicator images for a PromotScrollListPageSelect, one per page, with
 * the current page's image drawn in the "on" sprite or colour. Start supplies a fallback prefab
 * and parent, then FreshPointIndex creates and activates images through MakePoints and lays them
 * out with FreshPositions. Update can repeat both each frame when the always flags are set. All
 * data comes from polling scrollPageSelect.nowPage and maxPage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace PromotSystem
{
    public class PromotScrollListPagePoint : MonoBehaviour
    {

        public PromotScrollListPageSelect scrollPageSelect;
        /// <summary>
        /// When true, Update refreshes the on/off states every frame.
        /// </summary>
        public bool alwayFreshPointState = false;

        public bool spriteChangeState = true;
        public bool useNativeSize = true;
        public Sprite spriteOn;
        public Sprite spriteOff;

        public bool colorChangeState = false;
        public Color colorOn = Color.white;
        public Color colorOff = Color.white;

        /// <summary>
        /// When true, Update re-runs layout every frame.
        /// </summary>
        public bool alwaySetPointPosition = false;
        public bool setPointPosiiton = true;
        /// <summary>
        /// Overwritten by FreshPositions from the alignment; any inspector value is replaced.
        /// </summary>
        public Vector2 pointInitPosition = Vector2.zero;
        /// <summary>
        /// Spacing from one image to the next.
        /// </summary>
        public Vector2 pointOffset = Vector2.right * 50;
        /// <summary>
        /// Selects which part of the image row sits at the parent's origin.
        /// </summary>
        public TextAnchor positionAlignment = TextAnchor.MiddleCenter;

        public Image pointPrefab;
        public RectTransform pointParent;
        public List<Image> pointList = new List<Image>();
        /// <summary>
        /// A prefab is generated only when sprites change with native size. It takes its size from
        /// spriteOn and is created without a parent.
        /// </summary>
        void Start()
        {
            if (pointPrefab == null && spriteChangeState&& useNativeSize)
            {
                var imagePrefab = new GameObject("pointPrefab").AddComponent<Image>();
                imagePrefab.sprite = spriteOn;
                imagePrefab.SetNativeSize();

                pointPrefab = imagePrefab;
            }
            if (pointParent == null)
            {
                pointParent = this.transform as RectTransform;
            }

            // Forces a full rebuild and unconditional state writes on the first refresh.
            FreshPointIndex(true);
        }

        void Update()
        {
            if (alwayFreshPointState)
            {
                FreshPointIndex();
            }
            if (alwaySetPointPosition)
            {
                FreshPositions();
            }
        }

        [ContextMenu("FreshPointIndex")]
        public void FreshPointIndex()
        {
            FreshPointIndex(false);
        }

        /// <summary>
        /// With ignorePreState true, the images are rebuilt and every sprite and colour is
        /// rewritten. If an entry has been destroyed, it is skipped this pass and a forced rebuild
        /// afterwards prunes it.
        /// </summary>
        public void FreshPointIndex(bool ignorePreState)
        {
            if(scrollPageSelect==null)
            {
                return;
            }


            CheckPointCount(ignorePreState);

            bool checkPointCount = false;
            for (int index = 0; index < pointList.Count; index++)
            {
                if(pointList[index]!=null)
                {
                    SetPointState(pointList[index], index == (scrollPageSelect.nowPage), ignorePreState);
                }
                else
                {
                    checkPointCount = true;
                }
            }

            if(checkPointCount)
            {
                CheckPointCount(true);
            }
        }

        /// <summary>
        /// A single page needs no images, so a normal refresh rebuilds only when there are fewer
        /// images than pages beyond one. Example: maxPage 5 with 3 images triggers a rebuild to 5.
        /// maxPage 1 with 0 images does not. Extra images after maxPage shrinks stay until a forced
        /// rebuild.
        /// </summary>
        void CheckPointCount(bool ignorePreState)
        {
            int realMaxPageCount = scrollPageSelect.maxPage;
            if (realMaxPageCount == 1)
            {
                realMaxPageCount = 0;
            }

            if ((!ignorePreState) && pointList.Count < realMaxPageCount)
            {
                ignorePreState = true;
            }

            if (ignorePreState)
            {
                this.MakePoints<Image>(ref pointList, pointPrefab, pointParent, scrollPageSelect.maxPage);
                FreshPositions();
            }
        }
        /// <summary>
        /// Skips writes that would not change anything, unless forced. useNativeSize resizes the
        /// image to each newly set sprite.
        /// </summary>
        public void SetPointState(Image item, bool isOn, bool ignorePreState = false)
        {
            if (spriteChangeState)
            {
                var sprite = isOn ? spriteOn : spriteOff;
                if (ignorePreState || item.sprite != sprite)
                {
                    item.sprite = sprite;
                    if (useNativeSize)
                    {
                        item.SetNativeSize();
                    }
                }
            }
            if (colorChangeState)
            {
                var color = isOn ? colorOn : colorOff;
                if (ignorePreState || item.color != color)
                {
                    item.color = color;
                }
            }
        }

        [ContextMenu("FreshPositions")]
        public void FreshPositions()
        {
            if (scrollPageSelect == null || !setPointPosiiton)
            {
                return;
            }

            var totalOffset = pointOffset * (scrollPageSelect.maxPage - 1);
            if (positionAlignment == TextAnchor.UpperCenter || positionAlignment == TextAnchor.UpperLeft || positionAlignment == TextAnchor.UpperRight)
            {
                pointInitPosition.y = -totalOffset.y;
            }
            else if (positionAlignment == TextAnchor.MiddleCenter || positionAlignment == TextAnchor.MiddleLeft || positionAlignment == TextAnchor.MiddleRight)
            {
                pointInitPosition.y = -totalOffset.y / 2;
            }
            else
            {
                pointInitPosition.y = 0;
            }

            if (positionAlignment == TextAnchor.UpperLeft || positionAlignment == TextAnchor.MiddleLeft || positionAlignment == TextAnchor.LowerLeft)
            {
                pointInitPosition.x = 0;
            }
            else if (positionAlignment == TextAnchor.UpperCenter || positionAlignment == TextAnchor.MiddleCenter || positionAlignment == TextAnchor.LowerCenter)
            {
                pointInitPosition.x = -totalOffset.x / 2;
            }
            else
            {
                pointInitPosition.x = -totalOffset.x;
            }

            for(int index = 0; index < pointList.Count; index++)
            {
                if (pointList[index] != null)
                {
                    pointList[index].rectTransform.anchoredPosition = pointInitPosition + pointOffset * index;
                }
            }
            
        }

        /// <summary>
        /// Prunes destroyed entries and clones the prefab until there are count items. The first
        /// count items are activated and the rest deactivated; extras are never destroyed. prefab
        /// may be null only when no items are missing.
        /// </summary>
        public List<T> MakePoints<T>(ref List<T> list, T prefab, Transform itemParent, int count) where T : Component
        {
            if (list == null)
            {
                list = new List<T>();
            }
            for (int index = 0; index < list.Count; index++)
            {
                if (list[index] == null)
                {
                    list.RemoveAt(index);
                    // Steps back after RemoveAt so the entry that moved into this index is not
                    // skipped.
                    index--;
                }
            }
            if (list.Count < count)
            {
                // The prefab is activated so that clones start active.
                PromotDetailFillItem.SetActive(prefab.gameObject, true);
                prefab.gameObject.SetActive(true);
                for (int index = 0; index < count; index++)
                {
                    if (list.Count <= index)
                    {
                        T item = GameObject.Instantiate(prefab);
                        if (item.transform.parent != itemParent)
                        {
                            // SetParent keeps world transform by default, so the scale is then
                            // reset to the prefab's local scale.
                            item.transform.SetParent(itemParent);
                        }
                        item.transform.localScale = prefab.transform.localScale;
                        list.Add(item);
                    }
                }
            }
            if (prefab != null && prefab.transform.parent != null && prefab.gameObject.activeSelf)
            {
                // A template prefab that sits in the hierarchy under a parent is hidden, so it
                // does not appear as an extra image.
                prefab.gameObject.SetActive(false);
            }

            for (int index = 0; index < list.Count; index++)
            {
                bool active = index < count;
                if (list[index].gameObject.activeSelf != active)
                {
                    list[index].gameObject.SetActive(active);
                }
            }
            return list;
        }
    }
}

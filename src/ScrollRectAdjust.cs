/*
 * Watches a ScrollRect every frame and fires requestMoreContensEvent once the content has been
 * pulled past its far end by more than minOutRangeOffset for longer than minOutRangeDuration. It
 * fires again only after the content returns inside its range. The same Update also fades an
 * optional scrollbar CanvasGroup after a countdown that callers restart with
 * ResetAutoHideTimeLeft. The static helpers find the anchoredPosition range content can occupy,
 * size a content rect to fit a layout group's elements, and map an element index to a normalized
 * scroll position.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;
using System;

public class ScrollRectAdjust : MonoBehaviour 
{
    public ScrollRect scrollRect = null;

    public RectTransform scrollRectRectTransform = null;

    public RectTransform contentRectTransform = null;

    /// <summary>
    /// Invoked from InvokeRequestMoreContensEvent, which Update calls once per out-of-range
    /// episode.
    /// </summary>
    public UnityEvent requestMoreContensEvent = new UnityEvent();

    /// <summary>
    /// Blocks repeated invocations while the content stays out of range; Update clears it when the
    /// content is back in range.
    /// </summary>
    private bool hasSendEvent = false;

    [Header("Position Range")]
    public bool inOutRangeState = false;
    /// <summary>
    /// Seconds, measured in unscaled time, that the content must stay out of range before the event
    /// fires.
    /// </summary>
    public float minOutRangeDuration = 0.5f;
    /// <summary>
    /// How far past the end of its range, in anchoredPosition units, the content must be before it
    /// counts as out of range.
    /// </summary>
    public float minOutRangeOffset = 10f;
    private Vector2 scrollRectSize = Vector2.zero;
    private Vector2 contentSize = Vector2.zero;
    private Vector2 contentSizeOffset = Vector2.zero;
    /// <summary>
    /// Min and max anchoredPosition per axis, recomputed on every CheckOutRange call; serialized so
    /// the Inspector shows them.
    /// </summary>
    [SerializeField]private Vector2 contentHorizontalPositionRange = Vector2.zero;
    [SerializeField]private Vector2 contentVerticalPositionRange = Vector2.zero;
    [SerializeField]private Vector2 currentContentPosition = Vector2.zero;
    /// <summary>
    /// Filled only through the ref arguments of GetPositionRange.
    /// </summary>
    private Vector2 anchorPositionOffset = Vector2.zero;
    private Vector2 pivotPositionOffset = Vector2.zero;

    private float currentOutRangeRangeTime = 0f;
    /// <summary>
    /// Counts down to zero; the scrollbar stays fully visible while more than autoHideFadeTime
    /// remains, then fades.
    /// </summary>
    private float autoHideScrollIntervalTimeLeft = 0f;
    [Header("Auto Hide Scroll Bar")]
    [SerializeField]private float autoHideFadeTime = 1f;
    [SerializeField]private float autoHideScrollInterval = 5f;
    [SerializeField] private CanvasGroup autoHideScrollbarCanvasGroup = null;

    public void InvokeRequestMoreContensEvent()
    {
        hasSendEvent = true;
        requestMoreContensEvent.Invoke();
    }

    public void ResetAutoHideTimeLeft()
    {
        autoHideScrollIntervalTimeLeft = autoHideScrollInterval;
    }

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor, so references get
    /// filled in automatically.
    /// </summary>
    public void Reset() {
        GetItems();
    }

    [ContextMenu("GetItems")]
    private void GetItems()
    {
        if (scrollRect == null)
        {
            scrollRect = gameObject.GetComponent<ScrollRect>();
        }

        if (scrollRect != null)
        {
            // If either transform is missing, both are overwritten from the ScrollRect and its
            // content.
            if (scrollRectRectTransform == null || contentRectTransform == null)
            {
                scrollRectRectTransform = scrollRect.GetComponent<RectTransform>();
                contentRectTransform = scrollRect.content;
            }
        }
    }

    void Start() {
        
    }

    void Update() {
       
        // Runs before the null check so the scrollbar fade works even without a ScrollRect.
        CheckAutoHideScrollBar();

        if (scrollRect == null)
            return;

        currentContentPosition = scrollRect.content.anchoredPosition;

        inOutRangeState = CheckOutRange();
        if (inOutRangeState)
        {
            // Unscaled time keeps the delay independent of Time.timeScale, so it still counts
            // while the game is paused.
            currentOutRangeRangeTime += Time.unscaledDeltaTime;
            if (!hasSendEvent)
            {
                if (currentOutRangeRangeTime > minOutRangeDuration)
                {
                    InvokeRequestMoreContensEvent();
                }
            }
        }
        else
        {
            // Coming back inside the range re-arms the event and restarts the timer.
            hasSendEvent = false;
            currentOutRangeRangeTime = 0f;
        }
    }

    private void CheckAutoHideScrollBar() 
    {
        if (autoHideScrollbarCanvasGroup != null)
        {
            if (autoHideScrollIntervalTimeLeft > 0)
            {
                autoHideScrollIntervalTimeLeft -= Time.unscaledDeltaTime;
                if (autoHideScrollIntervalTimeLeft > autoHideFadeTime)
                {
                    autoHideScrollbarCanvasGroup.alpha = 1;
                }
                else
                {
                    if (autoHideFadeTime <= 0)
                    {
                        autoHideScrollbarCanvasGroup.alpha = 0;
                    }
                    else
                    {
                        // Linear fade over the last autoHideFadeTime seconds. With interval 5 and
                        // fade 1, alpha stays 1 for four seconds, then is 0.5 when 0.5 seconds
                        // remain. Max clamps the final negative remainder, so the bar ends at
                        // exactly 0 and is then left alone.
                        autoHideScrollbarCanvasGroup.alpha = Mathf.Lerp(0, 1, Mathf.Max(0,autoHideScrollIntervalTimeLeft / autoHideFadeTime));
                    }
                }
            }
        }
    }

    public bool CheckOutRange()
    {
        bool result = false;

        scrollRectSize = scrollRectRectTransform.rect.size;
        contentSize = contentRectTransform.rect.size;
        contentSizeOffset = contentSize - scrollRectSize;

        currentContentPosition = scrollRect.content.anchoredPosition;

        // The horizontal axis tests the minimum bound (content dragged left past its right end)
        // and the vertical axis tests the maximum bound (content dragged up past its bottom).
        // Overscroll at the start of either axis is never reported.
        if (scrollRect.horizontal)
        {
            if (CheckAnchorPositionRange(ref contentHorizontalPositionRange, ref contentSizeOffset.x,ref anchorPositionOffset.x,ref pivotPositionOffset.x, currentContentPosition.x, minOutRangeOffset,
                true, scrollRectSize.x, contentSize.x, contentRectTransform.anchorMin.x, contentRectTransform.anchorMax.x, contentRectTransform.pivot.x))
            {
                result = true;
            }
        }

        if (scrollRect.vertical)
        {
            if (CheckAnchorPositionRange(ref contentVerticalPositionRange,ref contentSizeOffset.y,ref anchorPositionOffset.y,ref pivotPositionOffset.y, currentContentPosition.y, minOutRangeOffset,
                false, scrollRectSize.y, contentSize.y, contentRectTransform.anchorMin.y, contentRectTransform.anchorMax.y, contentRectTransform.pivot.y))
            {
                result = true;
            }
        }
        return result;
    }

    public static bool CheckAnchorPositionRange(ref Vector2 range,ref float freeMoveSizeOffset, ref float anchorPositionOffset,ref float pivotPositionOffset, float currentPosition, float maxOffset, bool checkMinRange,
        float scrollRectSizeValue,float contentSizeValue,float contentAnchorMin,float contentAnchorMax,float contentPivot)
    {
        // Refreshes range and the three ref outputs before comparing, so callers get the bounds as
        // a side effect.
        GetPositionRange(ref range,ref freeMoveSizeOffset,ref anchorPositionOffset,ref pivotPositionOffset, scrollRectSizeValue, contentSizeValue, contentAnchorMin, contentAnchorMax, contentPivot);

        if (checkMinRange)
        {
            return range.x - currentPosition > maxOffset;
        }
        else
        {
            return currentPosition - range.y > maxOffset;
        }
    }

    /// <summary>
    /// Convenience overload that reads sizes, anchors and pivot for one axis from the transforms
    /// and discards the intermediate offsets.
    /// </summary>
    public static void GetPositionRange(ref Vector2 range,RectTransform scrollRect, RectTransform scrollContent, RectTransform.Axis axis)
    {
        float scrollRectSizeValue = GetVectorAxisValue(axis, scrollRect.rect.size);
        float contentSizeValue = GetVectorAxisValue(axis, scrollContent.rect.size);
        float contentAnchorMin = GetVectorAxisValue(axis, scrollContent.anchorMin);
        float contentAnchorMax = GetVectorAxisValue(axis, scrollContent.anchorMax);
        float contentPivot = GetVectorAxisValue(axis, scrollContent.pivot);

        float freeMoveSizeOffset = 0;
        float anchorPositionOffset = 0;
        float pivotPositionOffset = 0;
        GetPositionRange(ref range,ref freeMoveSizeOffset,ref anchorPositionOffset,ref pivotPositionOffset, scrollRectSizeValue, contentSizeValue, contentAnchorMin, contentAnchorMax, contentPivot);
    }

    public static void GetPositionRange(ref Vector2 range,ref float freeMoveSizeOffset,ref float anchorPositionOffset,ref float pivotPositionOffset, float scrollRectSizeValue, float contentSizeValue, float contentAnchorMin, float contentAnchorMax, float contentPivot)
    {
        // The distance the content can travel is how much larger it is than the viewport; content
        // smaller than the viewport cannot move, so the range collapses to a single point.
        freeMoveSizeOffset = (contentSizeValue - scrollRectSizeValue);
        if (freeMoveSizeOffset < 0)
            freeMoveSizeOffset = 0;
        range.x = -freeMoveSizeOffset/2;
        range.y = freeMoveSizeOffset/2;

        // The range starts centred on zero and is shifted by where the anchors and pivot place the
        // content. Example: viewport 400, content 1000, vertical anchors and pivot all 1. Free
        // travel is 600, giving -300..300. The anchor shift is 400*(0.5-1) = -200 and the pivot
        // shift is 1000*0.5 = 500. The final range is 0..600: 0 shows the top, and 600 shows the
        // bottom.
        anchorPositionOffset = scrollRectSizeValue * ((1 - contentPivot) * (0.5f - contentAnchorMin) + contentPivot * (0.5f - contentAnchorMax));
        pivotPositionOffset = contentSizeValue * (contentPivot - 0.5f);

        range += Vector2.one * (anchorPositionOffset + pivotPositionOffset);
    }

    public static float CaculateLayoutSize(int elementCount, LayoutGroup layoutGroup, LayoutElement layoutElementPreset, ScrollRect scrollRect, float additionLayoutSize = 0)
    {
        RectTransform.Axis axis = GetScrollRectDirectionAxis(scrollRect);
        // A ScrollRect that scrolls on both axes or neither has no single layout axis, so no size
        // is computed and nothing is resized.
        if (scrollRect.horizontal == scrollRect.vertical)
        {
            return 0;
        }
        // Passes the ScrollRect's own rect as the show area, so the content is never made smaller
        // than the viewport.
        return CaculateLayoutSize(elementCount, layoutGroup, layoutElementPreset, axis, scrollRect.content, additionLayoutSize, scrollRect.transform as RectTransform);
    }

    public static float CaculateLayoutSize(int elementCount, LayoutGroup layoutGroup, LayoutElement layoutElementPreset, RectTransform.Axis axis, RectTransform contentRect = null, float additionLayoutSize = 0, RectTransform limitShowAreaRect = null)
    {
        float result = 0;
        if (layoutGroup == null)
        {
            Debug.LogError("target layoutGroup is null.  " + Time.realtimeSinceStartup);
            return result;
        }

        if (layoutGroup is GridLayoutGroup)
        {
            GridLayoutGroup gridLayoutGroup = layoutGroup as GridLayoutGroup;
            // A preset's min width and height override the grid's cell size; GetMinLayoutSize then
            // writes the chosen size back into the grid.
            Vector2 cellSize = (layoutElementPreset != null) ? (new Vector2(layoutElementPreset.minWidth, layoutElementPreset.minHeight)) : gridLayoutGroup.cellSize;
            result = GetMinLayoutSize(elementCount, cellSize, gridLayoutGroup, axis, additionLayoutSize);
        }
        else
        {
            if (layoutElementPreset == null)
            {
                Debug.LogError("target layoutElementPreset is null.  " + Time.realtimeSinceStartup);
                return result;
            }
            // Non-grid groups need the preset because the element length along the axis comes only
            // from its minWidth or minHeight.
            HorizontalOrVerticalLayoutGroup horizontalOrVerticalLayoutGroup = layoutGroup as HorizontalOrVerticalLayoutGroup;
            float elementSize = GetElementSizeValue(axis, layoutElementPreset);
            float layoutPadding = GetPaddingValue(horizontalOrVerticalLayoutGroup, axis);
            result = GetMinLayoutSize(elementCount, elementSize, horizontalOrVerticalLayoutGroup.spacing, layoutPadding + additionLayoutSize);
        }

        if (limitShowAreaRect)
        {
            Vector2 showAreaSize = limitShowAreaRect.rect.size;
            float showAreaSizeValue = GetVectorAxisValue(axis, showAreaSize);
            if (result < showAreaSizeValue)
            {
                result = showAreaSizeValue;
            }
        }
        if (contentRect != null)
        {
            // Resizes the content along the scroll axis only, keeping its anchors, so the
            // ScrollRect's scroll extent matches the computed size.
            contentRect.SetSizeWithCurrentAnchors(axis, result);
        }
        return result;
    }

    private static float GetMinLayoutSize(int elementCount, Vector2 cellSize, GridLayoutGroup gridLayoutGroup, RectTransform.Axis axis, float additionLayoutSize = 0)
    {
        Vector2 layoutSize = (gridLayoutGroup.transform as RectTransform).rect.size;

        gridLayoutGroup.cellSize = cellSize;
        RectTransform.Axis freeAxis = (axis == RectTransform.Axis.Horizontal) ? RectTransform.Axis.Vertical : RectTransform.Axis.Horizontal;
        float freeAxisCellSize = GetVectorAxisValue(freeAxis, cellSize);
        float freeAxisSpacingSize = GetVectorAxisValue(freeAxis, gridLayoutGroup.spacing);

        float freeLayoutValue = GetVectorAxisValue(freeAxis, layoutSize);
        float freeAxisPadding = GetPaddingValue(gridLayoutGroup, freeAxis);
        // Counts how many cells fit across the non-scrolling axis. Example: width 500, padding 20,
        // cell 100, spacing 10 gives floor(490/110) = 4. At least one fits, as in the grid itself.
        int maxElementCount = Mathf.Max(1, GetMaxElementCount(freeLayoutValue, freeAxisCellSize, freeAxisSpacingSize, freeAxisPadding));

        float axisSize = GetVectorAxisValue(axis, cellSize);
        float axisSpacing = GetVectorAxisValue(axis, gridLayoutGroup.spacing);
        float axisPadding = GetPaddingValue(gridLayoutGroup, axis);
        // The number of rows along the scroll axis is the element count divided by cells per row,
        // rounded up. Example: 10 elements, 4 per row, cell 100, spacing 10, padding 20 gives 3
        // rows and a size of 3*100 + 2*10 + 20 = 340.
        return GetMinLayoutSize(Mathf.CeilToInt(1f * elementCount / maxElementCount), axisSize, axisSpacing, axisPadding + additionLayoutSize);
    }

    public static float GetMinLayoutSize(int elementCount, float elementSize, float elementSpace, float layoutPadding)
    {
        // Elements plus one gap between each neighbouring pair, plus padding. Example: 5 elements
        // of 100 with spacing 10 and padding 20 gives 540.
        return elementCount * elementSize + elementSpace * (elementCount - 1) + layoutPadding;
    }

    public static int GetMaxElementCount(float layoutSize, float elementSize, float elementSpace, float layoutPadding)
    {
        // Inverts GetMinLayoutSize: adding one spacing to the free length accounts for there being
        // one fewer gap than elements.
        return Mathf.FloorToInt((layoutSize - layoutPadding + elementSpace) / (elementSize + elementSpace));
    }

    public static float GetPaddingValue(LayoutGroup layoutGroup, RectTransform.Axis axis)
    {
        if (axis == RectTransform.Axis.Horizontal)
        {
            return layoutGroup.padding.left + layoutGroup.padding.right;
        }
        else
        {
            return layoutGroup.padding.top + layoutGroup.padding.bottom;
        }
    }

    public static float GetVectorAxisValue(RectTransform.Axis axis, Vector2 vectorValue)
    {
        if (axis == RectTransform.Axis.Horizontal)
        {
            return vectorValue.x;
        }
        else
        {
            return vectorValue.y;
        }
    }

    public static float GetElementSizeValue(RectTransform.Axis axis, LayoutElement layoutElementPreset)
    {
        if (layoutElementPreset == null)
            return 0;

        if (axis == RectTransform.Axis.Horizontal)
        {
            return layoutElementPreset.minWidth;
        }
        else
        {
            return layoutElementPreset.minHeight;
        }
    }

    public static RectTransform.Axis GetScrollRectDirectionAxis(ScrollRect scrollRect)
    {
        // Horizontal wins when set; if both or neither axis is enabled, the error is logged but an
        // axis is still returned.
        RectTransform.Axis axis = scrollRect.horizontal ? RectTransform.Axis.Horizontal : RectTransform.Axis.Vertical;
        if (scrollRect.horizontal == scrollRect.vertical)
        {
            Debug.LogError(scrollRect.gameObject.name + "-> Unknow scroll Direction " + Time.realtimeSinceStartup, scrollRect.gameObject);
        }

        return axis;
    }

    public static float CacualteNormalizedPosition(int elementIndex, int totalElementCount, int singleLineElementCount)
    {
        int lineCount = Mathf.CeilToInt(totalElementCount * 1.0f / singleLineElementCount);
        float currentLine = Mathf.CeilToInt((elementIndex + 1) * 1.0f / singleLineElementCount);

        if (currentLine < lineCount / 2)
        {
            currentLine = currentLine - 1;
        }

        return Mathf.Clamp(currentLine / lineCount, 0, 1);
    }
}

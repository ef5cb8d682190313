/*
 * Runs an automatic action after the screen has gone untouched for a while: it steps a page
 * selector or tweens a ScrollRect's content by one element, then invokes a UnityEvent. Each Update
 * counts touches (mouse buttons in the editor). Any touch restarts the countdown, and once it
 * drops below zero TriggerAutoAction fires and rearms it with the repeat interval. At either end
 * the motion wraps to the other end or reverses direction, depending on moveLoopType. Reset, or
 * the context menu, finds the target in the children and derives the per-step scroll distance from
 * the content's layout group.
 */
using UnityEngine;
using UnityEngine.UI;
using PromotSystem;
using System;
using DG.Tweening;

public class EmptyTouchAutoActionDeal : MonoBehaviour
{
    /// <summary>
    /// Optional UI Text that FreshTestInfo fills each frame with the timer state.
    /// </summary>
    public Text testInfo;

    #region 通用设置
    [Header("Action Common Infos")]
    public int moveDirection = 1;

    /// <summary>
    /// Selects unscaled frame time for the countdowns and unscaled updates for the scroll tween, so
    /// both keep running when Time.timeScale is 0.
    /// </summary>
    public bool ignoreTimeScale = true;
    /// <summary>
    /// Wait after the last touch before the first action. A value of 0 or less falls back to
    /// actionIntervalAfterPreAction.
    /// </summary>
    public float actionIntervalAfterPointUp = 2;
    public float actionIntervalAfterPreAction = 1;
    [SerializeField]
    private float nextActionTimeLeft = -1;
    public float detectTouchDelay;
    [SerializeField]
    private float detectTouchDelayLeft;

    /// <summary>
    /// In the editor each held left or right mouse button counts as one touch (0 to 2); on a device
    /// this is Input.touchCount.
    /// </summary>
    public static int currentScreenTouchCount {
        get {
            int touchCount = 0;
            if (Application.isEditor) {
                if (Input.GetMouseButton(0)) {
                    touchCount += 1;
                }
                if (Input.GetMouseButton(1)) {
                    touchCount += 1;
                }
            } else {
                touchCount = Input.touchCount;
            }
            return touchCount;
        }
    }

    public float deltaTime {
        get {
            if (!ignoreTimeScale) {
                return Time.deltaTime;
            }
            return Time.unscaledDeltaTime;
        }
    }

    #region 自定义操作
    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public LoopType moveLoopType;

    /// <summary>
    /// Invoked after both the page step and the scroll step have been attempted, on every auto
    /// action.
    /// </summary>
    public UnityEngine.Events.UnityEvent addtionActionAfterAutoAction = new UnityEngine.Events.UnityEvent();

    #region 通用属性
    private void Reset()
    {
        CheckPageSelectOrScrollItemInfo();
    }

    [ContextMenu("CheckPageSelectOrScrollItemInfo")]
    private void CheckPageSelectOrScrollItemInfo()
    {
        // A page selector takes precedence: the ScrollRect is looked up only when no
        // PromotScrollListPageSelect is found.
        pageSelect = this.GetComponentInChildren<PromotScrollListPageSelect>();
        if (pageSelect == null)
        {
            scrollRect = this.GetComponentInChildren<ScrollRect>();

            if (scrollRect != null)
            {
                scrollAxis = ScrollRectAdjust.GetScrollRectDirectionAxis(scrollRect);
                var cLayout = scrollRect.content.GetComponent<LayoutGroup>();
                if (cLayout is GridLayoutGroup)
                {
                   
                    var gridLayout = cLayout as GridLayoutGroup;
                    // A grid steps by one cell plus spacing along the scroll axis, truncated to
                    // int; for example, cell height 200 plus spacing 10 gives 210.
                    elementOffset = (int)ScrollRectAdjust.GetVectorAxisValue(scrollAxis, (gridLayout.cellSize + gridLayout.spacing));
                }
                else if (cLayout is HorizontalOrVerticalLayoutGroup)
                {
                    var vhLayout = cLayout as HorizontalOrVerticalLayoutGroup;
                    // Without a grid, the step is spacing plus the first child's size. If there is
                    // no child or no layout group, elementOffset keeps its previous value (100 by
                    // default).
                    RectTransform firstShowObject = scrollRect.content.childCount > 0 ? scrollRect.content.GetChild(0) as RectTransform : null;
                    if (firstShowObject != null)
                    {
                        var layoutElement = firstShowObject.GetComponent<LayoutElement>();
                        if(layoutElement != null)
                        {
                            elementOffset = (int)(vhLayout.spacing + ScrollRectAdjust.GetElementSizeValue(scrollAxis, layoutElement));
                        }
                        else
                        {
                            elementOffset = (int)(vhLayout.spacing + ScrollRectAdjust.GetVectorAxisValue(scrollAxis, firstShowObject.rect.size));
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region 自动生命周期
    void Start()
    {
        detectTouchDelayLeft = detectTouchDelay;
        // With the defaults (2 and 1) the first action fires 2 seconds after start.
        nextActionTimeLeft = actionIntervalAfterPointUp > 0 ? actionIntervalAfterPointUp : actionIntervalAfterPreAction;
    }


    void Update()
    {
        CheckTimeValues();
        FreshTestInfo();
    }

    public void CheckTimeValues()
    {
        // This delay only counts down and is shown in the debug text; nothing else reads it.
        if (detectTouchDelayLeft > 0)
        {
            detectTouchDelayLeft -= deltaTime;
        }
        if (currentScreenTouchCount > 0)
        {
            // While anything is held, the countdown is pinned at the after-release wait, so the
            // action can only fire once every touch has been lifted for that long.
            nextActionTimeLeft = actionIntervalAfterPointUp > 0 ? actionIntervalAfterPointUp : actionIntervalAfterPreAction;
            return;
        }

        // Example: after a 2 s wait, the action fires on the first frame where the timer goes
        // below zero; TriggerAutoAction then sets it to 1, so actions repeat every second while
        // untouched.
        nextActionTimeLeft -= deltaTime;
        if (nextActionTimeLeft < 0)
        {
            TriggerAutoAction();
        }
    }

    public void TriggerAutoAction()
    {
        // The countdown is rearmed before the scroll step because that step caps its tween
        // duration by nextActionTimeLeft, which keeps each tween shorter than the gap to the next
        // action.
        nextActionTimeLeft = actionIntervalAfterPreAction;
        CheckTriggePageStepAction();
        CheckTriggerScrollRectScrollContent();
        addtionActionAfterAutoAction.Invoke();
    }

    #endregion

    #region 翻书功能操作相关
    void CheckTriggePageStepAction()
    {
        if (pageSelect == null)
        {
            return;
        }
        // At the end in the current direction: Restart jumps to the opposite end (page 0 goes to
        // maxPage - 1, any other end page goes to 0), and Yoyo reverses direction and steps once.
        if ((moveDirection == 1 && pageSelect.nowPage >= pageSelect.maxPage - 1) ||
            (moveDirection == -1 && pageSelect.nowPage == 0))
        {
           if (moveLoopType == LoopType.Restart)
            {
                pageSelect.SetAndClampNowPageIndex(pageSelect.nowPage == 0 ? pageSelect.maxPage - 1 : 0);
            }else
            {
                moveDirection *= -1;
                pageSelect.PageStep(moveDirection);
            }
            return;
        }
        pageSelect.PageStep(moveDirection);
    }
    #endregion

    #region 滚动条类操作

    /// <summary>
    /// Distance in content units that the content moves per action, along scrollAxis.
    /// </summary>
    public int elementOffset = 100;
    public float scrollContentTweenDuration = 0.5f;
    [SerializeField,ReadOnly]
    Vector2 contentPositionRange = Vector2.zero;
    /// <summary>
    /// When set, the range is recomputed before every step, for content whose size changes at
    /// runtime.
    /// </summary>
    public bool alwayCaculatePositionRange;


    public void CaculateScrollRectContentPositionRange()
    {
        // Re-reads the axis as well, so the range and the axis stay consistent even if the
        // ScrollRect has changed since Reset.
        scrollAxis = ScrollRectAdjust.GetScrollRectDirectionAxis(scrollRect);
        ScrollRectAdjust.GetPositionRange(ref contentPositionRange, scrollRect.transform as RectTransform,
             scrollRect.content, scrollAxis);
    }


    void CheckTriggerScrollRectScrollContent()
    {
        if (scrollRect == null)
        {
            return;
        }
        // A range that is genuinely (0, 0) cannot be told apart from not computed, so it is
        // recomputed on every action.
        if (alwayCaculatePositionRange || contentPositionRange == Vector2.zero)
        {
            CaculateScrollRectContentPositionRange();
        }

        if(preTweener != null)
        {
            // Completing the running tween snaps the content to its target first, so the next step
            // starts from a whole-element position and not from mid-tween.
            preTweener.Complete();
            preTweener = null;
        }
        float orginOffsetValue = ScrollRectAdjust.GetVectorAxisValue(scrollAxis, scrollRect.content.anchoredPosition);
        float targetOffsetValue = orginOffsetValue;
        // Example with range (-500, 0), step 210 and direction 1 at position 0: this counts as the
        // end. Yoyo flips to -1 and targets -210, while Restart jumps to -500 instead.
        if ((moveDirection == 1 && orginOffsetValue >= contentPositionRange.y) ||
            (moveDirection == -1 && orginOffsetValue <= contentPositionRange.x))
        {
            if (moveLoopType == LoopType.Restart)
            {
                if (orginOffsetValue <= contentPositionRange.x)
                {
                    targetOffsetValue = contentPositionRange.y;
                }
                else
                {
                    targetOffsetValue = contentPositionRange.x;
                }

            }
            else
            {
                moveDirection *= -1;
                targetOffsetValue = orginOffsetValue + moveDirection * elementOffset;
            }
        }
        else
        {
            targetOffsetValue = orginOffsetValue + moveDirection * elementOffset;
        }
        // Keeps the last partial step inside the range; for example, -400 minus 210 = -610 is
        // clamped to -500.
        targetOffsetValue = Mathf.Clamp(targetOffsetValue, contentPositionRange.x, contentPositionRange.y);

        // If the repeat interval is shorter than scrollContentTweenDuration, the tween is
        // shortened to fit it; an interval of 0 makes the move instant.
        float tweenDuration = Mathf.Min(scrollContentTweenDuration, nextActionTimeLeft);
        if (scrollAxis == RectTransform.Axis.Horizontal)
         {
            // Tweens only the one anchored-position component on the scroll axis, so the other
            // component keeps its value.
            preTweener = scrollRect.content.DOAnchorPosX(targetOffsetValue, tweenDuration).SetUpdate(ignoreTimeScale);    
        }
        else
        {
            preTweener = scrollRect.content.DOAnchorPosY(targetOffsetValue, tweenDuration).SetUpdate(ignoreTimeScale);
        }
    }

    #endregion
    #endregion
    #endregion

    #region 翻书功能操作相关
    //翻页控件
    [Header("pageSelect Type Action Info")]
    public PromotScrollListPageSelect pageSelect;

    #endregion

    #region 滚动条类操作相关
    [Header("ScrollRect Type Action Info")]
    public ScrollRect scrollRect;
    [SerializeField]
    [ReadOnly]
    RectTransform.Axis scrollAxis;
    #endregion

    #region  需要辅助的UI
    public void FreshTestInfo()
    {
        if(testInfo != null)
        {
            testInfo.text = string.Format("{0} -> TouchDelay {1} -> DelayLeft {2:f1} -> AfterPointUp {3}\n-> actionInterval {4} -> nextTimeLeft {5:f1}, Count1 {6}", this.gameObject.name, detectTouchDelay, detectTouchDelayLeft,
                actionIntervalAfterPointUp, actionIntervalAfterPreAction, nextActionTimeLeft, currentScreenTouchCount); 
        }
    }
    #endregion
    /// <summary>
    /// Last scroll tween; it is kept so the next action can complete it before reading the content
    /// position.
    /// </summary>
    DG.Tweening.Tweener preTweener;
}

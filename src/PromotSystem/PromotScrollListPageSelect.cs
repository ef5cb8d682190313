/*
 * Turns a single-axis ScrollRect into a paged scroller. Dragging moves the content freely; when
 * released, the content eases with SmoothDamp toward nowPage * pageOffset. Positions are read and
 * written along one axis through Getter and Setter, relative to the content position recorded at
 * Init. The page count is recomputed each frame from scrollList.infos and pageElementCount. A
 * short, quick drag that does not cross half a page still steps one page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;
namespace PromotSystem
{
    public class PromotScrollListPageSelect : MonoBehaviour, IDragHandler, IEndDragHandler
    {

        public PromotScrollList scrollList;

        public UnityEvent pageChangeEvent = new UnityEvent();

        [ContextMenu("TriggerPageChangeEvent")]
        public void TriggerPageChangeEvent()
        {
            if (pageChangeEvent != null)
            {
                pageChangeEvent.Invoke();
            }
        }
        [SerializeField]
        ScrollRect _scrollRect;
        /// <summary>
        /// Follows scrollList.scrollRect when scrollList is set; otherwise uses the serialized
        /// reference.
        /// </summary>
        public ScrollRect scrollRect
        {
            get
            {
                if (scrollList)
                {
                    if (_scrollRect == null || _scrollRect != scrollList.scrollRect)
                    {
                        _scrollRect = scrollList.scrollRect;
                    }
                }
                return _scrollRect;
            }
        }
        /// <summary>
        /// 每页元素数目 
        /// </summary>
        public int pageElementCount = 1;
        [SerializeField]
        int _nowPage;
        /// <summary>
        /// The setter fires pageChangeEvent even when the page is unchanged, so it fires every
        /// frame while dragging.
        /// </summary>
        public int nowPage
        {
            get
            {
                return _nowPage;
            }
            private set
            {
                if (_nowPage != value)
                {
                    _nowPage = value;
                }
                TriggerPageChangeEvent();
            }
        }
        public int _maxPage = 5;
        /// <summary>
        /// Values below 1 become 1. A change re-clamps nowPage; for example, going from 5 pages to
        /// 3 while on page 4 moves to page 2.
        /// </summary>
        public int maxPage
        {
            get
            {
                return _maxPage;
            }
            set
            {
                if (_maxPage != value)
                {
                    if (value < 1)
                    {
                        value = 1;
                    }
                    _maxPage = value;

                    SetAndClampNowPageIndex(nowPage);
                }
            }
        }
        /// <summary>
        /// 页面距离
        /// </summary>
        public float pageOffset = 100;
        /// <summary>
        /// 是否在拖拽状态中
        /// </summary>
        public bool dragging = false;
        public float smoothTime = 0.2f;
        /// <summary>
        /// Set while dragging or still easing toward a page, and cleared once the position exactly
        /// matches the page value.
        /// </summary>
        [SerializeField] //是否在微调停靠状态中
        bool _inSnapingPosition = false;
        public bool inSnapingPosition
        {
            get
            {
                return _inSnapingPosition;
            }
            private set
            {
                _inSnapingPosition = value;
            }
        }

        /// <summary>
        /// SmoothDamp velocity, kept across frames so the easing stays continuous.
        /// </summary>
        float velocity = 0; // 停靠微调速度

        /// <summary>
        /// Both directions stay +1 in this code. They scale the page delta and the content delta
        /// taken from a drag.
        /// </summary>
        int moveOffsetPageDirection = +1;
        int moveOffsetValueDirection = +1;

        float moveOffset = 0;
        public float quickPageStepDuration = 0.25f;
        public float quickPageStepMinOffset = 30;

        /// <summary>
        /// Drag baseline: content position, elapsed drag time and page when the drag began.
        /// </summary>
        float oldPagePosition = 0;
        float nowPointDownTime = 0;
        int oldPage = 0;

        float GetMoveOffset()
        {
            return Getter - oldPagePosition;
        }

        bool inited = false;
        float initOffset = 0;
        float oldValue = 0;
        float tempTargetValue = 0;
        float _nowValue = 0;
        /// <summary>
        /// Position relative to initOffset, so page 0 is wherever the content sat at Init. Access
        /// calls Init, so it works before Start.
        /// </summary>
        float nowValue
        {
            get
            {
                Init();
                _nowValue = Getter - initOffset;
                return _nowValue;
            }
            set
            {
                Init();
                _nowValue = value;
                value += initOffset;
                Setter = value;
            }
        }

        void Start()
        {
            Init();
        }

        /// <summary>
        /// Runs once. Inertia and elastic movement are switched off because Update moves the
        /// content itself while not dragging.
        /// </summary>
        public void Init()
        {
            if(inited)
            {
                return;
            }

            if (scrollRect.inertia)
            {
                scrollRect.inertia = false;
                Debug.LogError(scrollRect.gameObject.name + "->  ScrollRect.inertia should be false " + Time.realtimeSinceStartup, scrollRect.gameObject);
            }
            if (scrollRect.movementType == ScrollRect.MovementType.Elastic)
            {
                scrollRect.movementType = ScrollRect.MovementType.Clamped;
                Debug.LogError(scrollRect.gameObject.name + "->  ScrollRect.movementType can't be Elastic " + Time.realtimeSinceStartup, scrollRect.gameObject);
            }

            _nowValue = Getter;
            initOffset = _nowValue;
            _nowValue = 0;
            inited = true;

            TriggerPageChangeEvent();
            CheckAndSetMaxPage();
        }
        /// <summary>
        /// Example while dragging: pageOffset 100, oldPage 2, moved +160 gives round(1.6) = 2, so
        /// page 4, clamped to maxPage-1. With both directions +1, nowValue simply rewrites the
        /// dragged position.
        /// </summary>
        void Update()
        {
            CheckAndSetMaxPage();

            if (dragging)
            {
                nowPointDownTime += Time.unscaledDeltaTime;
                moveOffset = GetMoveOffset();

                SetAndClampNowPageIndex(oldPage + moveOffsetPageDirection * GetPageOffset(moveOffset));
                nowValue = oldValue + moveOffsetValueDirection * moveOffset;
                inSnapingPosition = true;
            }
            else
            {
                tempTargetValue = GetNearstTargetValue(nowValue, NowPageValue());
                if (nowValue != tempTargetValue)
                {
                    // Within 0.1 units it snaps exactly, so the comparison above can become equal
                    // and the settling state can end.
                    if (Mathf.Abs(nowValue - tempTargetValue) > 0.1f)
                    {
                        nowValue = Mathf.SmoothDamp(nowValue, tempTargetValue, ref velocity, smoothTime, Mathf.Infinity, Time.unscaledDeltaTime);
                    }
                    else
                    {
                        nowValue = tempTargetValue;
                    }
                    inSnapingPosition = true;
                }
                else
                {
                    inSnapingPosition = false;
                }
            }
        }

        /// <summary>
        /// The baseline is captured on the first drag callback that reports real dragging, not on
        /// pointer down.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            if(!dragging && eventData.dragging)
            {
                oldValue = nowValue;
                oldPage = nowPage;
                nowPointDownTime = 0;
                oldPagePosition = Getter;
                dragging = true;
            }
        }
        public void OnEndDrag(PointerEventData eventData)
        {
            dragging = false;
            moveOffset = GetMoveOffset();
            // Flick example: pageOffset 100, drag of -45 in 0.2 s. round(-0.45) = 0 leaves the
            // page unchanged, so the sign of 100 * -45 selects -1, the previous page. The time
            // only counts frames spent dragging.
            if (nowPage == oldPage && nowPointDownTime < quickPageStepDuration && Mathf.Abs(moveOffset) >= quickPageStepMinOffset)
            {
                var offset = (pageOffset * moveOffset * moveOffsetPageDirection > 0) ? 1 : -1;
                SetAndClampNowPageIndex(nowPage + offset);
            }
            oldValue = NowPageValue();
            moveOffset = 0;
        }

        public float NowPageValue()
        {
            return PageValue(nowPage);
        }

        public float PageValue(int pageIndex)
        {
            return pageIndex * pageOffset;
        }

        /// <summary>
        /// Mathf.RoundToInt rounds halves to even, so 1.5 pages gives 2 and 2.5 gives 2.
        /// </summary>
        public int GetPageOffset(float value)
        {
            return Mathf.RoundToInt(value / pageOffset);
        }

        public float GetNearstTargetValue(float current, float target)
        {
            return target;
        }

        /// <summary>
        /// Integer division: element 7 with 3 per page is on page 2.
        /// </summary>
        public int GetElementPageIndex(int elementIndex)
        {
            return elementIndex / pageElementCount;
        }
        [ContextMenu("CheckAndSetMaxPage")]
        public void CheckAndSetMaxPage()
        {
            if (scrollList==null && scrollRect != null)
            {
                return;
            }

            SetMaxPage((scrollList!=null && scrollList.infos!=null)? scrollList.infos.Count:0);
        }
        public void SetMaxPage(int totalCount, int countPerPage)
        {
            pageElementCount = countPerPage;
            SetMaxPage(totalCount);
        }
        public void SetMaxPage(int totalCount)
        {
            // Ceiling division: 10 items at 3 per page gives 9/3+1 = 4 pages. 0 items gives 1,
            // after the setter's lower bound.
            maxPage = (totalCount - 1) / pageElementCount + 1;
        }
        public void PageStep(int step)
        {
            SetAndClampNowPageIndex(nowPage + step);
        }
        public void PageStep(int step, bool withoutTween)
        {
            SetAndClampNowPageIndex(nowPage + step, withoutTween);
        }

        public void SetAndClampNowPageIndex(int pageIndex)
        {
            SetAndClampNowPageIndex(pageIndex, false);

        }
        public void SetAndClampNowPageIndex(int pageIndex, bool withoutTween)
        {
            // maxPage is at least 1, so the clamp range is never empty.
            nowPage = Mathf.Clamp(pageIndex, 0, maxPage - 1);
            if (withoutTween)
            {
                FixToPagePosition();
            }
        }

        public void FixToPagePosition()
        {
            nowValue = NowPageValue();
        }

        protected float Getter
        {
            get
            {
                return GetValue(scrollRect.content.anchoredPosition, scrollRect);
            }
        }
        /// <summary>
        /// Horizontal reads x and vertical reads y. A ScrollRect set to both or neither logs an
        /// error; both then reads x, and neither returns 0.
        /// </summary>
        public static float GetValue(Vector2 vector, ScrollRect scrollRect)
        {
            if (scrollRect == null)
            {
                return 0;
            }
            if (scrollRect.horizontal == scrollRect.vertical)
            {
                Debug.LogError(scrollRect.gameObject.name + "->  Error Scroll Direction Config! ->" + Time.realtimeSinceStartup);
            }
            if (scrollRect.horizontal)
            {
                return vector.x;
            }
            else if (scrollRect.vertical)
            {
                return vector.y;
            }
            return 0;
        }

        protected float Setter
        {
            set
            {
                // Written back along the same axis chosen by SetValue; the other component is
                // kept.
                Vector2 position = scrollRect.content.anchoredPosition3D;
                SetValue(ref position, scrollRect, value);
                scrollRect.content.anchoredPosition3D = position;
            }
        }
        public static void SetValue(ref Vector2 vector, ScrollRect scrollRect, float value)
        {
            if (scrollRect == null)
            {
                return;
            }
            if (scrollRect.horizontal == scrollRect.vertical)
            {
                Debug.LogError(scrollRect.gameObject.name + "->  Error Scroll Direction Config! ->" + Time.realtimeSinceStartup);
            }
            if (scrollRect.horizontal)
            {
                vector.x = value;
                return;
            }
            else if (scrollRect.vertical)
            {
                vector.y = value;
                return;
            }
        }

    }
}

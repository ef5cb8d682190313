/*
 * Pages content by dragging a RectTransform along X, Y or both. OnDrag moves the rect by the
 * scaled pointer delta and sets nowPage to the page nearest the current offset. OnEndDrag can then
 * step one page on a fast release, but only if the drag stayed on the page it started from. Update
 * eases the rect toward the current page whenever no drag is running.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class SelectType1 : PageSelect, IDragHandler, IEndDragHandler, IPointerUpHandler, IPointerDownHandler
{
    public float moveScale = 3f;
    public float moveSpeed = 5f;
    public float movePageByDragSpeed = 50f;
    public bool moveY;
    public bool moveX = true;
    /// <summary>
    /// Spacing between neighbouring pages, in anchored units. Page n sits this distance times n
    /// before oldAnchoredPosition along the moving axis.
    /// </summary>
    public float pageDistance = 1280f;
    public bool fixLimit;
    public bool draging;
    public RectTransform rectTransfrom;
    private Vector2 oldPosition;
    /// <summary>
    /// Captured in Awake and treated as the position of page 0. All page offsets and limits are
    /// measured from it.
    /// </summary>
    private Vector2 oldAnchoredPosition;
    private Vector2 lastDragDelta = Vector2.zero;
    /// <summary>
    /// Page at pointer down, so OnEndDrag can tell whether the drag itself already changed page.
    /// </summary>
    private int oldPage;

    private void Awake()
    {
        this.oldAnchoredPosition = this.rectTransfrom.anchoredPosition;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        this.oldPage = this.nowPage;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        this.draging = false;
        // A drag that has already crossed into another page keeps that page. The swipe step below
        // only applies when the page is unchanged.
        if (this.nowPage != this.oldPage)
        {
            return;
        }
        if (this.moveX)
        {
            // lastDragDelta holds the last drag delta; a fast final swipe right or up goes back a page, left
            // or down goes forward.
            if (lastDragDelta.x > movePageByDragSpeed)
            {
                this.nowPage--;
            }
            if (lastDragDelta.x < -movePageByDragSpeed)
            {
                this.nowPage++;
            }
        }
        if (this.moveY)
        {
            if (lastDragDelta.y > movePageByDragSpeed)
            {
                this.nowPage--;
            }
            if (lastDragDelta.y < -movePageByDragSpeed)
            {
                this.nowPage++;
            }
        }
        // When moveX and moveY are both set, each axis can step the page, so the result is clamped
        // to 0..maxPage-1 afterwards.
        if (this.nowPage < 0)
        {
            this.nowPage = 0;
        }
        if (this.nowPage > this.maxPage - 1)
        {
            this.nowPage = this.maxPage - 1;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 vector = this.rectTransfrom.anchoredPosition - this.oldAnchoredPosition;
        if (this.moveX)
        {
            // The negated, rounded offset gives the nearest page. With pageDistance 1280, an x
            // offset of -1900 gives -1.48, which rounds to -1, so page 1.
            this.nowPage = -Mathf.RoundToInt(vector.x / this.pageDistance);
        }
        if (this.moveY)
        {
            this.nowPage = -Mathf.RoundToInt(vector.y / this.pageDistance);
        }
        if (this.nowPage < 0)
        {
            this.nowPage = 0;
        }
        if (this.nowPage > this.maxPage - 1)
        {
            this.nowPage = this.maxPage - 1;
        }
        // The raw pointer delta times moveScale, with the axis that isn't moving zeroed, is the
        // move applied.
        vector = eventData.delta * this.moveScale;
        if (!this.moveX)
        {
            vector.x = 0f;
        }
        if (!this.moveY)
        {
            vector.y = 0f;
        }
        this.rectTransfrom.anchoredPosition += vector;
        // Keeps the offset within [-(maxPage-1)*pageDistance, 0]. With maxPage 3 and pageDistance
        // 1280, x stays between 2560 before the start and the start itself.
        if (this.fixLimit)
        {
            if (this.moveX)
            {
                if (this.rectTransfrom.anchoredPosition.x - this.oldAnchoredPosition.x < -((this.maxPage - 1) * this.pageDistance))
                {
                    vector = this.rectTransfrom.anchoredPosition;
                    vector.x = -(float)(this.maxPage - 1) * this.pageDistance + this.oldAnchoredPosition.x;
                    this.rectTransfrom.anchoredPosition = vector;
                }
                if (this.rectTransfrom.anchoredPosition.x - this.oldAnchoredPosition.x > 0f)
                {
                    vector = this.rectTransfrom.anchoredPosition;
                    vector.x = 0f + this.oldAnchoredPosition.x;
                    this.rectTransfrom.anchoredPosition = vector;
                }
            }
            if (this.moveY)
            {
                if (this.rectTransfrom.anchoredPosition.y - this.oldAnchoredPosition.y < -((this.maxPage - 1) * this.pageDistance))
                {
                    vector = this.rectTransfrom.anchoredPosition;
                    vector.y = -(float)(this.maxPage - 1) * this.pageDistance + this.oldAnchoredPosition.y;
                    this.rectTransfrom.anchoredPosition = vector;
                }
                if (this.rectTransfrom.anchoredPosition.y - this.oldAnchoredPosition.y > 0f)
                {
                    vector = this.rectTransfrom.anchoredPosition;
                    vector.y = 0f + this.oldAnchoredPosition.y;
                    this.rectTransfrom.anchoredPosition = vector;
                }
            }
        }
        // While this is true, Update leaves the position alone. OnEndDrag clears it.
        this.draging = eventData.dragging;
        // This is one event's delta, so the swipe test in OnEndDrag measures pointer speed at
        // release, not total drag distance.
        this.lastDragDelta = eventData.delta;
    }

    private void Update()
    {
        if (this.draging)
        {
            return;
        }
        if (this.moveX)
        {
            // The lerp factor moveSpeed*deltaTime closes a fixed share of the remaining gap each
            // frame. For example, 5 at 60 fps moves about 8% closer, which gives an easing-in
            // motion. The other axis is pulled back to its start value.
            this.rectTransfrom.anchoredPosition = Vector2.Lerp(this.rectTransfrom.anchoredPosition, new Vector2((-(float)(this.nowPage) * this.pageDistance) + this.oldAnchoredPosition.x, this.oldAnchoredPosition.y), this.moveSpeed * Time.deltaTime);
        }
        if (this.moveY)
        {
            this.rectTransfrom.anchoredPosition = Vector2.Lerp(this.rectTransfrom.anchoredPosition, new Vector2(this.oldAnchoredPosition.x, (-(float)(this.nowPage) * this.pageDistance) + this.oldAnchoredPosition.y), this.moveSpeed * Time.deltaTime);
        }
    }
}

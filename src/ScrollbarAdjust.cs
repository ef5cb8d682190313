/*
 * Drives a Scrollbar through a visible copy of its handle plus a larger invisible hit area, both
 * placed centered inside the handle's parent. The original handle's image is hidden, and the copy
 * becomes the scrollbar's target graphic. When not dragging, each Update places the copy from
 * scrollbar.value. Between pointer down and pointer up, the pointer handlers move the copy to the
 * pointer and clamp it, and Update turns its offset back into scrollbar.value. The mapping used
 * both ways is offset = (value - 0.5) * (1 - size) * track length. Start builds the copies before
 * the first Update; if the copy, the scrollbar or the track rect is missing, the component
 * disables itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;



public class ScrollbarAdjust : MonoBehaviour, IDragHandler, IEndDragHandler,IPointerUpHandler,IPointerDownHandler
{
    public Scrollbar scrollbar;
    public ScrollRect scrollRect;
    public RectTransform scrollBarRect;
    public RectTransform handle;
    /// <summary>
    /// Visible copy of the handle. SetAnchor also assigns it as scrollbar.targetGraphic.
    /// </summary>
    public RectTransform targetCloneHandle;

    public Vector2 targetAnchorPosition;
    public RectTransform expandArea;
    /// <summary>
    /// Multiplier on the track's thickness across the scroll axis for the hit area; for example, a
    /// 400x20 horizontal track with 3 gives a 400x60 area.
    /// </summary>
    public float expandScrollBarAreaValue = 1;
    /// <summary>
    /// True from pointer down to pointer up, and selects which way Update syncs: the value drives
    /// the copy, or the copy drives the value.
    /// </summary>
    public bool drag;


    public void Reset()
    {
        // Runs when the component is added or reset in the editor and takes the references from a
        // Scrollbar on the same object.
        scrollbar = this.gameObject.GetComponent<Scrollbar>();
        if (scrollbar)
        {
            handle = scrollbar.handleRect;
            scrollBarRect = scrollbar.GetComponent<RectTransform>();
        }
    }

    void Awake()
    {
    }

    void Start()
    {
        CloneHandle();
    }


    [ContextMenu("CloneHandle")]
    void CloneHandle()
    {
        if (handle != null)
        {
            // The original handle stays in place and keeps being moved by the Scrollbar, but is no
            // longer drawn.
            handle.gameObject.GetComponent<Image>().enabled = false;
            SetExpandArea();
            SetAnchor();
        }
            
    }

    void SetExpandArea()
    {
        if (expandArea == null)
        {
            // Created only when none is assigned, so calling this again reuses the same object.
            // Its Image stays enabled at alpha 0, so it is invisible but still a Graphic.
            expandArea = Instantiate(handle.gameObject).GetComponent<RectTransform>();
            expandArea.GetComponent<Image>().enabled = true;
            expandArea.GetComponent<Image>().color = new Color(1, 1, 1, 0f);
            expandArea.SetParent(handle.parent, false);
            expandArea.name = "ExpandScrollArea";
        }

        // Centered anchors and pivot make anchoredPosition an offset from the parent's center,
        // which the offset math and ClampHandle assume.
        expandArea.anchorMin = Vector2.one * 0.5f;
        expandArea.anchorMax = Vector2.one * 0.5f;
        expandArea.pivot = Vector2.one * 0.5f;
        expandArea.anchoredPosition = Vector3.zero;
        expandArea.rotation = Quaternion.identity;
        expandArea.localScale = Vector3.one;
        if (scrollbar.direction == Scrollbar.Direction.RightToLeft || scrollbar.direction == Scrollbar.Direction.LeftToRight)
        {
            expandArea.sizeDelta = new Vector2(scrollBarRect.rect.size.x, scrollBarRect.rect.size.y * expandScrollBarAreaValue);
        }
        else
        {
            expandArea.sizeDelta = new Vector2(scrollBarRect.rect.size.x * expandScrollBarAreaValue, scrollBarRect.rect.size.y);
        }
    }

    [ContextMenu("SetAnchor")]
    void SetAnchor()
    {
        if(targetCloneHandle == null)
        { 
            targetCloneHandle = Instantiate(handle.gameObject).GetComponent<RectTransform>();
            targetCloneHandle.GetComponent<Image>().enabled = true;
            targetCloneHandle.SetParent(handle.parent, false);
            scrollbar.targetGraphic = targetCloneHandle.GetComponent<Image>();
        }

        targetCloneHandle.anchorMin = Vector2.one * 0.5f;
        targetCloneHandle.anchorMax = Vector2.one * 0.5f;
        targetCloneHandle.pivot = Vector2.one * 0.5f;
        targetCloneHandle.rotation = Quaternion.identity;
        targetCloneHandle.localScale = Vector3.one;
        if (scrollbar.direction == Scrollbar.Direction.RightToLeft || scrollbar.direction == Scrollbar.Direction.LeftToRight)
        {
            // The copy's length along the axis is track length times scrollbar.size; for example,
            // 400 * 0.2 = 80.
            targetCloneHandle.sizeDelta = new Vector2(scrollBarRect.rect.size.x * scrollbar.size, scrollBarRect.rect.size.y);
        }
        else
        {
            targetCloneHandle.sizeDelta = new Vector2(scrollBarRect.rect.size.x, scrollBarRect.rect.size.y * scrollbar.size);
        }
    }

    void Update()
    {
        if (!drag)
        {
            AdjustRect();
        }
        else
        {
            AdjustScrollValue();
        }
    }

   void AdjustScrollValue()
    {
        if(targetCloneHandle != null && scrollbar != null && scrollBarRect != null)
        {
            // Resizing every frame keeps the copy's length right when the scrollbar size changes
            // with the content.
            SetAnchor();
            targetAnchorPosition = targetCloneHandle.anchoredPosition;
            // TopToBottom and RightToLeft negate the offset, so a higher value means a move down
            // or left.
            if (scrollbar.direction == Scrollbar.Direction.BottomToTop)
            {
                scrollbar.value = OffsetValue(targetAnchorPosition.y, scrollBarRect.rect.size.y);
            }
            else if (scrollbar.direction == Scrollbar.Direction.TopToBottom)
            {
                scrollbar.value = OffsetValue(-targetAnchorPosition.y, scrollBarRect.rect.size.y);
            }
            else if (scrollbar.direction == Scrollbar.Direction.LeftToRight)
            {
                scrollbar.value = OffsetValue(targetAnchorPosition.x, scrollBarRect.rect.size.x);
            }
            else if (scrollbar.direction == Scrollbar.Direction.RightToLeft)
            {
                scrollbar.value = OffsetValue(-targetAnchorPosition.x, scrollBarRect.rect.size.x);
            }
        }
        else
        {
            this.enabled = false;
        }
    }

    [ContextMenu("AdjustRect")]
    void AdjustRect()
    {
        if (targetCloneHandle != null && scrollbar != null && scrollBarRect != null)
        {
            // Example: value 1, size 0.2 and a 400 track give (1 - 0.5) * 0.8 * 400 = 160, the
            // copy's farthest right or top position.
            SetAnchor();
            targetAnchorPosition = targetCloneHandle.anchoredPosition;
            if (scrollbar.direction == Scrollbar.Direction.BottomToTop)
            {
                targetAnchorPosition.y = OffsetPercent() * scrollBarRect.rect.size.y;
            }
            else if (scrollbar.direction == Scrollbar.Direction.TopToBottom)
            {
                targetAnchorPosition.y = -OffsetPercent() * scrollBarRect.rect.size.y;
            }
            else if (scrollbar.direction == Scrollbar.Direction.LeftToRight)
            {
                targetAnchorPosition.x = OffsetPercent() * scrollBarRect.rect.size.x;

            }
            else if (scrollbar.direction == Scrollbar.Direction.RightToLeft)
            {
                targetAnchorPosition.x = -OffsetPercent() * scrollBarRect.rect.size.x;
            }
            targetCloneHandle.anchoredPosition = targetAnchorPosition;
        }
        else
        {
            this.enabled = false;
        }
    }

    /// <summary>
    /// Fraction of the track length from its center; it spans ±(1 - size) / 2 as the value goes
    /// from 0 to 1.
    /// </summary>
    public float OffsetPercent()
    {
        return (scrollbar.value - 0.5f) * (1 - scrollbar.size);
    }

    public float OffsetValue(float offset,float length)
    {
        // Inverse of OffsetPercent, and it expects a nonzero length. Example: 160 / 400 / 0.8 + 0.5
        // = 1. At size 1 nothing scrolls, so the value stays.
        if (scrollbar.size >= 1)
            return scrollbar.value;
        return offset / length / (1 - scrollbar.size) + 0.5f;
    }
    public float MaxOffsetValue()
    {
        // Largest allowed offset as a fraction of the track length; size 0.2 gives 0.4, so ±160 on
        // a 400 track.
        return (1 - scrollbar.size) * 0.5f;
    }

    public void UpDateScrollRect()
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Clearing drag hands control back, so from the next Update the copy again follows
        // scrollbar.value.
        targetCloneHandle.position = eventData.position;
        drag = false;
        ClampHandle();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The copy jumps straight to the pointer, so pressing anywhere that reaches this handler
        // moves the value there on the next Update.
        drag = true;
        targetCloneHandle.position = eventData.position;
        ClampHandle();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        targetCloneHandle.position = eventData.position;
        ClampHandle();
    }

    public void OnDrag(PointerEventData eventData)
    {
        // eventData.position is in screen pixels and is assigned directly as the world position.
        // ClampHandle then reads the result back in local anchored terms.
        targetCloneHandle.position = eventData.position;
        ClampHandle();
    }

    [ContextMenu("ClampHandle")]
    public void ClampHandle()
    {
        // Clamps along the scroll axis to ±length * MaxOffsetValue and zeroes the other axis,
        // which keeps the copy on the track's center line.
        targetAnchorPosition = targetCloneHandle.anchoredPosition;
        if (scrollbar.direction == Scrollbar.Direction.RightToLeft || scrollbar.direction == Scrollbar.Direction.LeftToRight)
        {
            targetAnchorPosition.x = Mathf.Clamp(targetAnchorPosition.x, -scrollBarRect.rect.size.x * MaxOffsetValue(), scrollBarRect.rect.size.x * MaxOffsetValue());
            targetAnchorPosition.y = 0;
        }
        else
        {
            targetAnchorPosition.x = 0;
            targetAnchorPosition.y = Mathf.Clamp(targetAnchorPosition.y, -scrollBarRect.rect.size.y * MaxOffsetValue(), scrollBarRect.rect.size.y * MaxOffsetValue());
        }

        targetCloneHandle.anchoredPosition = targetAnchorPosition;
    }
}

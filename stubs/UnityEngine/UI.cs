// Stand-in for the Unity engine's UI components: values are stored and read back, no layout pass and no drawing.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    [System.Serializable]
    public partial class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
    }

    public partial class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public abstract partial class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public partial class Image : Graphic
    {
        public Sprite sprite;
        [SerializeField] float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }

        /// <summary>Sizes the rect to the sprite's size in pixels.</summary>
        public void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = sprite.rect.size;
        }
    }

    public partial class Text : Graphic
    {
        public string text = "";
    }

    public partial class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
    }

    public partial class Button : Selectable
    {
        public partial class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public partial class Toggle : Selectable
    {
        public partial class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool on;

        /// <summary>Setting a different value fires onValueChanged with it.</summary>
        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }

    public partial class InputField : Selectable
    {
        public partial class SubmitEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public string text = "";
    }

    public partial class Dropdown : Selectable
    {
        public partial class DropdownEvent : UnityEvent<int> { }

        public DropdownEvent onValueChanged = new DropdownEvent();
        [SerializeField] List<string> options = new List<string>();
        [SerializeField] int index;

        /// <summary>Index of the chosen option, kept inside the options; a change fires onValueChanged.</summary>
        public int value
        {
            get => index;
            set
            {
                if (options.Count == 0) return;
                value = Mathf.Clamp(value, 0, options.Count - 1);
                if (value == index) return;
                index = value;
                onValueChanged.Invoke(index);
            }
        }

        public void ClearOptions() { options.Clear(); index = 0; }
        public void AddOptions(List<string> list) { options.AddRange(list); }
    }

    public partial class ScrollRect : UIBehaviour
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        public RectTransform content;
        public bool horizontal = true, vertical = true, inertia = true;
        public MovementType movementType = MovementType.Elastic;
    }

    public partial class Scrollbar : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        public RectTransform handleRect;
        public Direction direction = Direction.LeftToRight;
        /// <summary>
        /// Setting value here fires no event and moves no handle, whereas Unity's Scrollbar fires
        /// onValueChanged and repositions handleRect.
        /// </summary>
        [SerializeField] float val, handleSize = 0.2f;

        /// <summary>Position in 0..1.</summary>
        public float value { get => val; set => val = Mathf.Clamp01(value); }
        /// <summary>Handle length as a fraction of the bar, 0..1.</summary>
        public float size { get => handleSize; set => handleSize = Mathf.Clamp01(value); }
    }

    public abstract partial class LayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
    }

    public abstract partial class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
    }

    public partial class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public partial class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public partial class GridLayoutGroup : LayoutGroup
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;
    }

    public partial class LayoutElement : UIBehaviour
    {
        public float minWidth = -1, minHeight = -1;
    }
}

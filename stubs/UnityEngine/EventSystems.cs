// Stand-in for the Unity engine's UI event system: event data and handler interfaces (handlers are called directly).
namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components; they live on a RectTransform.</summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract partial class UIBehaviour : MonoBehaviour { }

    public partial class EventSystem : MonoBehaviour { }

    public partial class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public partial class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Vector2 delta;
        public bool dragging;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public partial interface IEventSystemHandler { }
    public partial interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public partial interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public partial interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public partial interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public partial interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

// Stand-in for UnityEngine.EventSystems: the pointer and drag event data and handler interfaces.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Made without an EventSystem here; Unity's constructor requires one.
    /// </summary>
    public class PointerEventData
    {
        public GameObject pointerEnter;
        public Vector2 delta;
        public Vector2 position;
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

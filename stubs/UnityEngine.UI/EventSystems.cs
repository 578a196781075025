// Stand-in for the Unity engine's pointer event types (UnityEngine.EventSystems), written for this project's callers.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class BaseEventData
    {
    }

    /// <summary>What a raycast of the pointer hit.</summary>
    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    /// <summary>
    /// One pointer press as the event system hands it to the handlers. Whoever delivers the
    /// press (the game's touch dispatcher or a test) fills in the fields.
    /// </summary>
    public class PointerEventData : BaseEventData
    {
        /// <summary>Screen position of the pointer.</summary>
        public Vector2 position;

        /// <summary>The object the pointer is over.</summary>
        public GameObject pointerEnter;

        /// <summary>The object that received the press, whether or not it handles it.</summary>
        public GameObject rawPointerPress;

        /// <summary>The object that handled the press.</summary>
        public GameObject pointerPress;

        /// <summary>The topmost hit under the pointer.</summary>
        public RaycastResult pointerCurrentRaycast;
    }
}

// Stand-in for UnityEngine.EventSystems: the pointer handler interfaces, the pointer event data and
// the EventSystem component, as the scripts use them. The host calls the handlers itself.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class EventSystem : Behaviour
    {
        /// <summary>The first enabled event system on an active object.</summary>
        public static EventSystem current
        {
            get
            {
                foreach (var go in Engine.Objects)
                {
                    if (!go.activeInHierarchy) continue;
                    var es = go.GetComponent<EventSystem>();
                    if (es != null && es.enabled) return es;
                }
                return null;
            }
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public int pointerId;
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }
}

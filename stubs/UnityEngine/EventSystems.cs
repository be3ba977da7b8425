// Stand-in for UnityEngine.EventSystems: the pointer handler interfaces, the pointer event data and
// the EventSystem component, as the scripts use them. The host calls the handlers itself.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class EventSystem : Component
    {
        /// <summary>The first event system on an active object.</summary>
        public static EventSystem current
        {
            get
            {
                foreach (var go in Engine.Objects)
                {
                    if (!go.activeInHierarchy) continue;
                    var es = go.GetComponent<EventSystem>();
                    if (es != null) return es;
                }
                return null;
            }
        }
    }

    public class PointerEventData
    {
        public int pointerId;
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem)
        {
        }
    }
}

// Stand-in for the Unity engine's UnityEngine.EventSystems: UIBehaviour, EventSystem (current,
// selected object), the event data classes and the pointer/drag handler interfaces. No input module
// runs here: a test or run taps by calling a handler (or a Button's onClick) directly.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }

        public bool IsDestroyed()
        {
            return this == null;
        }
    }

    public class EventSystem : UIBehaviour
    {
        private GameObject selected;

        public static EventSystem current { get; set; }

        public GameObject currentSelectedGameObject { get { return selected; } }

        public void SetSelectedGameObject(GameObject selected)
        {
            // Only stores the object; Unity's EventSystem also sends deselect and select events to
            // the old and new objects and refuses a nested call made while a selection is in
            // progress.
            this.selected = selected;
        }

        protected override void OnEnable()
        {
            // Whichever system was enabled last becomes current, and disabling it leaves null;
            // Unity keeps a list of systems, so the first one enabled stays current and the next
            // one takes over when it is disabled.
            current = this;
        }

        protected override void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }
    }

    public class BaseEventData
    {
        private readonly EventSystem system;

        public BaseEventData(EventSystem eventSystem)
        {
            system = eventSystem;
        }

        public GameObject selectedObject
        {
            get { return system == null ? null : system.currentSelectedGameObject; }
            set
            {
                if (system != null)
                {
                    system.SetSelectedGameObject(value);
                }
            }
        }

    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }

        public Vector2 delta { get; set; }

        public Vector2 pressPosition { get; set; }

        public InputButton button { get; set; }

        // Settable here so a test can give the camera a real press would have.
        public Camera pressEventCamera { get; set; }

    }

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

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

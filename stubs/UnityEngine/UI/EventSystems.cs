// Stand-in for Unity UI EventSystems: EventSystem, pointer event data and handler interfaces (the host calls the handlers).
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> systems = new List<EventSystem>();
		static EventSystem fallback;

		// The last enabled EventSystem, else a static default one (not in the scene).
		public static EventSystem current
		{
			get
			{
				for (int i = systems.Count - 1; i >= 0; i--)
					if (systems[i] != null) return systems[i];
				return fallback ?? (fallback = new EventSystem());
			}
			set { if (value != null) { systems.Remove(value); systems.Add(value); } }
		}

		static EventSystem() { Host.Resetting += () => { systems.Clear(); fallback = null; }; }

		// Stand-in only: what the host says the pointer is over.
		public bool pointerOverGameObject;
		GameObject selected;

		public GameObject currentSelectedGameObject { get { return selected; } }

		public bool IsPointerOverGameObject() { return pointerOverGameObject; }

		void OnEnable() { systems.Remove(this); systems.Add(this); }
		void OnDisable() { systems.Remove(this); }
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0 }

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public int pointerId;
		public Vector2 position;
		public Vector2 delta;
		public InputButton button;
	}

	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
}

// Stand-in for Unity UI EventSystems types: UIBehaviour, EventSystem, pointer event data and the pointer and drag handler interfaces.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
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
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public int pointerId;
		public Vector2 delta;
	}

	public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

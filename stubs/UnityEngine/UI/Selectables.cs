// Stand-in for Unity UI: Selectable, Button, Slider, Toggle, ScrollRect, Mask, GraphicRaycaster.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public Image image { get { return m_TargetGraphic as Image; } set { m_TargetGraphic = value; } }

		// Not interactable when switched off, or when a CanvasGroup above says so.
		public virtual bool IsInteractable()
		{
			if (!m_Interactable) return false;
			for (var t = transform; t != null; t = t.parent)
			{
				var g = t.GetComponent<CanvasGroup>();
				if (g != null && g.enabled)
				{
					if (!g.interactable) return false;
					if (g.ignoreParentGroups) break;
				}
			}
			return true;
		}
	}

	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		// A public field so JSON views wire it as "onClick": {"calls": [...]}.
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
			Press();
		}

		public virtual void OnSubmit(BaseEventData eventData) { Press(); }

		void Press()
		{
			if (IsActive() && IsInteractable()) onClick.Invoke();
		}
	}

	public class Slider : Selectable, IDragHandler
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

		[SerializeField] float m_MinValue;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] bool m_WholeNumbers;
		[SerializeField] protected float m_Value;
		[SerializeField] Direction m_Direction;
		public SliderEvent onValueChanged = new SliderEvent();

		public Direction direction { get { return m_Direction; } set { m_Direction = value; } }
		public virtual float value { get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; } set { Set(value, true); } }
		public float normalizedValue
		{
			get { return m_MinValue == m_MaxValue ? 0f : Mathf.Clamp01((value - m_MinValue) / (m_MaxValue - m_MinValue)); }
			set { this.value = m_MinValue + (m_MaxValue - m_MinValue) * Mathf.Clamp01(value); }
		}

		protected virtual void Set(float input, bool sendCallback)
		{
			float v = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
			if (m_WholeNumbers) v = Mathf.Round(v);
			if (m_Value == v) return;
			m_Value = v;
			if (sendCallback) onValueChanged.Invoke(v);
		}

		// Dragging across the slider's rect moves the value by the drag's share of its length.
		public virtual void OnDrag(PointerEventData eventData)
		{
			var rt = transform as RectTransform;
			if (!IsActive() || !IsInteractable() || rt == null) return;
			bool vertical = m_Direction == Direction.BottomToTop || m_Direction == Direction.TopToBottom;
			float len = vertical ? rt.rect.height : rt.rect.width;
			if (len <= 0f) return;
			float d = (vertical ? eventData.delta.y : eventData.delta.x) / len;
			if (m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom) d = -d;
			normalizedValue += d;
		}
	}

	public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] bool m_IsOn;
		public Graphic graphic;
		public ToggleEvent onValueChanged = new ToggleEvent();

		public bool isOn { get { return m_IsOn; } set { Set(value, true); } }

		void Set(bool value, bool sendCallback)
		{
			if (m_IsOn == value) return;
			m_IsOn = value;
			if (graphic != null) graphic.enabled = value;
			if (sendCallback) onValueChanged.Invoke(value);
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData != null && eventData.button != PointerEventData.InputButton.Left) return;
			if (IsActive() && IsInteractable()) isOn = !isOn;
		}

		public virtual void OnSubmit(BaseEventData eventData) { if (IsActive() && IsInteractable()) isOn = !isOn; }
	}

	// Normalized positions follow Unity (x 0: content's left edge at the view's left; y 1: top at top),
	// for content anchored at the view's top-left corner.
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }
		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

		[SerializeField] RectTransform m_Content;
		[SerializeField] RectTransform m_Viewport;
		[SerializeField] bool m_Horizontal = true;
		[SerializeField] bool m_Vertical = true;
		[SerializeField] MovementType m_MovementType = MovementType.Elastic;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();
		Vector2 m_Normalized = new Vector2(0f, 1f);

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
		public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }

		RectTransform viewRect { get { return m_Viewport != null ? m_Viewport : transform as RectTransform; } }

		// How far the content can move along an axis (content size less view size).
		float Range(int axis)
		{
			if (m_Content == null || viewRect == null) return 0f;
			return axis == 0 ? m_Content.rect.width - viewRect.rect.width : m_Content.rect.height - viewRect.rect.height;
		}

		public float horizontalNormalizedPosition
		{
			get { float r = Range(0); return r > 0f ? (m_Content.pivot.x * m_Content.rect.width - m_Content.anchoredPosition.x) / r : m_Normalized.x; }
			set { SetNormalized(value, 0); }
		}

		public float verticalNormalizedPosition
		{
			get { float r = Range(1); return r > 0f ? (m_Content.pivot.y * m_Content.rect.height - viewRect.rect.height - m_Content.anchoredPosition.y) / r : m_Normalized.y; }
			set { SetNormalized(value, 1); }
		}

		public Vector2 normalizedPosition
		{
			get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
			set { SetNormalized(value.x, 0); SetNormalized(value.y, 1); }
		}

		protected virtual void SetNormalized(float value, int axis)
		{
			if (m_MovementType == MovementType.Clamped) value = Mathf.Clamp01(value);
			var before = normalizedPosition;
			if (axis == 0) m_Normalized.x = value; else m_Normalized.y = value;
			float r = Range(axis);
			if (r > 0f)
			{
				var p = m_Content.anchoredPosition;
				if (axis == 0) p.x = m_Content.pivot.x * m_Content.rect.width - value * r;
				else p.y = m_Content.pivot.y * m_Content.rect.height - viewRect.rect.height - value * r;
				m_Content.anchoredPosition = p;
			}
			var after = normalizedPosition;
			if (after.x != before.x || after.y != before.y) onValueChanged.Invoke(normalizedPosition);
		}

		public virtual void OnBeginDrag(PointerEventData eventData) { }

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!IsActive() || m_Content == null) return;
			var d = eventData.delta;
			if (!m_Horizontal) d.x = 0f;
			if (!m_Vertical) d.y = 0f;
			if (d.x == 0f && d.y == 0f) return;
			var p = m_Content.anchoredPosition;
			m_Content.anchoredPosition = new Vector2(p.x + d.x, p.y + d.y);
			if (m_MovementType == MovementType.Clamped)
				normalizedPosition = new Vector2(Mathf.Clamp01(horizontalNormalizedPosition), Mathf.Clamp01(verticalNormalizedPosition));
			onValueChanged.Invoke(normalizedPosition);
		}

		public virtual void OnEndDrag(PointerEventData eventData) { }
	}

	public class Mask : UIBehaviour
	{
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class GraphicRaycaster : UIBehaviour
	{
	}
}

// Stand-in for Unity UI: Selectable, Button, Slider, Toggle, ScrollRect, Mask, GraphicRaycaster.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		// A public field so JSON views wire it as "onClick": {"calls": [...]}.
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }

		[SerializeField] float m_MinValue;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] bool m_WholeNumbers;
		[SerializeField] protected float m_Value;
		public SliderEvent onValueChanged = new SliderEvent();

		public virtual float value { get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; } set { Set(value, true); } }

		protected virtual void Set(float input, bool sendCallback)
		{
			float v = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
			if (m_WholeNumbers) v = Mathf.Round(v);
			if (m_Value == v) return;
			m_Value = v;
			if (sendCallback) onValueChanged.Invoke(v);
		}
	}

	public class Toggle : Selectable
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
			// This stub switches the graphic's enabled flag, where Unity leaves it enabled and
			// fades its alpha to 1 or 0 with CrossFadeAlpha.
			if (graphic != null) graphic.enabled = value;
			if (sendCallback) onValueChanged.Invoke(value);
		}
	}

	// Normalized positions follow Unity (x 0: content's left edge at the view's left; y 1: top at top),
	// for content anchored at the view's top-left corner.
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour
	{
		public enum MovementType { Elastic, Clamped }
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
			// When the content is no wider than the view, this returns the last value set (0 at
			// first), where Unity returns 0 or 1 by comparing the view's and the content's left
			// edges.
			get { float r = Range(0); return r > 0f ? (m_Content.pivot.x * m_Content.rect.width - m_Content.anchoredPosition.x) / r : m_Normalized.x; }
			set { SetNormalized(value, 0); }
		}

		public float verticalNormalizedPosition
		{
			// When the content is no taller than the view, this returns the last value set (1 at
			// first), where Unity returns 0 or 1 by comparing the view's and the content's bottom
			// edges.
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
			// Fires at once inside the setter, where Unity raises onValueChanged later, from its
			// LateUpdate, once it sees the content has moved.
			if (after.x != before.x || after.y != before.y) onValueChanged.Invoke(normalizedPosition);
		}
	}

	public class Mask : UIBehaviour
	{
	}

	public class GraphicRaycaster : UIBehaviour
	{
	}
}

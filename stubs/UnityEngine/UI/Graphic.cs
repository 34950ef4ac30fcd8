// Stand-in for Unity UI: Graphic (colour, cross-fades run on the frame loop), MaskableGraphic, Image, RawImage, Text, CanvasRenderer.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	// What a Graphic's cross-fades change (Unity keeps the fade apart from Graphic.color).
	public class CanvasRenderer : Component
	{
		Color m_Color = Color.white;
		public float GetAlpha() { return m_Color.a; }
		public void SetAlpha(float alpha) { m_Color.a = alpha; }
		public Color GetColor() { return m_Color; }
		public void SetColor(Color color) { m_Color = color; }
		public bool cull;
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] protected Color m_Color = Color.white;
		[SerializeField] protected Material m_Material;
		[SerializeField] bool m_RaycastTarget = true;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual Material material { get { return m_Material; } set { m_Material = value; } }
		public virtual Texture mainTexture { get { return null; } }
		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public Canvas canvas
		{
			get
			{
				for (var t = transform; t != null; t = t.parent) { var c = t.GetComponent<Canvas>(); if (c != null) return c; }
				return null;
			}
		}

		public CanvasRenderer canvasRenderer
		{
			get
			{
				var r = GetComponent<CanvasRenderer>();
				return r != null ? r : gameObject.AddComponent<CanvasRenderer>();
			}
		}

		public virtual void SetAllDirty() { }
		public virtual void SetLayoutDirty() { }
		public virtual void SetVerticesDirty() { }
		public virtual void SetNativeSize() { }

		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
		{
			CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);
		}

		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
		{
			if (!useRGB && !useAlpha) return;
			var from = canvasRenderer.GetColor();
			if (!useRGB) { targetColor.r = from.r; targetColor.g = from.g; targetColor.b = from.b; }
			if (!useAlpha) targetColor.a = from.a;
			CrossFade.Start(this, from, targetColor, duration, ignoreTimeScale);
		}

		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			CrossFadeColor(new Color(1f, 1f, 1f, alpha), duration, ignoreTimeScale, true, false);
		}

		// Cross-fades in flight, advanced once a frame on Host.Ticking with (unscaled) delta time.
		class CrossFade
		{
			static readonly List<CrossFade> running = new List<CrossFade>();
			Graphic graphic; Color from, to; float duration, elapsed; bool unscaled;

			static CrossFade()
			{
				Host.Ticking += Tick;
				Host.Resetting += () => running.Clear();
			}

			public static void Start(Graphic g, Color from, Color to, float duration, bool unscaled)
			{
				running.RemoveAll(f => f.graphic == (object)g);
				if (duration <= 0f) { g.canvasRenderer.SetColor(to); return; }
				running.Add(new CrossFade { graphic = g, from = from, to = to, duration = duration, unscaled = unscaled });
			}

			static void Tick()
			{
				foreach (var f in running.ToArray())
				{
					if (f.graphic == null) { running.Remove(f); continue; }
					f.elapsed += f.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
					float t = Mathf.Clamp01(f.elapsed / f.duration);
					var a = f.from; var b = f.to;
					f.graphic.canvasRenderer.SetColor(new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t));
					if (t >= 1f) running.Remove(f);
				}
			}
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
		[SerializeField] bool m_Maskable = true;
		public bool maskable { get { return m_Maskable; } set { m_Maskable = value; } }
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

		[SerializeField] Sprite m_Sprite;
		[System.NonSerialized] Sprite m_OverrideSprite;
		[SerializeField] Type m_Type = Type.Simple;
		[SerializeField] bool m_PreserveAspect;
		[SerializeField] bool m_FillCenter = true;
		[SerializeField] FillMethod m_FillMethod = FillMethod.Radial360;
		[SerializeField] float m_FillAmount = 1f;
		[SerializeField] bool m_FillClockwise = true;
		[SerializeField] int m_FillOrigin;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } set { m_OverrideSprite = value; } }
		public Type type { get { return m_Type; } set { m_Type = value; } }
		public bool preserveAspect { get { return m_PreserveAspect; } set { m_PreserveAspect = value; } }
		public bool fillCenter { get { return m_FillCenter; } set { m_FillCenter = value; } }
		public FillMethod fillMethod { get { return m_FillMethod; } set { m_FillMethod = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
		public bool fillClockwise { get { return m_FillClockwise; } set { m_FillClockwise = value; } }
		public int fillOrigin { get { return m_FillOrigin; } set { m_FillOrigin = value; } }
		public override Texture mainTexture { get { var s = overrideSprite; return s == null ? null : s.texture; } }

		public override void SetNativeSize()
		{
			var s = overrideSprite;
			if (s == null || rectTransform == null) return;
			rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
		}
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;
		[SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

		public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
		public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; } }
		public override Texture mainTexture { get { return m_Texture; } }

		public override void SetNativeSize()
		{
			if (m_Texture == null || rectTransform == null) return;
			rectTransform.sizeDelta = new Vector2(m_Texture.width * m_UVRect.width, m_Texture.height * m_UVRect.height);
		}
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = string.Empty;
		[SerializeField] Font m_Font;
		[SerializeField] int m_FontSize = 14;
		[SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;
		[SerializeField] bool m_RichText = true;
		[SerializeField] float m_LineSpacing = 1f;
		[SerializeField] bool m_ResizeTextForBestFit;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
		public Font font { get { return m_Font; } set { m_Font = value; } }
		public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
		public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
		public bool supportRichText { get { return m_RichText; } set { m_RichText = value; } }
		public float lineSpacing { get { return m_LineSpacing; } set { m_LineSpacing = value; } }
		public bool resizeTextForBestFit { get { return m_ResizeTextForBestFit; } set { m_ResizeTextForBestFit = value; } }
		public override Texture mainTexture { get { return null; } }
	}
}

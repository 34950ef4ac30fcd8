// Stand-in for Unity UI: Graphic (colour, cross-fades run on the frame loop), MaskableGraphic, Image, RawImage, Text, CanvasRenderer.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	// What a Graphic's cross-fades change (Unity keeps the fade apart from Graphic.color).
	public class CanvasRenderer : Component
	{
		Color m_Color = Color.white;
		public Color GetColor() { return m_Color; }
		public void SetColor(Color color) { m_Color = color; }
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] protected Color m_Color = Color.white;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		/// <summary>
		/// Always null in this stub, where Unity's Graphic returns its default white texture
		/// instead.
		/// </summary>
		public virtual Texture mainTexture { get { return null; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }

		public CanvasRenderer canvasRenderer
		{
			get
			{
				var r = GetComponent<CanvasRenderer>();
				return r != null ? r : gameObject.AddComponent<CanvasRenderer>();
			}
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
	}

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;
		[SerializeField] bool m_FillClockwise = true;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
		public bool fillClockwise { get { return m_FillClockwise; } set { m_FillClockwise = value; } }
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;

		public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
		/// <summary>
		/// With no texture set this gives null, where Unity's RawImage falls back to its material's
		/// texture or the default white texture.
		/// </summary>
		public override Texture mainTexture { get { return m_Texture; } }
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = string.Empty;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
	}
}

// Stand-in for TextMeshPro: TMP_Text, TextMeshProUGUI and TextMeshPro as text-holding graphics (nothing is drawn).
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public enum TextAlignmentOptions
	{
		TopLeft = 257, Top = 258, TopRight = 260, TopJustified = 264,
		Left = 513, Center = 514, Right = 516, Justified = 520,
		BottomLeft = 1025, Bottom = 1026, BottomRight = 1028, BottomJustified = 1032,
		BaselineLeft = 2049, Baseline = 2050, BaselineRight = 2052,
		MidlineLeft = 4097, Midline = 4098, MidlineRight = 4100,
		CaplineLeft = 8193, Capline = 8194, CaplineRight = 8196
	}

	[System.Flags]
	public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32, Strikethrough = 64 }

	public class TMP_FontAsset : UnityEngine.Object
	{
		public Material material;
	}

	public abstract class TMP_Text : MaskableGraphic
	{
		[SerializeField] protected string m_text = string.Empty;
		[SerializeField] protected TMP_FontAsset m_fontAsset;
		[SerializeField] protected Material m_sharedMaterial;
		[SerializeField] protected float m_fontSize = 36f;
		[SerializeField] protected bool m_enableAutoSizing;
		[SerializeField] protected FontStyles m_fontStyle = FontStyles.Normal;
		[SerializeField] protected TextAlignmentOptions m_textAlignment = TextAlignmentOptions.TopLeft;
		[SerializeField] protected bool m_enableWordWrapping = true;
		[SerializeField] protected bool m_isRichText = true;
		[SerializeField] protected float m_characterSpacing;
		[SerializeField] protected float m_lineSpacing;
		[SerializeField] protected int m_maxVisibleCharacters = 99999;

		public virtual string text { get { return m_text; } set { m_text = value ?? string.Empty; } }
		public TMP_FontAsset font { get { return m_fontAsset; } set { m_fontAsset = value; } }
		public virtual Material fontSharedMaterial { get { return m_sharedMaterial; } set { m_sharedMaterial = value; } }
		public float fontSize { get { return m_fontSize; } set { m_fontSize = value; } }
		public bool enableAutoSizing { get { return m_enableAutoSizing; } set { m_enableAutoSizing = value; } }
		public FontStyles fontStyle { get { return m_fontStyle; } set { m_fontStyle = value; } }
		public TextAlignmentOptions alignment { get { return m_textAlignment; } set { m_textAlignment = value; } }
		public bool enableWordWrapping { get { return m_enableWordWrapping; } set { m_enableWordWrapping = value; } }
		public bool richText { get { return m_isRichText; } set { m_isRichText = value; } }
		public float characterSpacing { get { return m_characterSpacing; } set { m_characterSpacing = value; } }
		public float lineSpacing { get { return m_lineSpacing; } set { m_lineSpacing = value; } }
		public int maxVisibleCharacters { get { return m_maxVisibleCharacters; } set { m_maxVisibleCharacters = value; } }
		public float alpha { get { return color.a; } set { var c = color; c.a = value; color = c; } }

		public void SetText(string text) { this.text = text; }
		public void SetText(string text, float arg0) { SetText(text, arg0, 0f, 0f); }
		public void SetText(string text, float arg0, float arg1) { SetText(text, arg0, arg1, 0f); }

		// TMP's {0}, {0:2} style: the number after the colon is the count of decimals.
		public void SetText(string text, float arg0, float arg1, float arg2)
		{
			var args = new[] { arg0, arg1, arg2 };
			this.text = Regex.Replace(text ?? string.Empty, @"\{([0-2])(?::(\d+))?\}", m =>
			{
				float v = args[m.Groups[1].Value[0] - '0'];
				int dp = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0;
				return v.ToString("F" + dp, System.Globalization.CultureInfo.InvariantCulture);
			});
		}

		// The text without rich-text tags.
		public string GetParsedText() { return m_isRichText ? Regex.Replace(m_text, "<[^>]*>", string.Empty) : m_text; }
		public int characterCount { get { return GetParsedText().Length; } }
		public void ForceMeshUpdate() { }
		public override Texture mainTexture { get { return null; } }
	}

	public class TextMeshProUGUI : TMP_Text { }

	public class TextMeshPro : TMP_Text
	{
		public int sortingOrder;
	}
}

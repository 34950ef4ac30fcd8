// Stand-in for Unity UI: Canvas, CanvasGroup and RenderMode (plain data holders; nothing is drawn).
namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour
	{
	}

	public class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1f;

		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
	}
}

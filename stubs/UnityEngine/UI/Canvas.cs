// Stand-in for Unity UI: Canvas, CanvasGroup and RenderMode (plain data holders; nothing is drawn).
namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

	[RequireComponent(typeof(RectTransform))]
	public class Canvas : Behaviour
	{
		[SerializeField] RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
		[SerializeField] Camera m_Camera;
		[SerializeField] float m_PlaneDistance = 100f;
		[SerializeField] bool m_PixelPerfect;
		[SerializeField] bool m_OverrideSorting;
		[SerializeField] int m_SortingOrder;
		[SerializeField] string m_SortingLayerName = "Default";
		[SerializeField] float m_ScaleFactor = 1f;
		[SerializeField] float m_ReferencePixelsPerUnit = 100f;

		public RenderMode renderMode { get { return m_RenderMode; } set { m_RenderMode = value; } }
		public Camera worldCamera { get { return m_Camera; } set { m_Camera = value; } }
		public float planeDistance { get { return m_PlaneDistance; } set { m_PlaneDistance = value; } }
		public bool pixelPerfect { get { return m_PixelPerfect; } set { m_PixelPerfect = value; } }
		public bool overrideSorting { get { return m_OverrideSorting; } set { m_OverrideSorting = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
		public string sortingLayerName { get { return m_SortingLayerName; } set { m_SortingLayerName = value; } }
		public float scaleFactor { get { return m_ScaleFactor; } set { m_ScaleFactor = value; } }
		public float referencePixelsPerUnit { get { return m_ReferencePixelsPerUnit; } set { m_ReferencePixelsPerUnit = value; } }

		public bool isRootCanvas { get { return parentCanvas == null; } }
		public Canvas rootCanvas { get { var c = this; while (c.parentCanvas != null) c = c.parentCanvas; return c; } }

		Canvas parentCanvas
		{
			get
			{
				for (var t = transform.parent; t != null; t = t.parent) { var c = t.GetComponent<Canvas>(); if (c != null) return c; }
				return null;
			}
		}

		public static void ForceUpdateCanvases() { }
	}

	public class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1f;
		[SerializeField] bool m_Interactable = true;
		[SerializeField] bool m_BlocksRaycasts = true;
		[SerializeField] bool m_IgnoreParentGroups;

		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }
		public bool ignoreParentGroups { get { return m_IgnoreParentGroups; } set { m_IgnoreParentGroups = value; } }
	}
}

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Scrolls a ScrollRect's content so that an item lines up with the mask centre, either instantly
/// or tweened.
/// </summary>
public class CenteringScroll : MonoBehaviour {

    public float delay;
    public bool force;

	public ScrollRect mScrollRect;
	public RectTransform _MaskTransform;
	public RectTransform _LayoutTransform;
	public RectTransform _target;

	private RectTransform mScrollTransform;
	private RectTransform mContent;

	public float animTime = 0.5f;
	public Ease easeType = Ease.InOutSine;

	// Use this for initialization
	void Awake () {
		mScrollTransform = mScrollRect.transform as RectTransform;
		mContent = mScrollRect.content;
	}

	[ContextMenu("Test")]
	public void test() {
		CenterOnItem(_target);
	}

	/// <summary>
	/// Центрирование скрола относительно объекта.
	/// ATENTION! Реализовано только для ScrollView с настройками по центру с пивотом 0,5
	/// </summary>
	/// <param name="target">объект, относительно которого центрируем скрол</param>
	public void CenterOnItem (RectTransform target)
	{
		// Both centres go into the scroll rect's local space, so their difference is the offset to
		// add to the content.
		Vector3 itemCenterPositionInScroll = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(target));

		Vector3 targetPositionInScroll = GetWorldPointInWidget(mScrollTransform, GetWidgetWorldPoint(_MaskTransform));

		Vector3 diff = targetPositionInScroll - itemCenterPositionInScroll;
		diff.z = 0f;

		// Axes that can't scroll keep their current content position.
		if (!mScrollRect.horizontal) diff.x = 0f;
		if (!mScrollRect.vertical) diff.y = 0f;

		var pos = mContent.anchoredPosition3D + diff;

		// Items within half a mask width of the left edge pin the content at its start, so no gap
		// opens before the first item.
		if (target.anchoredPosition.x < _MaskTransform.rect.width / 2)
		{
			pos.x = 0;
		}
		else if (target.anchoredPosition.x > _LayoutTransform.rect.width - _MaskTransform.rect.width / 2 - 35)
		{
			// Near the right end the content is pinned at layout width minus mask width, with a
			// 35-unit margin. For example, layout 1000 and mask 400 give x = -600.
			pos.x = -(_LayoutTransform.rect.width - _MaskTransform.rect.width);
		}

        if (force)
        {
            mContent.anchoredPosition3D = pos;
        }
        else
        {
            DOTween.To(() => (Vector3)mContent.anchoredPosition, x => mContent.anchoredPosition = x, pos, animTime).SetEase(easeType).SetDelay(delay);
        }
	}

	/// <summary>
	/// вычисляет глобальные координаты для объекта, как будто его пивот в центре. 
	/// При этом пивот остается неизменным
	/// </summary>
	/// <returns>The widget world point.</returns>
	/// <param name="target">Target.</param>
	private Vector3 GetWidgetWorldPoint(RectTransform target)
	{
		//pivot position + item size has to be included
		var pivotOffset = new Vector3((0.5f - target.pivot.x) * target.rect.size.x,
		                              (0.5f - target.pivot.y) * target.rect.size.y,
		                              0f);
		// This shifts from the pivot to the rect centre. For example, pivot (0,1) and size 200×100
		// give (100,-50). localPosition is in parent space, hence the parent transform.
		var localPosition = target.localPosition + pivotOffset;
		return target.parent.TransformPoint(localPosition);
	}
	
	private Vector3 GetWorldPointInWidget(RectTransform target, Vector3 worldPoint)
	{
		return target.InverseTransformPoint(worldPoint);
	}
}

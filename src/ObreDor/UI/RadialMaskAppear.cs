/*
 * Tweens an Image's fillAmount from 0 to 1 and raises the base completion event when done.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace ObreDor.UI
{
	[RequireComponent(typeof(Mask))]
	[RequireComponent(typeof(Image))]
	public class RadialMaskAppear : BaseUIEffect
	{

		Image img;

		public override void OnEnable()
		{
			// img is fetched before base.OnEnable, because that may call Play, which uses it.
			img = gameObject.GetComponent<Image>();
			base.OnEnable();
		}

		public override void Play()
		{
			Debug.LogWarning("Play");
			img.fillAmount = 0;
			DOTween.To(() => img.fillAmount, x => img.fillAmount = x, 1f, duration).SetDelay(delay).SetEase(easing).OnComplete(OnClomplete).SetUpdate(true);
		}
	}

}

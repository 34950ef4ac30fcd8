/*
 * Fades an Image's alpha from from to to with DOTween, keeping the color's RGB as read at enable.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace ObreDor.UI
{
    [RequireComponent(typeof(Image))]
    public class AlphaImageAppear : BaseUIEffect {
		Image img;
		public float from;
		public float to = 1;
		Color initialColor;

		public override void OnEnable ()
		{
			img = gameObject.GetComponent<Image>();
			// Captured on each enable; Play builds both end colors from it, so only alpha changes.
			initialColor = img.color;
			base.OnEnable ();
		}

		public override void Play ()
		{

			Color startColor = initialColor;
			startColor.a = from;

			Color endColor = initialColor;
			endColor.a = to;

			img.color = startColor;



			DOTween.To (()=> img.color, x => img.color = x, endColor, duration)
				.SetDelay (delay)
				.SetEase (easing)
				.SetUpdate(realTime).OnComplete (OnClomplete);
		}
    }
}

/*
 * Scales an image's transform uniformly between `from` and `to` with DOTween. Play and PlayTo go
 * forward and call OnClomplete at the end; PlayBack goes the other way with no completion call.
 * Both directions use Tween, which snaps to the start scale and then animates the x scale, writing
 * it back to all three axes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace ObreDor.UI
{
    [RequireComponent(typeof(Image))]
    public class ScaleImageAppear : BaseUIEffect {
		Image img;
		public float from;
		public float to = 1;

		public override void OnEnable ()
		{
			img = gameObject.GetComponent<Image>();
			base.OnEnable ();
		}

		public override void Play ()
		{
			PlayTo (0);
		}

		/// <summary>
		/// Scales from `from` to `to`, waiting _delay seconds more than delay.
		/// </summary>
		public void PlayTo (float _delay)
		{
			// With delay 0.2 and PlayTo(0.3), the scale starts changing after 0.5 s.
			Tween (from, to, _delay).OnComplete (OnClomplete);
		}

		public void PlayBack (float _delay = 0)
		{
			// The reverse runs from `to` back to `from` and does not call OnClomplete.
			Tween (to, from, _delay);
		}

		Tweener Tween (float start, float end, float _delay)
		{
			var t = img.transform;
			// The start scale is applied immediately, so the image sits at the start size through
			// the delay.
			t.localScale = Vector3.one * start;
			// Only x is read as the current value, which holds because every write sets all three
			// axes to it.
			return DOTween.To (() => t.localScale.x, x => t.localScale = Vector3.one * x, end, duration)
				.SetDelay (delay + _delay)
				.SetEase (easing)
				.SetUpdate (realTime);
		}
    }
}

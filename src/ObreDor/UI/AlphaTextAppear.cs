/*
 * Fades a TextMeshPro label's alpha from `from` to `to` with DOTween, using the delay, easing and
 * real-time settings of BaseUIEffect. The colour is captured on every enable, so the fade keeps
 * the label's RGB and changes only alpha. OnClomplete runs when the tween ends.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

namespace ObreDor.UI
{
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class AlphaTextAppear : BaseUIEffect {
		TextMeshProUGUI label;
		public float from;
		public float to = 1;
		Color initialColor;

		public override void OnEnable ()
		{
			label = gameObject.GetComponent<TextMeshProUGUI>();
			// Re-read on each enable, so RGB changes made while disabled carry into the next fade.
			initialColor = label.color;
			base.OnEnable ();
		}

		public override void Play ()
		{
			Color startColor = initialColor;
			startColor.a = from;

			Color endColor = initialColor;
			endColor.a = to;

			// The start alpha is applied at once, before any delay runs.
			label.color = startColor;

			// With realTime set, the tween ignores Time.timeScale and still plays while the game
			// is paused.
			DOTween.To (()=> label.color, x => label.color = x, endColor, duration)
				.SetDelay (delay)
				.SetEase (easing)
				.SetUpdate (realTime).OnComplete (OnClomplete);
		}
    }
}

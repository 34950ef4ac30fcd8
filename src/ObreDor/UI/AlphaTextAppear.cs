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
			initialColor = label.color;
			base.OnEnable ();
		}

		public override void Play ()
		{
			Color color1 = initialColor;
			color1.a = from;

			Color color2 = initialColor;
			color2.a = to;

			label.color = color1;

			DOTween.To (()=> label.color, x => label.color = x, color2, duration)
				.SetDelay (delay)
				.SetEase (easing)
				.SetUpdate (realTime).OnComplete (OnClomplete);
		}
    }
}

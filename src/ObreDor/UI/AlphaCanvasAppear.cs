/*
 * Fades a CanvasGroup's alpha with DOTween, using duration, delay, easing and realTime from
 * BaseUIEffect. Play fades fromAlpha to toAlpha and PlayBack fades the reverse way. With
 * disableOnAlphaNull the object is switched on before each fade and switched off when a fade ends
 * at zero alpha.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ObreDor.UI
{
    [RequireComponent(typeof(CanvasGroup))]
    public class AlphaCanvasAppear : BaseUIEffect {

		public float fromAlpha;
		public float toAlpha = 1;
		CanvasGroup cnvs;
		public bool disableOnAlphaNull;

		public override void OnEnable()
		{
			cnvs = gameObject.GetComponent<CanvasGroup>();
			base.OnEnable ();
		}

		void Awake()
		{
			// An object set to start invisible at zero alpha is switched off at once, unless it
			// plays on start.
			if(disableOnAlphaNull && fromAlpha == 0 && !playOnStart)
			{
				gameObject.SetActive (false);
				return;
			}
		}

		public override void Play()
		{
			if(disableOnAlphaNull)
			{
				gameObject.SetActive (true);
			}

			cnvs.alpha = fromAlpha;

			DOTween.To(() => cnvs.alpha, x => cnvs.alpha = x, toAlpha, duration)
				.SetDelay (delay)
				.SetEase (easing)
				.SetUpdate (realTime)
				.OnComplete (OnClomplete);
		}

		public void Play(float _delay = 0)
		{
			if(disableOnAlphaNull)
			{
				gameObject.SetActive (true);
			}

			// Alpha jumps to the start value first, so each call fades the full range whatever the
			// current alpha is.
			cnvs.alpha = fromAlpha;

			// The extra delay adds to the configured one; for example delay 0.2 and _delay 0.3
			// start the fade after 0.5 seconds.
			DOTween.To(() => cnvs.alpha, x => cnvs.alpha = x, toAlpha, duration)
				.SetDelay (delay + _delay)
				.SetEase (easing)
				.SetUpdate (realTime)
				.OnComplete (OnClomplete);
		}

		public void PlayBack(float _delay = 0)
		{
			if(disableOnAlphaNull)
			{
				gameObject.SetActive (true);
			}

			cnvs.alpha = toAlpha;

			DOTween.To(() => cnvs.alpha, x => cnvs.alpha = x, fromAlpha, duration)
				.SetDelay (delay + _delay)
				.SetEase (easing)
				.SetUpdate (realTime)
				.OnComplete (OnPlayBackComplete);
		}

		public override void OnClomplete ()
		{
			// Alpha at or below zero turns the object off; a fade to a visible alpha leaves it
			// active.
			if (disableOnAlphaNull && cnvs.alpha <= 0)
				gameObject.SetActive (false);
			
			if(onEffectComplete != null)
			{
				onEffectComplete.Invoke ();
			}
		}

		public void OnPlayBackComplete()
		{
			if (disableOnAlphaNull && cnvs.alpha <= 0)
				gameObject.SetActive (false);
			
		}
    }
}

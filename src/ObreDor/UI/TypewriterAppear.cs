using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using TMPro;

namespace ObreDor.UI
{
	[RequireComponent(typeof(TextMeshProUGUI))]
	public class TypewriterAppear : BaseUIEffect
	{
		TextMeshProUGUI mText;
		string initialText;
		public override void OnEnable()
		{
			mText = gameObject.GetComponent<TextMeshProUGUI>();

			initialText = "0";

			base.OnEnable();
		}

		public void Play(string prefix, string postfix, int toValue)
		{
			mText.text = string.Empty;
			// Counts the number between prefix and postfix from 0 up to toValue; it stays empty
			// until the delay ends. realTime true ignores timeScale.
			DOTween.To(() => {return 0;}, delegate (int x) {
				mText.text = prefix + x + postfix;

			}, toValue, duration).SetDelay(delay).SetUpdate(realTime);

		}
	}

}

/*
 * Plays an effect by firing the Animator trigger StartFX, whose hash is computed once per
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ObreDor.UI
{
	[RequireComponent(typeof(Image))]
	[RequireComponent(typeof(Mask))]
	[RequireComponent(typeof(Animator))]
	public class SpriteSheetMaskFX : BaseUIEffect
	{
		Image img;

		Animator anim;

		int startHash = Animator.StringToHash("StartFX");

		public override void OnEnable()
		{
			// The Animator must be set before base.OnEnable, which may call Play.
			anim = gameObject.GetComponent<Animator>();

			base.OnEnable();
		}

		public override void Play()
		{
			Debug.LogWarning("Play");
			anim.SetTrigger(startHash);
		}
	}

}

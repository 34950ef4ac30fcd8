/*
 * Plays animationSprites as a flipbook: a tweened int frame index is copied into the Image by
 * Update between OnStart and OnComplete. At the end it shows the last frame and can move its
 * children to its parent and hide itself.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace ObreDor.UI
{
	[RequireComponent(typeof(Image))]
	public class SpriteAnimationAppear : BaseUIEffect
	{

		public Transform[] children;
		public Sprite[] animationSprites;
		[SerializeField] Image img;

		public bool disappear = true;

		bool shouldUpdate;
		int index;

		public override void OnEnable()
		{
			
			img = gameObject.GetComponent<Image>();
			img.sprite = animationSprites[0];
			index = 0;
			base.OnEnable();
		}

		public override void Play()
		{
			img.sprite = animationSprites[0];
			index = 0;
			// The index goes from 0 to the last frame over duration; with 5 sprites it steps 0 to
			// 4, so animationSprites needs at least one entry.
			DOTween.To(() => index, x => index = x, animationSprites.Length - 1, duration)
			.SetDelay(delay).SetEase(easing).OnStart(OnStart).OnComplete(OnComplete).SetUpdate(true);
		}

		public void OnComplete()
		{
			img.sprite = animationSprites[animationSprites.Length - 1];
			shouldUpdate = false;
			if (disappear)
			{
				for (int i = 0; i < children.Length; i++)
				{
					children[i].SetParent(transform.parent);
				}
				gameObject.SetActive(false);
			}
		}

		public void OnStart()
		{
			shouldUpdate = true;
		}

		void Update()
		{
			if (shouldUpdate)
			{
				img.sprite = animationSprites[index];
			}
		}
	}

}

/*
 * Base for tweened UI effects: OnEnable calls Play on every enable when playOnStart is set,
 * subclasses override Play, and OnClomplete raises onEffectComplete when they finish.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

namespace ObreDor.UI
{
	public class BaseUIEffect : MonoBehaviour
	{
		public UnityEvent onEffectComplete;

		public float duration;
		public float delay;
		public Ease easing;

		public bool playOnStart = true;
		public bool realTime = true;

		public virtual void OnEnable()
		{
			if (playOnStart)
				Play();
		}

		public virtual void Play()
		{
			Debug.LogWarning("PlayBase not implemented");
		}

		public  virtual void OnClomplete()
		{
			if(onEffectComplete != null)
			onEffectComplete.Invoke();
		}
	}
}

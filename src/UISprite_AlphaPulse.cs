/*
 * Pulses an image's alpha without end: Appear tweens to opaque and on completion starts Fade,
 * which tweens to transparent and on completion starts Appear again. StartCycle runs on enable; it
 * copies the image's current RGB into both target colours, kills any old tween and starts from
 * fully transparent. OnDisable kills the loop.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UISprite_AlphaPulse : MonoBehaviour 
{	
	public Image img;
	public float fadeTime = 0.3f;
	public float fadeDelay = 0.3f;
	public Ease fadeEasing = Ease.Linear;
	private Color fadeColor;
	
	public float appearTime = 0.1f;
	public float appearDelay = 0.1f;
	public Ease appearEasing = Ease.Linear;
	private Color appearColor;
	
	public bool playOnStart = true;
	
	private Tweener tw;
	
	void OnEnable()
	{
		if (playOnStart)
			StartCycle();
	}
	
	void StartCycle() 	
	{
		// The colours are rebuilt from the current RGB on each start, so a tint change takes
		// effect on the next enable.
		fadeColor = new Color(img.color.r, img.color.g, img.color.b, 0);
		appearColor = new Color(img.color.r, img.color.g, img.color.b, 1);
		
		if (tw != null)
		{
			tw.Kill();
			tw = null;
		}
		img.color = fadeColor;
		Appear();
	}
	
	void OnDisable()
	{
		if (tw != null)
		{
			tw.Kill();
			tw = null;
		}
	}
	
	void Fade()
	{
		tw = DOTween.To(()=> img.color, x=> img.color = x, fadeColor, fadeTime).SetDelay(fadeDelay).SetEase(fadeEasing).OnComplete(Appear);
	}
	
	void Appear()
	{
		tw = DOTween.To(()=> img.color, x=> img.color = x, appearColor, appearTime).SetDelay(appearDelay).SetEase(appearEasing).OnComplete(Fade);		
	}
}

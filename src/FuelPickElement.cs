/*
 * Shows one fuel slot as empty, full or overfull, and plays scale and alpha animations to reveal
 * or remove the filled image.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelPickElement : MonoBehaviour 
{
	public Image imgFull;
	public Image imgEmpty;
	public Color full;
	public Color overfull;
	public ObreDor.UI.ScaleImageAppear appearScale;
	public ObreDor.UI.AlphaCanvasAppear appearAlpha;
	private int capacity = 0;
	
	public void SetState(int val)
	{
		// Input is clamped to 0..2. Below 1 hides the full image, makes it transparent and shows
		// the empty one. A value of 1 tints the full image with full and 2 with overfull; for
		// example, 5 becomes 2.
		capacity = Mathf.Clamp(val,0,2);
		if (capacity < 1)
		{
			imgFull.gameObject.GetComponent<CanvasGroup>().alpha = 0;
			imgFull.enabled = false;
			imgEmpty.enabled = true;
		}
		else
		{
			imgFull.gameObject.GetComponent<CanvasGroup>().alpha = 1;
			imgFull.enabled = true;
			imgEmpty.enabled = false;
		}
		
		if (capacity == 1)
			imgFull.color = full;
		else if (capacity == 2)
			imgFull.color = overfull;
	}
	
	public void DisappearPick() 
	{
		imgEmpty.enabled = true;
		appearScale.PlayBack();
		appearAlpha.PlayBack();
	}
	
	public void AppearPick(float delta = 0) {
		imgEmpty.enabled = false;
		imgFull.enabled = true;
		appearScale.PlayTo(delta);
		appearAlpha.Play(delta);
	}
}

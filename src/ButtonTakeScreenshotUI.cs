/*
 * Takes a screenshot through a pooled SaveScreenshot, then shows the result in the share window's
 * image, widened by the screenshot's aspect ratio.
 */
using UnityEngine;

public class ButtonTakeScreenshotUI : MonoBehaviour
{
	public void Take()
	{
		InstancePool.Get<SaveScreenshot>().TakeScreenshot((texture)=>{
			var window = ObreDor.Windows.Show(ObreDor.WindowType.ScreenshotShareWindow);
			var saveScreenshotUI = window.GetComponent<SaveScreenshotUI>();
			// For a 1920x1080 capture this is about 1.78.
			var ratio = (float)texture.width/texture.height;
			saveScreenshotUI.image.GetComponent<RectTransform>().sizeDelta = new Vector2(saveScreenshotUI.image.GetComponent<RectTransform>().sizeDelta.x * ratio, saveScreenshotUI.image.GetComponent<RectTransform>().sizeDelta.y);
			saveScreenshotUI.image.texture = texture;
		});
	}
}

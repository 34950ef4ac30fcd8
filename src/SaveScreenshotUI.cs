using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the image that shows the screenshot on the share window.
/// </summary>
public class SaveScreenshotUI : MonoBehaviour
{
    public RawImage image;
}

using ObreDor;
using TMPro;
using UnityEngine;

/// <summary>
/// Caption and text on the Ok window; its button hides the window.
/// </summary>
public class OneButtonWindow : MonoBehaviour
{
    public TextMeshProUGUI caption;
    public TextMeshProUGUI text;

    public static void Show(string caption, string text)
    {
        var w = Windows.Show(WindowType.Ok).GetComponent<OneButtonWindow>();
        w.caption.text = caption;
        w.text.text = text;
    }
}

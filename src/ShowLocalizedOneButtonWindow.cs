/*
 * On click, shows a one-button window whose caption and text are looked up from the two
 * localization keys set in the inspector.
 */
using UnityEngine;

public class ShowLocalizedOneButtonWindow : MonoBehaviour
{
    public string captionLocalization;
    public string textLocalization;

    public void OnClick()
    {
        OneButtonWindow.Show(Localization.Get(captionLocalization), Localization.Get(textLocalization));
    }
}

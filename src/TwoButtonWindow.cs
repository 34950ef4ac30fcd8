/*
 * Show takes the window of the given type from Windows, writes the four texts into its labels and
 * stores both actions, replacing any left from an earlier Show on the same window.
 */
using System;
using ObreDor;
using TMPro;
using UnityEngine;

/// <summary>
/// Question window: either button closes it, then calls its action (which may be null).
/// </summary>
public class TwoButtonWindow : MonoBehaviour
{
    public TextMeshProUGUI caption;
    public TextMeshProUGUI text;
    public TextMeshProUGUI yesLabel;
    public TextMeshProUGUI noLabel;

    Action onYes;
    Action onNo;

    public static void Show(string caption, string text, string yes, string no, Action onYes, Action onNo, WindowType type)
    {
        var w = Windows.Show(type).GetComponent<TwoButtonWindow>();
        w.caption.text = caption;
        w.text.text = text;
        w.yesLabel.text = yes;
        w.noLabel.text = no;
        w.onYes = onYes;
        w.onNo = onNo;
    }

    public void OnYes()
    {
        Close(onYes);
    }

    public void OnNo()
    {
        Close(onNo);
    }

    void Close(Action action)
    {
        // The window is hidden before the action runs, so an action that opens another window,
        // even this one again, is not hidden straight after.
        GetComponent<Window>().Hide();
        if (action != null)
            action();
    }
}

/*
 * Hides the most recent window after delay, from Hide or a click message, and does nothing when no
 * window is open.
 */
using UnityEngine;
using ObreDor;

public class HideLastWindow : MonoBehaviour
{

    public float delay;

    public void Hide()
    {
        Window win = Windows.GetLastWindow();
        if (win != null)
        {
            win.Hide(delay);
        }
    }

    void OnClick()
    {
        Hide();
    }

}

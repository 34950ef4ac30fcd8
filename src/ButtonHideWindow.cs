/*
 * Hides the assigned window after the configured delay when clicked.
 */
using UnityEngine;

public class ButtonHideWindow : MonoBehaviour
{
    public Window window;
    public float delay;

    public void Hide()
    {
        window.Hide(delay);
    }

    void OnClick()
    {
        Hide();
    }
}

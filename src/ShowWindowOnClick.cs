/*
 * Opens the window of windowType, either from a click message or from a direct Show call.
 */
using ObreDor;
using UnityEngine;

public class ShowWindowOnClick : MonoBehaviour
{
    public WindowType windowType;

    void OnClick()
    {
        Windows.Show(windowType);
    }
    
    public void Show()
    {
        Windows.Show(windowType);
    }
    
}

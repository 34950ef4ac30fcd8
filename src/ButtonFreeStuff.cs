/*
 * Opens a fixed offers web page in the browser when clicked.
 */
using UnityEngine;

public class ButtonFreeStuff : MonoBehaviour
{
    void OnClick()
    {
        Application.OpenURL("http://freestuff.example/offers");
    }
}

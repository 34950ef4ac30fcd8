/*
 * Opens the Android link on Android and the iOS link on every other platform when clicked.
 */
using UnityEngine;

public class OpenLinkPlatform : MonoBehaviour
{
    public string iosLink = "http://mobile-one.example";
    public string androidLink = "https://mobile-two.example";

    public void OnClick()
    {
        Application.OpenURL(
            UnityExtensions.platform == RuntimePlatform.Android ? androidLink : iosLink
            );
    }
}

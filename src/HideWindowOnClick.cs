/*
 * Hides the Window component on this object, or on any object passed to the static helper.
 */
using UnityEngine;

public class HideWindowOnClick : MonoBehaviour
{
    public void OnClick()
    {
        Hide(gameObject);
    }

    public static void Hide(GameObject gameObject)
    {
        Window window = gameObject.GetComponent<Window>();
        window.Hide();
    }

}

using System.Collections;
using UnityEngine;

/// <summary>
/// Sits on the root of every window view. Hiding destroys the view and takes it off the stack;
/// a delay counts in real time, so it also runs while the game is paused.
/// </summary>
public class Window : MonoBehaviour
{
    [System.NonSerialized] public ObreDor.WindowType type;

    public void Hide()
    {
        Hide(0);
    }

    public void Hide(float delay)
    {
        if (delay <= 0)
            Close();
        else
            StartCoroutine(CloseAfter(delay));
    }

    IEnumerator CloseAfter(float delay)
    {
        while (delay > 0)
        {
            yield return null;
            delay -= Time.unscaledDeltaTime;
        }
        Close();
    }

    void Close()
    {
        ObreDor.Windows.Remove(this);
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        ObreDor.Windows.Remove(this);
    }
}

using UnityEngine;

/// <summary>
/// Localize the Unity GUIText, TextMesh or UILabel on the same game object.
/// </summary>

[ExecuteInEditMode]
public class UILocalize : MonoBehaviour
{
    public string key;
    private bool mStarted;

    public string value
    {
        set
        {
            // A null or empty translation is ignored, and the label keeps its current text.
            if (!string.IsNullOrEmpty(value))
            {
                var lbl = GetComponent<TMPro.TextMeshProUGUI>();
                if (lbl != null)
                {
                    lbl.text = value;
                    // Turning the label off and on again forces it to rebuild with the new text.
                    lbl.enabled = false;
                    lbl.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Localize the widget on enable, but only if it has been started already.
    /// </summary>

    void OnEnable ()
    {
        if (mStarted) OnLocalize();
    }

	void Start ()
	{
        mStarted = true;
        OnLocalize();
    }

    /// <summary>
    /// Determine the text to use for localization.
    /// </summary>

    void OnLocalize()
    {
        // If no localization key has been specified, use the label's text as the key
        if (string.IsNullOrEmpty(key))
        {
            var lbl = GetComponent<TMPro.TextMeshProUGUI>();

            if (lbl != null)
            {
                // The key is stored, so later re-localizations look up the original text rather
                // than the translated text.
                key = lbl.text;
            }
        }

        // If we still don't have a key, leave the value as blank
        if (!string.IsNullOrEmpty(key))
        {
            value = Localization.Get(key);
        }
    }
}

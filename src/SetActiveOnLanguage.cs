/*
 * Shows one of two objects depending on whether the current localization language equals the
 * chosen enum value's name.
 */
using UnityEngine;

public enum Languages
{
    ru,
    en,
    ja,
    fr,
    es,
    de
}

public class SetActiveOnLanguage : MonoBehaviour
{
    public Languages language;

    public GameObject activeGO;
    public GameObject notActiveGO;

	void Start () {
	    // Compares by enum name, so Languages.ja matches "ja".
	    if (Localization.language == language.ToString())
	    {
	        activeGO.SetActive(true);
	        notActiveGO.SetActive(false);
	    }
	    else
	    {
            activeGO.SetActive(false);
            notActiveGO.SetActive(true);
	    }
	}
}

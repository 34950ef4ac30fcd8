/*
 * Locks or unlocks a UI element by player level at Start. The required level is read through
 * WellalorConfig under prefsLevelKey, with the inspector value passed along, and the element stays
 * locked while that level is above the current one.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LockOnLevel : MonoBehaviour
{
    public bool Locked { get; private set; }
    public int neededLevel;
    public string prefsLevelKey;

    [Space] public GameObject lockedGameObject;
    public GameObject unlockedGameObject;
    public Button button;
    public TextMeshProUGUI label;


    void Start()
    {
        neededLevel = WellalorConfig.Get(prefsLevelKey, neededLevel);

        // Equal levels unlock: needing 5 at level 5 gives Locked false.
        Locked = neededLevel > LevelManager.Instance.Level;
        lockedGameObject.SetActive(Locked);
        unlockedGameObject.SetActive(!Locked);
        button.enabled = !Locked;
        label.text = Localization.Format("LevelRequired", neededLevel);
    }
}

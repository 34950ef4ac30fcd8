/*
 * Shows the icon at start only if there are affordable garage items the player has not yet looked
 * at.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckGarageUpdates : MonoBehaviour
{
    public GameObject icon;

    private void Start()
    {
        icon.SetActive(GarageItemsObserver.Instance.CheckUpdates());
    }
}

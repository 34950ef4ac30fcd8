/*
 * Grants a one-time premium bonus on click, then after half a second refreshes the counter and
 * swaps this object for its done object.
 */
using UnityEngine;
using ObreDor.UI;

public class BonusForOpenLink : MonoBehaviourExt
{

	public string playerPrefsKey;
    public GameObject doneGameObject;

	public int bonus = 2;

	public void OnClick()
	{
		if (PlayerPrefs.HasKey (playerPrefsKey))
			return;
		// The flag is saved before the delay, so repeat clicks during the wait return early.
		PlayerPrefs.SetInt(playerPrefsKey, 1);
        WaitAndCall(0.5f, () =>
        {
            GivePrizeWindowShower.ShowPremium(bonus);
            InstancePool.Get<SubscribeCounter>().UpdateCounter();

            doneGameObject.SetActive(true);
            gameObject.SetActive(false);            
        });
	}

}

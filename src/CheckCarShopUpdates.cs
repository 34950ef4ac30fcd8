/*
 * Hides the assigned icon on Start, and again each time Init runs.
 */
using UnityEngine;

public class CheckCarShopUpdates : MonoBehaviour
{
	public GameObject icon;
	public BuyableItemType itemType;
	
	void Start () {
		Init();
	}

	public void Init() {
		var hasUpdates = false;
		icon.SetActive(hasUpdates);
	}
}

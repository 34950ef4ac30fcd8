/*
 * On click, deactivates every object in toDisable, then activates toEnable.
 */
using UnityEngine;

public class changeCarFakeButton : MonoBehaviour {
	public GameObject toEnable;
	public GameObject [] toDisable;

	void OnClick(){
		int i;
		for(i=0;i<toDisable.Length;i++){
			toDisable[i].SetActive(false);
		}
		toEnable.SetActive(true);
	}
}

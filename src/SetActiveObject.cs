/*
 * Each time this component is enabled and onAwake is set, activates a target object either at once
 * or after delay seconds through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class SetActiveObject : MonoBehaviour 
{
	public GameObject toShow;
	public float delay = 0;
	public bool onAwake = true;
	
	private void OnEnable()
	{
		if (onAwake)
			Show();
	}
	

	void Show() 
	{
		// An exact zero skips the coroutine, so the target appears in the same frame.
		if (delay == 0)
			toShow.SetActive(true);
		else
			StartCoroutine(ShowDelayed());
	}
	
	IEnumerator ShowDelayed()
	{
		yield return new WaitForSeconds(delay);
		toShow.SetActive(true);
		
		yield return true;
	}
}

/*
 * Toggles the player car's control and its CarCollide component, and repairs the car when
 * collisions are turned on.
 */
using UnityEngine;

public class EnableCarPlayer : MonoBehaviour {

	public void SetCarPlayer(bool value)
	{
		PlayerControl.instance.isActive = value;
	}

	public void SetCarCollider(bool value)
	{
		PlayerControl.instance.GetComponent<CarCollide>().enabled = value;
		if(value)
		{
			GamePlayManager.instance.RepairCar();
		}
			
	}
}

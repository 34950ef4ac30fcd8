using UnityEngine;

/// <summary>
/// A hit damages the car by the impact speed (at least minDamage); when the race's health is gone
/// the race ends through GameOver, which offers the revive. Hits are ignored while disabled and
/// while the body collider sits on IgnoreMobsTemporary after a revive.
/// </summary>
public class CarCollide : MonoBehaviour
{
	public float damagePerSpeed = 1f;
	public float minDamage = 10f;

	void OnCollisionEnter(Collision collision)
	{
		var manager = GamePlayManager.instance;
		if (!enabled || manager == null || manager.IsGameOver())
			return;

		var visuals = GetComponent<CarVisuals>();
		if (visuals != null && visuals.ignoredColliders != null && visuals.ignoredColliders.Length > 0
		    && visuals.ignoredColliders[0].gameObject.layer == LayerMask.NameToLayer("IgnoreMobsTemporary"))
			return;

		manager.DecHealth(Mathf.Max(minDamage, collision.relativeVelocity.magnitude * damagePerSpeed));
		if (DataModel.RaceManager.CurrentRace.Health <= 0)
			manager.GameOver();
	}
}

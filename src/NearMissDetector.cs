/*
 * Each mob car compares its collider bounds with the player's every frame to award a near miss
 * once. The mob becomes a candidate when the intersection z is negative, x is under
 * NEARMISS_DISTANCE and the player exceeds SPEED_OVER_N. When z later turns positive, a candidate
 * scores a combo, plays a sound and shows the GUI effect, and nearMissed blocks any repeat.
 */
using UnityEngine;

public class NearMissDetector : MonoBehaviour
{
	public MobCar mob;
	public ME.MECollider me_collider;
	public ME.MECollider other;

	void Start () {
	
	}
	
	void Update () {
		// The player collider is picked up lazily, because PlayerControl.instance may not exist
		// yet when this starts.
		if (other == null && PlayerControl.instance != null)
			other = PlayerControl.instance.mecollider;
			
		if (me_collider == null || other == null)
			return;

		if (mob.nearMissed || !mob.isAlive )
			return;

		var intersection = me_collider.GetBounds().Intersects_values(other.GetBounds());

		if (intersection.z < 0 && intersection.x < Constants.Default.NEARMISS_DISTANCE)
			onNearMissEnter();
			
		if (mob.nearMissCondidate && intersection.z>0) {
			NearMiss();
		}
	}

	void onNearMissEnter() {
		if (PlayerControl.instance.control.currentSpeed > Constants.Default.SPEED_OVER_N)
			mob.nearMissCondidate = true;
	}

	void NearMiss() {
		var comboManager = ComboManager.getInstance();
		var points = comboManager.AddNearMissCombo();
		mob.nearMissCondidate = false;
		mob.nearMissed = true;
		// Pitch rises 0.2 per combo point, clamped to 1–2, so 3 points give 1.6.
		MasterAudio.PlaySoundAndForget("nearmiss", 1, Mathf.Clamp(1f + points * 0.2f, 1f, 2f));

		guiEffectsManager.getInstance().NearMiss(points);
	}
}

/*
 * Shows the revive choices after a crash and later closes them. Show opens the free-video, gold
 * and finish options, or goes straight to the finish window when video revives are all used.
 * isShown makes each exit run once per Show. WaitForContinue sets waitFlag, which blocks the
 * finish path until HideAndContinue clears it.
 */
using ObreDor;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ReviveManager : MonoBehaviour
{
	public static ReviveManager Instance { get; private set; }

	public Showable reviveFreeGO;
	public Showable reviveGoldGO;
	public Showable finishGO;

	bool isShown;

	void Awake() {
		Instance = this;
	}

	public void Show() {
		isShown = true;

		// Only the Video reason is checked. AllUsed skips the revive options entirely.
		if (DataModel.RaceManager.CurrentRace.CanRevive(ReviveReason.Video) == ReviveStatus.AllUsed) {
			HideAndShowFinishWindow();
			return;
		}
			
		// The free option also needs a video to be available. The gold and finish options need
		// only their references.
		if (reviveFreeGO != null && VideoManager.CanShowVideo() ) {
			reviveFreeGO.gameObject.SetActive(true);
			reviveFreeGO.Show();
			reviveFreeGO.GetComponent<reviveButtonTime>().StartTimer();
		}
		if (reviveGoldGO != null) {
			reviveGoldGO.gameObject.SetActive(true);
			reviveGoldGO.Show();
			reviveGoldGO.GetComponent<reviveButtonTime>().StartTimer();
		}
		if (finishGO != null) {
			finishGO.gameObject.SetActive(true);
			finishGO.Show();
		}
	}
	
	public void HideAndShowFinishWindow() {
		// The banner is hidden even when the guard below returns early.
		BannerAds.HideAd();
		if (!isShown || waitFlag)
			return;

		SetOnPlace();
		// Hides windows newest first; the loop ends only when the created count reaches zero.
		while (ObreDor.Windows.GetCountCreated() > 0) {
			ObreDor.Windows.GetLastWindow().Hide(0);
		}
		DataModel.RaceManager.AbortRace();
		FinishWindowManager.Show(false);
	}

	bool waitFlag;
	public void WaitForContinue() {
		waitFlag = true;
		// Unpauses without forceOne, so the time scale saved at pause time comes back.
		PauseManager.setPause(false);
	}
	
	public void HideAndContinue() {
		if (!isShown)
			return;

		SetOnPlace();
		waitFlag = false;
	}

	void SetOnPlace() {
		isShown = false;
		if(reviveFreeGO != null) {
			reviveFreeGO.Hide();
			reviveFreeGO.GetComponent<reviveButtonTime>().StopTimer();
		}
		if(reviveGoldGO != null) {
			reviveGoldGO.Hide();
			reviveGoldGO.GetComponent<reviveButtonTime>().StopTimer();
		}
		if(finishGO != null) {
			finishGO.Hide();
		}
	}

}

/*
 * Fills the mission description panel from the lobby map's current pick. Start subscribes to the
 * map's mission-change callback and fills in once for the pick already current, and each change
 * rewrites distance, time, reward and needed power. GoToGarage reports the current mission index
 * and opens the car shop for the stored power.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MissionDescUI : MonoBehaviour
{
    public TextMeshProUGUI distance;
    public TextMeshProUGUI time;
    public TextMeshProUGUI reward;
    public TextMeshProUGUI powerNeeded;
    private int neededPower = 0;

    LobbyMap map;

    void Start()
    {
        map = InstancePool.Get<LobbyMap>();
        map.OnCurrentMissionChanged += OnMission;
        // map.currentPick must already be set, since its missionData is read at once.
        OnMission(map.currentPick);
    }

    public void OnMission(MissionPick pick)
    {
        distance.text = Localization.Format("XKm", pick.missionData.distanceKm);
        time.text = ((float)pick.missionData.timeLeftSec).FormatMinuteTime();
        reward.text = pick.missionData.Prize.ToString();
        // Rounded up to a whole power so GoToGarage asks for no less than the last mission shown needs.
        neededPower = (int)Mathf.Ceil(pick.missionData.powerNeeded);
        powerNeeded.text = Localization.Format("PowerNeededDescription", neededPower);
    }

    public void GoToGarage()
    {
        // Reads the map's current pick, while neededPower comes from the last OnMission call.
        GameAnalyticsEvents.GoToGarage(map.currentPick.missionData.index);
        CarShopEventLauncher.ShowCarWithPower(neededPower);
    }
}

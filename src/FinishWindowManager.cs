/*
 * Fills the end-of-race window from the current race and handles the rewarded-video cash doubling.
 * Show opens the window and sets the win or crash caption. On a won mission it pays the mission
 * prize and stores the race time as the mission record. Start copies distance, near misses, max
 * combo, opposite-lane time, points and bonuses into labels, animates a decorative slider and
 * counts the final cash up from 0 to race.Gold. ShowVideoX2 pays race.Gold once more after a
 * finished video and animates the label to double.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using ObreDor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class FinishWindowManager : MonoBehaviour
{
    public TextMeshProUGUI distanceValue;
    public TextMeshProUGUI nearMissesValue;
    public TextMeshProUGUI maxcomboValue;
    public TextMeshProUGUI opposingLaneValue;
    public TextMeshProUGUI scoresValue;
    public TextMeshProUGUI distanceGold;
    public TextMeshProUGUI nearMissesGold;
    public TextMeshProUGUI maxcomboGold;
    public TextMeshProUGUI opposingLaneGold;
    public TextMeshProUGUI carBonus;
    public TextMeshProUGUI carBonusGold;
    public TextMeshProUGUI boosterBonus;
    public TextMeshProUGUI boosterBonusGold;
    public Slider fakeSlider;
    
    public TextMeshProUGUI finalCashValue;
    public GameObject cashX2Button;
    public TextMeshProUGUI caption;
    public GameObject restartGO;
    public GameObject passedGO;
    public TextMeshProUGUI missionMoney;

    public static void Show(bool win)
    {
        var v = Windows.Show(WindowType.FinishGame).GetComponentInChildren<FinishWindowManager>();
        v.caption.text = win ? Localization.Get("WinKey") : Localization.Get("CrashedKey");
        v.restartGO.SetActive(!win);
        // restartGO is shown only on a loss; passedGO only on a win while mission data is set.
        if (win && StartRaceButton.missionData != null)
        {
            var data = StartRaceButton.missionData;
            v.passedGO.SetActive(true);
            var prize = data.Prize;
            DataModel.PlayerInfo.Gold += prize;
            v.missionMoney.text = prize.ToString();
        
            // Record is overwritten with each winning run's elapsed time, without comparing it to
            // an earlier value.
            StartRaceButton.missionData.Record = DataModel.RaceManager.CurrentRace.RaceTimer.ElapsedTime;
        }
        else
        {
            v.passedGO.SetActive(false);
        }
    }

    private void Start()
    {
        var race = DataModel.RaceManager.CurrentRace;
        var carBonus = race.car.CarBonus;
        distanceValue.text = race.Distance.ToString("F2") + " km";
        distanceGold.text = race.DistanceMoney.ToString();
        nearMissesValue.text = "x" + race.nearMissCombos;
        nearMissesGold.text = race.NearMissMoney.ToString();
        maxcomboValue.text = Localization.Get("ComboKey") + " x" + race.maxCombo;
        maxcomboGold.text = race.MaxComboMoney.ToString();
        opposingLaneValue.text = race.TimeOnLane.ToString("F2") + " " + Localization.Get("SecShortKey");
        opposingLaneGold.text = race.TimeOnLaneMoney.ToString();
        scoresValue.text = (int)race.PointsWithBonus + " " + Localization.Get("PointsKey");
        // Any PointsBonus above 1 appends the fixed (x2) marker, whatever its actual value.
        if (race.PointsBonus > 1) scoresValue.text += "(x2)";
        this.carBonus.text = race.carBonus + "%";
        // pureGold is cast to int before scaling, so the shown bonus can have a fraction: pureGold
        // 150 with carBonus 15 shows 22.5.
        this.carBonusGold.text = ((int)race.pureGold * (race.carBonus / 100f)) + "";
        if (race.GoldBonus > 1)
        {
            boosterBonus.text = Localization.Format("BoosterValueKey", "x2");
            boosterBonusGold.text = race.pureGold.ToString();
        }
        else
        {
            boosterBonus.text = Localization.Get("NoBoosterKey");
        }

        fakeSlider.value = 0.1f;
        // SetUpdate(true) makes these tweens ignore Time.timeScale, so they still run if the game
        // is time-stopped.
        fakeSlider.DOValue(Random.Range(0.2f, 0.9f), 1.8f).SetUpdate(true).SetEase(Ease.Linear).SetDelay(0.3f);
        finalCashValue.text = "0";
        // The count starts after 2 s, close to the end of the slider's 2.1 s run (0.3 s delay plus
        // 1.8 s).
        DOTween.To(() => 0, x => finalCashValue.text = x.ToString(), (int) (race.Gold), 2f).SetDelay(2f).SetUpdate(true);
        if (!VideoManager.CanShowVideo())
        {
            cashX2Button.SetActive(false);
        }
    }

    public void ShowVideoX2()
    {
        VideoManager.ShowVideo(result =>
        {
            // Only a fully watched video pays; a skipped or failed one leaves the button visible.
            if (result == global::UnityEngine.Advertisements.ShowResult.Finished)
            {
                X2Money();
            }
        });
    }

    void X2Money()
    {
        // Hiding the button first stops a second doubling from the same window.
        cashX2Button.SetActive(false);
        var race = DataModel.RaceManager.CurrentRace;
        var gold = race.Gold;
        Debug.Log("race.Gold x2 " + race.Gold);
        DataModel.PlayerInfo.Gold += gold;
        var g = (int)gold;
        // The label counts from g to 2g; for example, race.Gold 340 adds 340 to the player and
        // shows 340 rising to 680.
        DOTween.To(() => g, x => finalCashValue.text = x.ToString(), g * 2, 1f).SetUpdate(true);
    }
}

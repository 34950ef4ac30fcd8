/*
 * Mission tests drive the lobby map and its store button, covering pick states from saved
 * progress, the car the shop opens on for each mission's power need, and what a replay pays and
 * keeps. StoreOpensOn is the shared path: it loads the lobby if needed, clicks a pick, presses the
 * store button, checks the analytics event, waits for the car shop and returns the shop panel
 * title. Progress is written through ObscuredPrefs before Play.Boot so the lobby reads it at
 * start-up.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class MissionTests : TestBase
{
    public override void Dispose()
    {
        // The car shop's launcher clears this once it has shown the car; a test that stops earlier leaves it set.
        CarShopEventLauncher.show = false;
        base.Dispose();
    }

    // The store button of a mission, then the car shop until its launcher has shown the car: the shop panel's title.
    static string StoreOpensOn(int mission)
    {
        // The lobby is loaded only when absent, so calls made from the car shop return to it
        // first.
        if (InstancePool.Get<LobbyMap>() == null)
        {
            Loading.LoadScene(Constants.Scenes.LOBBY);
            Assert.True(GameHost.RunUntil(() => InstancePool.Get<LobbyMap>() != null, 10f));
        }
        var lobby = InstancePool.Get<LobbyMap>();
        lobby.picks[mission].OnPointerClick(null);
        Assert.True(lobby.GoStoreButton.activeSelf);
        GameHost.Press(lobby.GoStoreButton);
        // Last takes the newest event, so events from earlier calls in the same test do not match.
        Assert.Equal(mission, (int)WellalorAnalytics.Events.Last(e => e.Key == "Go to garage on mission").Value["Mission"]);
        Assert.True(GameHost.RunUntil(() => Application.loadedLevelName == Constants.Scenes.CAR_SHOP, 10f));
        // 1.5 s gives the launcher time to show the car and clear show, which the next assertion
        // requires.
        GameHost.Run(1.5f);
        Assert.False(CarShopEventLauncher.show);
        return InstancePool.Get<BuyItemPanel>().Title.text;
    }

    [Fact]
    public void LobbyMapShowsDoneCurrentAndLockedMissionsAndEachStoreButtonOpensTheShopOnAStrongEnoughCar()
    {
        // With currentMission 2 and a 65 s record on map 0, picks 0 and 1 are done, pick 2 is
        // current and difficult, and picks 3 and 4 are locked.
        ObscuredPrefs.SetInt("currentMission", 2);
        ObscuredPrefs.SetFloat("MapRecord0", 65f);
        Play.Boot(dataPath);
        var lobby = InstancePool.Get<LobbyMap>();
        var states = System.Array.ConvertAll(lobby.picks, p => p.pickState);
        Assert.Equal(new[] { MissionPick.State.DONE, MissionPick.State.DONE, MissionPick.State.DIFFICULT,
            MissionPick.State.LOCKED, MissionPick.State.LOCKED }, states);
        Assert.Equal(MissionPick.State.DIFFICULT, lobby.picks[2].missionData.state);
        Assert.Same(lobby.picks[2], lobby.currentPick);
        Assert.True(lobby.raceDifficultButton.activeSelf);
        Assert.True(lobby.GoStoreButton.activeSelf);
        Assert.False(lobby.raceEasyButton.activeSelf);

        lobby.picks[0].OnPointerClick(null);
        Assert.Equal(Localization.Format("RecordCaption", 65f.FormatMinuteTime()), lobby.picks[0].Description.text);
        Assert.True(lobby.raceEasyButton.activeSelf);
        lobby.picks[3].OnPointerClick(null);
        Assert.Equal(Localization.Get("LockedCaption"), lobby.picks[3].Description.text);
        Assert.True(lobby.raceLockedButton.activeSelf);
        Assert.False(lobby.raceEasyButton.activeSelf);

        lobby.picks[2].OnPointerClick(null);
        Assert.Equal("1500", lobby.GetComponentInChildren<MissionDescUI>().reward.text);
        // Mission 2's power need, reported as 145, opens the shop on Comet, while mission 1 opens
        // it on Bolt.
        Assert.Equal("Comet", StoreOpensOn(2));
        Assert.Equal(145, CarShopEventLauncher.power);
        Assert.Equal("Comet", GameHost.Find<CurrentCarObserver>().carName.text);
        Assert.Equal("Bolt", StoreOpensOn(1));

        // Opening the car shop directly, without a store button, shows Ascari and leaves the panel
        // title empty.
        Loading.LoadScene(Constants.Scenes.CAR_SHOP);
        Assert.True(GameHost.RunUntil(() => Application.loadedLevelName == Constants.Scenes.CAR_SHOP, 10f));
        GameHost.Run(1.5f);
        Assert.Equal("Ascari", GameHost.Find<CurrentCarObserver>().carName.text);
        Assert.Equal("", InstancePool.Get<BuyItemPanel>().Title.text);

        // Unlocking up to mission 4 gives picks 3 and 4 store buttons, and both open on Comet.
        ObscuredPrefs.SetInt("currentMission", 4);
        Assert.Equal("Comet", StoreOpensOn(3));
        Assert.Equal("Comet", StoreOpensOn(4));
    }

    [Fact]
    public void AFractionalPowerNeedAsksTheShopForTheNextWholePower()
    {
        ObscuredPrefs.SetInt("currentMission", 2);
        Play.Boot(dataPath);
        // Bolt's rank 139 is short of 139.5.
        var lobby = InstancePool.Get<LobbyMap>();
        // A need of 139.5 is rounded up to 140.
        lobby.picks[2].missionData.powerNeeded = 139.5f;
        // Pick 0 is selected first so that StoreOpensOn's click on pick 2 changes the selection.
        lobby.picks[0].OnPointerClick(null);
        Assert.Equal("Comet", StoreOpensOn(2));
        Assert.Equal(140, CarShopEventLauncher.power);
    }

    [Fact]
    public void ReplayingADoneMissionPaysTheRepeatPrizeAndKeepsProgressAndTheBetterRecord()
    {
        ObscuredPrefs.SetInt("currentMission", 2);
        // A 20 s record must survive the replay, so only a better time replaces it.
        ObscuredPrefs.SetFloat("MapRecord0", 20f);
        Play.Boot(dataPath);
        int gold = DataModel.PlayerInfo.Gold;
        var race = Play.StartRace(0);
        Assert.True(GameHost.RunUntil(() => race.IsFinished, 80f, 0.1f));

        // A replayed done mission pays 75 instead of the first-win prize, and currentMission stays
        // at 2.
        Assert.Equal("75", Play.Finish().missionMoney.text);
        Assert.Equal(gold + race.Gold + 75, (int)DataModel.PlayerInfo.Gold);
        Assert.Equal(2, ObscuredPrefs.GetInt("currentMission", 0));
        Assert.Equal(20f, StartRaceButton.missionData.Record);
    }
}

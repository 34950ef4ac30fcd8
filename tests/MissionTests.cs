using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class MissionTests : TestBase
{
    public override void Dispose()
    {
        // The car shop's own launcher clears this once it has shown the car; the host's shop holds none.
        CarShopEventLauncher.show = false;
        base.Dispose();
    }

    [Fact]
    public void LobbyMapShowsDoneCurrentAndLockedMissionsAndSendsToTheGarage()
    {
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
        var desc = lobby.GetComponentInChildren<MissionDescUI>();
        Assert.Equal("1500", desc.reward.text);
        desc.GoToGarage();
        Assert.True(GameHost.RunUntil(() => Application.loadedLevelName == Constants.Scenes.CAR_SHOP, 10f));
        Assert.Equal(145, CarShopEventLauncher.power);
    }

    [Fact]
    public void ReplayingADoneMissionPaysTheRepeatPrizeAndKeepsProgressAndTheBetterRecord()
    {
        ObscuredPrefs.SetInt("currentMission", 2);
        ObscuredPrefs.SetFloat("MapRecord0", 20f);
        Play.Boot(dataPath);
        int gold = DataModel.PlayerInfo.Gold;
        var race = Play.StartRace(0);
        Assert.True(GameHost.RunUntil(() => race.IsFinished, 80f, 0.1f));

        Assert.Equal("75", Play.Finish().missionMoney.text);
        Assert.Equal(gold + race.Gold + 75, (int)DataModel.PlayerInfo.Gold);
        Assert.Equal(2, ObscuredPrefs.GetInt("currentMission", 0));
        Assert.Equal(20f, StartRaceButton.missionData.Record);
    }
}

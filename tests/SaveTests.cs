/*
 * Checks how the player data model is saved and loaded. Pausing or quitting the app writes player
 * info, inventory and race records to PlayerPrefs, and resuming does not; each later Boot builds a
 * new DataModel from what was written. A server payload sent through UpdateDataModel reuses the
 * saved JSON strings under the same keys. The last test checks the gold and premium limits, the
 * cheater flag, and the MoneyObserver labels that follow the gold.
 */
using CodeStage.AntiCheat.Detectors;
using TMPro;
using UnityEngine;
using Xunit;

public class SaveTests : TestBase
{
    [Fact]
    public void PausingTheAppSavesPlayerInventoryAndRecordsForTheNextStart()
    {
        Play.Boot(dataPath);
        var old = DataModel.Instance;
        DataModel.PlayerInfo.Gold = 1234;
        // Buying spends gold, so the gold to compare against is read only after the purchase and
        // the race.
        Assert.Equal(PurchaseResult.Success, DataModel.Inventory.Purchase(GarageManager.Instance.GetItem("ColorRed").BuyableItem));
        Race.raceCombos = new RaceCombos();
        DataModel.RaceManager.StartRace().AddDistance(2.5f);
        // Even an aborted race keeps its 2.5 distance as the first best-stats entry.
        DataModel.RaceManager.AbortRace();
        int gold = DataModel.PlayerInfo.Gold;

        // SendPause(true) writes the data, and the second Boot reloads it into a new DataModel
        // instance.
        Application.SendPause(true);
        Play.Boot(dataPath);

        Assert.NotSame(old, DataModel.Instance);
        Assert.Equal(gold, (int)DataModel.PlayerInfo.Gold);
        Assert.Contains("ColorRed", DataModel.Inventory.CurrentCar.boughtItemsId);
        Assert.Equal(2.5f, (float)DataModel.RaceManager.bestStats[0].distance);
    }

    [Fact]
    public void FirstRunHasDefaultsResumeDoesNotSaveAndQuitDoes()
    {
        Play.Boot(dataPath);
        // With nothing saved, the first run starts with 500 gold, 0 premium, the name "Player" and
        // CarAscari.
        Assert.Equal(500, (int)DataModel.PlayerInfo.Gold);
        Assert.Equal(0, (int)DataModel.PlayerInfo.Premium);
        Assert.Equal("Player", DataModel.PlayerInfo.PlayerName);
        Assert.Equal("CarAscari", DataModel.Inventory.CurrentCar.id);

        DataModel.PlayerInfo.Gold = 700;
        // SendPause(false) writes nothing, so the reboot goes back to the saved 500 and the 700 is
        // lost.
        Application.SendPause(false);
        Play.Boot(dataPath);
        Assert.Equal(500, (int)DataModel.PlayerInfo.Gold);

        DataModel.PlayerInfo.Gold = 800;
        Application.Quit();
        Play.Boot(dataPath);
        Assert.Equal(800, (int)DataModel.PlayerInfo.Gold);
        // After a quit and reboot dataModelChanged reads true, while both server loads below leave
        // it false.
        Assert.True(DataModel.dataModelChanged);
    }

    [Fact]
    public void ServerPayloadReplacesTheDataAndABrokenOneKeepsWhatLoadedBeforeIt()
    {
        Play.Boot(dataPath);
        DataModel.PlayerInfo.Gold = 900;
        DataModel.Inventory.ResetInventory("CarBolt");
        Application.SendPause(true);
        // The three saved JSON strings are kept so the test can build a server payload from them.
        string inv = PlayerPrefs.GetString("inventory"), rm = PlayerPrefs.GetString("raceManager"), pi = PlayerPrefs.GetString("playerInfo");

        DataModel.PlayerInfo.Gold = 10;
        DataModel.Inventory.ResetInventory();
        // Each saved string sits under its own key inside "payload". Loading it brings back 900
        // gold and CarBolt over the changed values.
        DataModel.UpdateDataModel("{\"payload\": {\"inventory\": " + inv + ", \"raceManager\": " + rm + ", \"playerInfo\": " + pi + "}}");
        Assert.Equal(900, (int)DataModel.PlayerInfo.Gold);
        Assert.Equal("CarBolt", DataModel.Inventory.CurrentCar.id);
        Assert.False(DataModel.dataModelChanged);

        DataModel.PlayerInfo.Gold = 10;
        DataModel.Inventory.ResetInventory();
        // This payload has only the inventory key: the inventory is restored, and player info
        // keeps the 10 gold set just before.
        DataModel.UpdateDataModel("{\"payload\": {\"inventory\": " + inv + "}}");
        Assert.Equal("CarBolt", DataModel.Inventory.CurrentCar.id);
        Assert.Equal(10, (int)DataModel.PlayerInfo.Gold);
        Assert.False(DataModel.dataModelChanged);
    }

    [Fact]
    public void BalancesOverTheLimitsFlagACheaterAndLabelsFollowTheGold()
    {
        Play.Boot(dataPath);
        var money = new GameObject("Money");
        money.SetActive(false);
        var labels = money.AddComponent<MoneyObserver>();
        labels.cashLabel = money.AddComponent<TextMeshProUGUI>();
        labels.premiumLabel = new GameObject().AddComponent<TextMeshProUGUI>();
        labels.useTweening = true;
        // Activating the panel again starts the observer with tweening on; 0.1 s is enough for the
        // label to read 500.
        money.SetActive(true);
        GameHost.Run(0.1f);
        Assert.Equal("500", labels.cashLabel.text);
        // A hidden panel's labels catch up and follow the gold again once it is shown.
        money.SetActive(false);
        DataModel.PlayerInfo.Gold = 700;
        money.SetActive(true);
        DataModel.PlayerInfo.Gold = 800;
        GameHost.Run(1.5f);
        Assert.Equal("800", labels.cashLabel.text);
        var info = DataModel.PlayerInfo;
        int delta = 0;
        info.MoneyChanged += d => delta = d;

        // A balance of exactly 10,000,000 is accepted and shown in full, and the cheater flag
        // stays off.
        info.Gold = 10000000;
        GameHost.Run(1.5f);
        Assert.Equal("10000000", labels.cashLabel.text);
        Assert.False(info.IsCheater);
        // One step over the limit sets IsCheater and drops gold below 300, yet MoneyChanged still
        // reports the +5 change.
        info.Gold += 5;
        Assert.True(info.IsCheater);
        Assert.InRange((int)info.Gold, 0, 299);
        Assert.Equal(5, delta);

        info.Premium = 10000;
        // Premium accepts 10000, but one more resets it to 0.
        info.Premium += 1;
        Assert.Equal(0, (int)info.Premium);

        Play.Boot(dataPath);
        DataModel.PlayerInfo.Gold = 5000;
        // A report from the cheat detector flags the player and also cuts gold below 300.
        ObscuredCheatingDetector.ReportCheat();
        Assert.True(DataModel.PlayerInfo.IsCheater);
        Assert.InRange((int)DataModel.PlayerInfo.Gold, 0, 299);
    }
}

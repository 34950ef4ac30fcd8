/*
 * Plays through garage purchases. GoToShop boots the game and waits for the car-shop scene, and
 * GameHost presses list buttons and panel buttons the way a player would. The purchase tests rely
 * on the starting gold of 500 seen after boot. The later tests call Inventory.Purchase directly to
 * check its order of checks (level, then price in gold or premium, then ownership) and that
 * nothing is charged twice.
 */
using System.Linq;
using ObreDor;
using UnityEngine;
using Xunit;

public class GarageTests : TestBase
{
    /// <summary>
    /// Waits up to 10 seconds for the scene to load, then runs half a second more so the shop's
    /// objects can finish setting themselves up.
    /// </summary>
    static void GoToShop()
    {
        Play.Boot(Application.persistentDataPath);
        Loading.LoadScene(Constants.Scenes.CAR_SHOP);
        Assert.True(GameHost.RunUntil(() => Application.loadedLevelName == Constants.Scenes.CAR_SHOP, 10f));
        GameHost.Run(0.5f);
    }

    static UI_BuyableItem Item(UI_BuyableItemsManager list, string id)
    {
        // First throws when no button shows the id, so a missing item fails right here.
        return list.mButtons.First(b => b.itemView.Id == id);
    }

    [Fact]
    public void BuyingAColourInTheCarShopChargesGoldAndInstallsIt()
    {
        GoToShop();
        Assert.Equal("Ascari", GameHost.Find<CurrentCarObserver>().carName.text);
        var list = GameHost.ShowShopList(BuyableItemType.Color);
        var red = Item(list, "ColorRed");
        GameHost.Press(red);
        var panel = InstancePool.Get<BuyItemPanel>();
        Assert.Equal("Racing red", panel.Title.text);
        Assert.Equal("300", panel.PriceLabel.text);
        Assert.True(panel.BuyButton.activeSelf);

        GameHost.Press(panel.BuyButton);
        // The 300 price comes off the starting 500, leaving 200.
        Assert.Equal(200, (int)DataModel.PlayerInfo.Gold);
        Assert.True(DataModel.Inventory.IsInInventory(red.itemView.BuyableItem));
        Assert.True(DataModel.Inventory.IsInstalled(red.itemView.BuyableItem));
        // Buying also installs the colour into the Color slot of the current car.
        Assert.Equal("ColorRed", DataModel.Inventory.CurrentCar.GetIdInSlot(BuyableItemType.Color));
        Assert.True(panel.InstallButton.activeSelf);
        Assert.False(panel.BuyButton.activeSelf);
        Assert.True(red.activeImge.enabled);
    }

    [Fact]
    public void ACarTooDearOpensNotEnoughMoneyAndWithGoldItIsBought()
    {
        GoToShop();
        // The car view, hidden and shown again, still follows the car shown.
        var observer = GameHost.Find<CurrentCarObserver>();
        observer.gameObject.SetActive(false);
        // Switching the car view off and on again checks that it still follows selection changes
        // after being re-enabled.
        observer.gameObject.SetActive(true);
        var list = GameHost.ShowShopList(BuyableItemType.Car);
        GameHost.Press(Item(list, "CarBolt"));
        Assert.Equal("Bolt", observer.carName.text);
        var panel = InstancePool.Get<BuyItemPanel>();
        Assert.Equal("3000", panel.PriceLabel.text);

        GameHost.Press(panel.BuyButton);
        // 500 gold is short of the 3000 price, so the NotEnoughMoney window opens and nothing is
        // bought or charged.
        Assert.Equal(WindowType.NotEnoughMoney, Windows.GetLastWindow().type);
        Assert.False(DataModel.Inventory.IsCarInInventory("CarBolt"));
        Assert.Equal(500, (int)DataModel.PlayerInfo.Gold);

        Windows.GetLastWindow().Hide();
        DataModel.PlayerInfo.Gold = 5000;
        GameHost.Press(panel.BuyButton);
        Assert.True(DataModel.Inventory.IsCarInInventory("CarBolt"));
        // With 5000 gold the purchase succeeds: 5000 - 3000 = 2000.
        Assert.Equal(2000, (int)DataModel.PlayerInfo.Gold);
        Assert.True(panel.InstallButton.activeSelf);
    }

    [Fact]
    public void AffordableUnseenItemsAreMarkedNewUntilWatched()
    {
        GoToShop();
        var items = new GameObject("GarageItems").AddComponent<GarageItemsObserver>();
        GameHost.Run(0.1f);
        items.Watch("ColorRed");
        Assert.False(items.IsNotWatched("ColorRed"));
        // Once ColorRed has been watched, no colour counts as new, while unseen vinyls still do.
        Assert.False(items.IsNewItemsFound(BuyableItemType.Color));
        Assert.True(items.IsNewItemsFound(BuyableItemType.Vynil));
    }

    [Fact]
    public void AnAnimatedColourChangeCarriesEveryPropertyEvenWhenTheColourMatches()
    {
        Play.Boot(dataPath);
        var car = new GameObject("Car").AddComponent<CarResources>();
        car.bodyMaterial = new Material();
        car.bodyMaterial.SetFloat("_SpecPower", 1f);
        var target = new Material();
        target.SetFloat("_SpecPower", 5f);
        MaterialManager.ChangeColorAnimating(car, target, false);
        GameHost.Run(1f);
        // The colour itself does not change here, yet after the 1-second animation the target's
        // _SpecPower of 5 has still been carried over.
        Assert.Equal(5f, car.bodyMaterial.GetFloat("_SpecPower"));
    }

    [Fact]
    public void PurchaseChecksLevelThenPriceInGoldOrPremiumAndNeverChargesTwice()
    {
        Play.Boot(dataPath);
        var inventory = DataModel.Inventory;
        var info = DataModel.PlayerInfo;
        var disk = GarageManager.Instance.GetItem("DiskSport").BuyableItem;
        var gold = GarageManager.Instance.GetItem("ColorGold").BuyableItem;
        var red = GarageManager.Instance.GetItem("ColorRed").BuyableItem;
        info.Gold = 5000;

        // The level check comes first: DiskSport fails with LowLevel and no gold is taken.
        Assert.Equal(PurchaseResult.LowLevel, inventory.Purchase(disk));
        Assert.Equal(5000, (int)info.Gold);

        // ColorGold is priced in premium; with no premium set, the result is still NotEnoughGold.
        Assert.Equal(PurchaseResult.NotEnoughGold, inventory.Purchase(gold));
        info.Premium = 25;
        Assert.Equal(PurchaseResult.Success, inventory.Purchase(gold));
        // Buying ColorGold takes 20 of the 25 premium and leaves gold untouched.
        Assert.Equal(5, (int)info.Premium);
        Assert.Equal(5000, (int)info.Gold);

        Assert.Equal(PurchaseResult.Success, inventory.Purchase(red));
        Assert.Equal(4700, (int)info.Gold);
        BuyableItem bought = null;
        inventory.BoughtEvent += i => bought = i;
        // A repeat purchase returns AlreadyInInventory and charges nothing, but BoughtEvent still
        // fires with the item.
        Assert.Equal(PurchaseResult.AlreadyInInventory, inventory.Purchase(red));
        Assert.Same(red, bought);
        Assert.Equal(4700, (int)info.Gold);

        var upgrade = new DiskBuyableItem { id = "UpgradeNitro", itemType = BuyableItemType.Upgrade };
        upgrade.price.gold = 100;
        Assert.Equal(PurchaseResult.Success, inventory.Purchase(upgrade));
        Assert.True(inventory.IsUpgradeInInventory("UpgradeNitro"));
        Assert.Equal(PurchaseResult.AlreadyInInventory, inventory.Purchase(upgrade));
        // The upgrade costs 100 once (4700 - 100 = 4600); buying it again takes nothing.
        Assert.Equal(4600, (int)info.Gold);

        info.Gold = 300;
        // A balance exactly equal to the price is enough and leaves 0.
        Assert.Equal(PurchaseResult.Success, new Price { gold = 300 }.Buy());
        Assert.Equal(0, (int)info.Gold);
    }
}

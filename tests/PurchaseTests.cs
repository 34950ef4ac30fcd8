/*
 * Purchase tests build in-app purchase buttons by hand and check store prices, grants and restores
 * against Billing, where MarkPaidForTest flags a store product as paid. Pack and Track create
 * their component on an inactive GameObject and fill every field before activating it, so the
 * component's activation code sees a complete setup. Billing ids are a prefixed form of the
 * button's productId.
 */
using System.Linq;
using ObreDor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;

public class PurchaseTests : TestBase
{
    static BuyInappButtonOnClick Pack(string product, int gold, int premium)
    {
        var go = new GameObject(product);
        go.SetActive(false);
        var b = go.AddComponent<BuyInappButtonOnClick>();
        b.productId = product;
        b.go = go;
        b.moneyAmount = gold;
        // moneyAmount is granted as gold and goldAccount as premium, as the balances after payment
        // show.
        b.goldAccount = premium;
        b.priceLabel = new GameObject().AddComponent<TextMeshProUGUI>();
        b.moneyLabel = new GameObject().AddComponent<TextMeshProUGUI>();
        go.SetActive(true);
        return b;
    }

    static ButtonUnlockTrack Track(string product)
    {
        var go = new GameObject(product);
        go.SetActive(false);
        var t = go.AddComponent<ButtonUnlockTrack>();
        t.productId = product;
        t.lockGO = new GameObject("Lock");
        t.unlockGO = new GameObject("Unlock");
        t.unlockGO.SetActive(false);
        t.button = go.AddComponent<Button>();
        t.button.enabled = false;
        go.SetActive(true);
        return t;
    }

    [Fact]
    public void GoldPackShowsItsStorePriceGrantsNothingUnpaidAndWhenPaidIsBoughtAndRestored()
    {
        Play.Boot(dataPath);
        var pack = Pack("gold_pack_1", 1000, 5);
        var unknown = Pack("no_such_pack", 1, 1);
        GameHost.Run(0.1f);
        Assert.Equal("0.99 USD", pack.priceLabel.text);
        // The money label shows the two amounts combined: 1000 + 5 = 1005.
        Assert.Equal(1005.FormatInteger(), pack.moneyLabel.text);
        // A product the store does not know hides its own button.
        Assert.False(unknown.gameObject.activeSelf);

        GameHost.Press(pack);
        // An unpaid press grants nothing: gold stays at the starting 500, premium stays at 0, and
        // no window opens.
        Assert.Equal(500, (int)DataModel.PlayerInfo.Gold);
        Assert.Equal(0, (int)DataModel.PlayerInfo.Premium);
        Assert.Null(Windows.GetLastWindow());

        Assert.False(DataModel.PlayerInfo.PaidOnce);

        Billing.MarkPaidForTest("com.obredor.gold_pack_1");
        GameHost.Press(pack);
        // Once paid, the press adds 1000 gold, for 1500, and 5 premium, and sets PaidOnce.
        Assert.Equal(1500, (int)DataModel.PlayerInfo.Gold);
        Assert.Equal(5, (int)DataModel.PlayerInfo.Premium);
        Assert.True(DataModel.PlayerInfo.PaidOnce);

        // Restore reports success in a one-button window and logs the restored id.
        GameHost.Press(new GameObject("Restore").AddComponent<RestorePurchasesOnClick>());
        Assert.Equal(Localization.Get("PurchasesSuccessKey"), Windows.GetLastWindow().GetComponent<OneButtonWindow>().text.text);
        Assert.Equal("com.obredor.gold_pack_1", WellalorAnalytics.Events.Last(e => e.Key == "payment restored").Value["id"]);
    }

    [Fact]
    public void TrackUnlocksOnlyWhenBoughtPaidAndRestoreFindsOnlyBoughtProducts()
    {
        Play.Boot(dataPath);
        var track = Track("unlock_track");
        var unknown = Track("no_such_track");
        var restore = new GameObject("Restore").AddComponent<RestorePurchasesOnClick>();
        GameHost.Run(0.1f);
        Assert.False(unknown.gameObject.activeSelf);

        GameHost.Press(track);
        Assert.True(track.lockGO.activeSelf);
        Assert.False(track.button.enabled);
        GameHost.Press(restore);
        // With nothing bought, restore reports that no purchase was found; hiding that window
        // leaves no windows counted.
        Assert.Equal(Localization.Get("NoPurchaseKey"), Windows.GetLastWindow().GetComponent<OneButtonWindow>().text.text);
        Windows.GetLastWindow().Hide();
        Assert.Equal(0, Windows.GetCountCreated());

        // Being paid in the store is not enough: without a press through the button, restore still
        // finds nothing and the track stays locked.
        Billing.MarkPaidForTest("com.obredor.unlock_track");
        GameHost.Press(restore);
        Assert.Equal(Localization.Get("NoPurchaseKey"), Windows.GetLastWindow().GetComponent<OneButtonWindow>().text.text);
        Assert.True(track.lockGO.activeSelf);

        GameHost.Press(track);
        Assert.False(track.lockGO.activeSelf);
        Assert.True(track.unlockGO.activeSelf);
        Assert.True(track.button.enabled);
        Assert.True(DataModel.PlayerInfo.PaidOnce);

        // A new button for the same product starts unlocked after a frame, so the unlock outlives
        // the button that bought it.
        var later = Track("unlock_track");
        GameHost.Run(0.1f);
        Assert.True(later.unlockGO.activeSelf);
    }
}

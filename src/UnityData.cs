/*
 * Holds the saved player profile and a purchasable price. PlayerInfo keeps currencies, names,
 * flags and the push token; most of its setters mark it changed for saving, and the Gold and
 * Premium setters also raise change events with the requested delta. Price.Buy deducts either
 * premium or gold through those setters after a balance check, and BuyWithWindow opens a window
 * when that check fails.
 */
using System;
using System.Security.Cryptography;
using CodeStage.AntiCheat.ObscuredTypes;
using Debug=UnityEngine.Debug;

public class PlayerHighcore : SerializableClass
{
}

[Serializable]
public class PlayerInfo : SaveableClass
{
    /// <summary>
    /// Both events receive the signed amount of the change.
    /// </summary>
    public event Action<int> MoneyChanged;
    public event Action<int> PremiumChanged;

    [UnityEngine.HideInInspector]
    [UnityEngine.SerializeField] private string country;

    [UnityEngine.HideInInspector] public string emails;

    [UnityEngine.HideInInspector]
    [UnityEngine.SerializeField] private string version;

    [UnityEngine.SerializeField] private ObscuredInt cash;
    public bool loginedToSocial;

    [UnityEngine.SerializeField]	private string playerName = "Player";

	[UnityEngine.SerializeField]	private ObscuredInt gold = Constants.Default.GOLD;
    [UnityEngine.SerializeField]	private ObscuredInt premium = 0;

    [UnityEngine.SerializeField]
    [UnityEngine.HideInInspector]
    private string pushToken;

    [UnityEngine.HideInInspector]
    [UnityEngine.SerializeField]
    private bool isRegistered;

    [UnityEngine.SerializeField]
    [UnityEngine.HideInInspector]
    private bool isProfileSent;

    [UnityEngine.SerializeField]
    private bool paidOnce;

    [UnityEngine.SerializeField]
    private bool isCheater;

	[UnityEngine.HideInInspector]
	public RaceCombos raceCombos;

	public int maxResultTrack1;
	public int maxResultTrack2;

    public bool IsRegistered
    {
        get
        {
            return isRegistered;
        }
        set
        {
            isRegistered = value;
            MarkAsChanged();
        }
    }

    public bool IsProfileSent
    {
        get
        {
            return isProfileSent;
        }
        set
        {
            isProfileSent = value;
            MarkAsChanged();
        }
    }

    public ObscuredInt Gold
    {
		get { return gold; }
        set
        {
            // The delta comes from the requested value, so listeners get it even when the cheat
            // branch stores something else.
            var delta = value - gold;
            // The limit is checked against the balance before the change, not the new value; once
            // it is reached, any assignment stores a random 0 to 299 and flags the player.
            if (gold < Constants.Default.CHEATER_MAX_MONEY)
                gold = value;
            else
            {
                isCheater = true;
                GameAnalyticsEvents.ReportCheater();
                gold = UnityEngine.Random.Range(0, 300);
            }


            
            InvokeMoneyChanged((int)delta);
        }
    }

    public ObscuredInt Premium
    {
        get { return premium; }
        set
        {
            var delta = value - premium;
            if (premium < Constants.Default.CHEATER_MAX_PREMIUM)
            {
                premium = value;
            }
            else
            {
                isCheater = true;
                GameAnalyticsEvents.ReportCheater();
                // Integer Random.Range excludes the upper bound, so this stores 0.
                premium = UnityEngine.Random.Range(0, 1);
            }
            InvokePremiumChanged(delta);
        }
    }

    public string PlayerName
    {
        get
        {
            // A null or empty stored name is replaced by Player and kept.
            if (string.IsNullOrEmpty(playerName))
                playerName = "Player";
            return playerName;
        }
        set
        {
            playerName = value;

            UpdateHighScoreAndMark();
        }
    }

    public bool PaidOnce
    {
        get { return paidOnce; }
        set
        {
            paidOnce = value;
            MarkAsChanged();
        }
    }

    private void InvokeMoneyChanged(int delta)
    {
        MarkAsChanged();
        MoneyChanged.CallCallback(delta);
    }

    private void InvokePremiumChanged(int delta)
    {
        MarkAsChanged();
        PremiumChanged.CallCallback(delta);
    }

    public string Country
    {
        get
        {
            return country;
        }
    }

    /// <summary>
    /// Device identifier from Unity, sent to the server together with the push token.
    /// </summary>
    public static string UID
    {
        get { return UnityEngine.SystemInfo.deviceUniqueIdentifier; }
    }

    public string PushToken
    {
        get     { return pushToken;        }
        set     {
            var bundleVersion = BundleUtilities.BundleVersion;
            // Sends again only when the token or the app's bundle version differs from the stored
            // pair.
            if (string.Equals(pushToken, value) && string.Equals(version, bundleVersion))
                return;

            pushToken = value;
            version = bundleVersion;
            SaveUserData.SendToServer(new UnityUserData(UID, pushToken));
            MarkAsChanged();
        }
    }

    public bool IsCheater
    {
        get { return isCheater; }
        set
        {
            isCheater = value;
            // Any assignment, true or false, also resets Gold to 0 to 299 and Premium to -5 to 9
            // through their setters, which raise their events.
            Gold = UnityEngine.Random.Range(0, 300);
            Premium = UnityEngine.Random.Range(-5, 10);
            if (isCheater)
            {
                GameAnalyticsEvents.ReportCheater();
            }
        }
    }

    public bool UpdateLoginCredentials(string newCountry)
    {
        // Returns true, and marks the profile changed, only when the country differs.
        var wasUpdate = (newCountry != country);
        if (wasUpdate)
        {
            country = newCountry;
            MarkAsChanged();
        }
        return wasUpdate;
    }

    public bool IsEnoughGold(ObscuredInt needed)
    {
        // An equal amount counts as enough; for example, needing 50 with 50 gold passes.
        return needed <= gold;
    }

    public bool IsEnoughCash(ObscuredInt needed)
    {
        return needed <= cash;
    }

    public bool IsEnoughPremium(ObscuredInt needed)
    {
        return needed <= premium;
    }

    public override string keyToSave
    {
        get { return "playerInfo"; }
    }

    void UpdateHighScoreAndMark()
    {
        MarkAsChanged();
    }
}

[Serializable]
public class Price : SerializableClass
{
    public int gold;
    public int premium;

    public bool canBuyForCash = true;

    /// <summary>
    /// When canBuyForCash is false, the premium price is charged and gold is ignored; otherwise
    /// only gold is charged. A failed check returns NotEnoughGold in both paths. For example, a
    /// price of 100 with 250 gold leaves 150.
    /// </summary>
    public PurchaseResult Buy()
    {
        var info = DataModel.PlayerInfo;
        if (!canBuyForCash)
        {
            if (!info.IsEnoughPremium(premium))
                return PurchaseResult.NotEnoughGold;

            info.Premium -= premium;

            return PurchaseResult.Success;
        }

        if (!info.IsEnoughGold(gold))
            return PurchaseResult.NotEnoughGold;
        info.Gold -= gold;
        return PurchaseResult.Success;
    }

    public PurchaseResult BuyWithWindow()
    {
        var result = Buy();
        if (result == PurchaseResult.NotEnoughGold)
            ObreDor.Windows.Show(ObreDor.WindowType.NotEnoughMoney);
        if (result == PurchaseResult.WrongType)
            ObreDor.Windows.Show(ObreDor.WindowType.Ok);

        return result;
    }

    public bool CanBuy()
    {
        // Requires a positive gold price that the balance covers; premium and canBuyForCash are
        // not consulted.
        return gold > 0 && DataModel.PlayerInfo.Gold >= gold;
    }
}

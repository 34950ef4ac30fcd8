/*
 * Decides when and how to ask the player for a rating. Start counts launches in PlayerPrefs, and
 * StartShow asks RateMeDelegate whether the launch count and decline flag allow a prompt before
 * ForceShow opens a yes/no window. Yes adds 30 gold and offers the store link; no offers to mail
 * support. Opening the link or cancelling it sets the decline flag.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using ObreDor;
using ObreDor.UI;

public class RateMeController : InstanceBehaviour
{
	private const string RATE_CANCELLED = "rateCancelled";

	public RateMeDelegate rateMeDelegate;

    public static bool RateCancelled
    {
        // Any stored value above zero counts as declined; a missing key reads as 0.
        get { return PlayerPrefs.GetInt(RATE_CANCELLED, 0) > 0; }
    }

    public static int LaunchCount
    {
        get { return PlayerPrefs.GetInt("OpenCount", 0); }
        set { PlayerPrefs.SetInt("OpenCount", value); }
    }

    public static string Url
    {
        get { return BundleUtilities.BundleLink; }
    }

    void Start()
    {
        // Adds one each time this component starts, and the value persists in PlayerPrefs.
        LaunchCount++;
    }
	
    public static void Decline()
	{
		PlayerPrefs.SetInt (RATE_CANCELLED, 1);
	}

    public static bool CanShow()
    {
        return RateMeDelegate.CanRate(RateCancelled, LaunchCount);
    }

    static bool showed;

    static int callCount;

    public static void StartShow()
    {
        callCount++;
        if (!CanShow())
            return;
        ForceShow();
    }

    public static void ForceShow()
    {
        TwoButtonWindow.Show(string.Empty, Localization.Get("RateQuestion"), Localization.Get("YesKey"), Localization.Get("NoKey"), () =>
        {
            var playerInfo = DataModel.PlayerInfo;
            // Gold is added as soon as yes is chosen, before the link window appears.
            playerInfo.Gold += 30;
            TwoButtonWindow.Show(Localization.Get("ThankYouShortKey") + '\n' + Localization.Get("LoyalMoneyKey"), Localization.Get("RateAskKey"), Localization.Get("RateKey"), Localization.Get("CancelKey"), OpenURL, Decline, WindowType.OkCancel);

        }, () => 
        {
            TwoButtonWindow.Show(Localization.Get("MailToSupportCaption"), Localization.Get("MailToSupportKey") + "?", Localization.Get("SupportKey"), Localization.Get("CancelKey"), SendMailButton.ClickHandler, null, WindowType.OkCancel);
        }, WindowType.OkCancel);
        showed = true;
    }
	
    public static void OpenURL()
	{
        // Declines first, so RateCancelled reads true from then on.
        Decline();
        Application.OpenURL(Url);
	}
}

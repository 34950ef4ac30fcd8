/// <summary>
/// Pays a prize to the player and tells them in the Ok window.
/// </summary>
public static class GivePrizeWindowShower
{
    public static void ShowPremium(int amount)
    {
        DataModel.PlayerInfo.Premium += amount;
        OneButtonWindow.Show(Localization.Get("PrizeCaptionKey"), Localization.Format("PrizePremiumKey", amount));
    }
}

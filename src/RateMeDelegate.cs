/// <summary>
/// Allows a rating prompt only if the player has not rated yet, launches have reached
/// RateUsFrequency (default 5) and more than one car is bought.
/// </summary>
public class RateMeDelegate
{
    public static bool CanRate(bool rateDone, int launchCount)
    {
        if (rateDone)
            return false;

        int frequency = WellalorConfig.Get("RateUsFrequency", 5);

        if (launchCount >= frequency && DataModel.Inventory.boughtCars.Count > 1)
        {
            return true;
        }
        return false;
    }
}

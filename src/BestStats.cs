/*
 * Keeps the best distance, bonus-adjusted points and near-miss coins across races, and clears the
 * saved flag when any of these records improves.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class BestStats : SerializableClass
{
    public ObscuredFloat distance;
    public ObscuredFloat points;
    public ObscuredInt coins;

    public bool saved;

    public bool UpdateStats(Race race)
    {
        // The non-short-circuit |= makes all three comparisons run, so every record a race beats
        // is updated, not just the first one.
        var hasNewStats = CompareMax(ref distance, race.Distance);
        hasNewStats |= CompareMax(ref points, race.PointsWithBonus);
        hasNewStats |= CompareMax(ref coins, race.NearMissMoney);
        if(hasNewStats)
        {
            saved = false;
        }
        return hasNewStats;
    }

    public bool CompareMax(ref ObscuredFloat oldValue, ObscuredFloat newValue)
    {
        // The comparison is strict, so an equal value is not a new best and returns false.
        var isNewBest = oldValue < newValue;
        if(isNewBest)
        {
            oldValue = newValue;
        }
        return isNewBest;
    }

    public bool CompareMax(ref ObscuredInt oldValue, ObscuredInt newValue)
    {
        var isNewBest = oldValue < newValue;
        if (isNewBest)
        {
            oldValue = newValue;
        }
        return isNewBest;
    }
}

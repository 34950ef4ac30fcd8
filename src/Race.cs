/*
 * Tracks one race run for a given car. Distance, lane time, time on speed and near misses each add
 * points, and money is derived from those totals. Fuel and health start from the car's values
 * scaled by the static raceCombos bonuses, so raceCombos must be assigned before any Race is
 * constructed. Most changes go through CanBeChanged, which accepts them only while the status is
 * Playing or Killed and the value actually changes, and each accepted change raises the matching
 * event. Revives restore fuel and health and are limited by a counter that starts at REVIVE_COUNT.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class Race
{
    private float timeOnLane;
    private RaceState status;

    public readonly CarBuyableItem car;

    private ObscuredFloat distance;
    private ObscuredInt coins;
    private ObscuredFloat points;
    private ObscuredFloat fuel;
    private ObscuredFloat health;
    private ObscuredInt reviveCount;
    private ObscuredFloat timeOnSpeed;

    /// <summary>
    /// Shared by every race; the constructor and the bonus properties read it.
    /// </summary>
    public static RaceCombos raceCombos;

    public ObscuredInt nearMissCombos;

    public ObscuredInt maxCombo;

    public float raceDistance = -1f;

    public int raceNum = -1;

    public event Action<Race, float> DistanceChangedEvent;

    public event Action<Race> FuelChangedEvent;

    public event Action<Race> HealthChangedEvent;

    public event Action<Race, int> NearMissMoneyChangedEvent;

    public event Action<Race, float> PointsChangedEvent;

    public event Action<Race> RaceStatusChanged;

    public Race(CarBuyableItem car)
    {
        this.car = car;
        // StartingFuel is set before Fuel because the Fuel setter clamps to it, and health follows
        // the same order.
        float fuel = car.Fuel * raceCombos.fuelBonus;
        StartingFuel = fuel;
        Fuel = fuel;
        float health = car.Health * raceCombos.healthBonus;
        StartingHealth = health;
        Health = health;
        reviveCount = Constants.Default.REVIVE_COUNT;
        status = RaceState.Playing;
        maxCombo = 0;

        GyroBannerAds.raceCount++;
    }

    public void RegisterNearMiss(int comboLevel)
    {
        if (Status != RaceState.Playing)
        {
            return;
        }

        nearMissCombos++;
        GameAnalyticsEvents.ReportNearMiss(1);
        GameAnalyticsEvents.ReportMaxCombo(comboLevel);
        ObscuredInt reward = Constants.Default.NEAR_MISS_MONEY;
        // Example: with comboLevel 3 the reward is NEAR_MISS_MONEY plus 3 times
        // COMBO_MULTIPLIER_MONEY. A level of 1 or less earns only the base amount and leaves
        // maxCombo unchanged.
        if (comboLevel > 1)
        {
            reward += comboLevel * Constants.Default.COMBO_MULTIPLIER_MONEY;
            if (maxCombo < comboLevel)
            {
                maxCombo = comboLevel;
            }
        }
        // Going through the setter also adds points and raises NearMissMoneyChangedEvent with the
        // reward as the delta.
        NearMissMoney += reward;
    }

    public string Id
    {
        get { return Application.loadedLevelName; }
    }

    public RaceState Status
    {
        get { return status; }
        set
        {
            status = value;
            RaceStatusChanged.CallCallback(this);
        }
    }

    public float TimeOnSpeed
    {
        get { return timeOnSpeed; }
    }

    public void AddTimeOnSpeed(float delta)
    {
        if (!CanBeChanged(delta))
        {
            return;
        }

        timeOnSpeed += delta;
        AddPoints(delta*Constants.Default.TIME_OVER_N_SCORE_MULTIPLIER);
    }

    public ObscuredInt DistanceMoney
    {
        get { return (int)(Distance * Constants.Default.DISTANCE_MULTIPLIER_MONEY); }
    }

    public ObscuredFloat Distance
    {
        get { return distance; }
    }

    public void AddDistance(float delta)
    {
        if (!CanBeChanged(delta))
        {
            return;
        }
        distance += delta;
        AddPoints(delta*Constants.Default.DISTANCE_SCORE_MULTIPLIER);
        DistanceChangedEvent.CallCallback(this, delta);
    }

    public float TimeOnLane
    {
        get { return timeOnLane; }
    }

    public void AddTimeOnLane(float delta)
    {
        if (!CanBeChanged(delta))
        {
            return;
        }

        // Reports only whole seconds crossed: going from 2.8 by 0.5 to 3.3 raises the integer part
        // by 1, so 1 is reported, while going from 2.1 to 2.6 reports nothing.
        int prevScoring = (int)timeOnLane;
        timeOnLane += delta;
        int change = (int)timeOnLane - prevScoring;
        if (change > 0)
        {
            GameAnalyticsEvents.ReportOncomingLane(change);
        }

        AddPoints(delta * Constants.Default.TIME_ON_LANE_SCORE_MULTIPLIER);
    }

    public ObscuredInt TimeOnLaneMoney
    {
        get { return (int)(TimeOnLane * Constants.Default.TIME_ON_LANE_MULTIPLIER_MONEY); }
    }

    public ObscuredInt MaxComboMoney
    {
        get { return (int)maxCombo * Constants.Default.MAXCOMBO_MONEY; }
    }

    public float Fuel
    {
        get { return fuel; }
        set
        {
            if (!CanBeChanged(fuel, value))
            {
                return;
            }

            // Clamped to 0..StartingFuel, so refills and larger values never exceed the starting
            // amount.
            fuel = Mathf.Clamp(value, 0, StartingFuel);
            OnFuelChangedEvent(this);
        }
    }

    public float Health
    {
        get { return health; }
        set
        {
            if (!CanBeChanged(health, value))
            {
                return;
            }

            health = Mathf.Clamp(value, 0, StartingHealth);
            HealthChangedEvent.CallCallback(this);
        }
    }

    public ObscuredInt NearMissMoney
    {
        get { return coins; }
        set
        {
            if(!CanBeChanged(coins, value))
            {
                return;
            }

            // The delta is taken before storing, so points and the event see only the difference.
            var delta = value - coins;
            coins = value;
            AddPoints(delta * Constants.Default.NEAR_MISS_SCORE_MULTIPLIER);
            NearMissMoneyChangedEvent.CallCallback(this, delta);
        }
    }

    public ObscuredFloat Points
    {
        get { return points; }
    }

    private void AddPoints(float delta)
    {
        points += delta;
        PointsChangedEvent.CallCallback(this, delta);
    }

    public ObscuredFloat PointsWithBonus
    {
        // Only the reported total is scaled; Points itself stays unscaled.
        get { return Points * raceCombos.pointsBonus; }
    }

    public float carBonus
    {
        get { return car.CarBonus; }
    }

    public float GoldBonus
    {
        get { return raceCombos.goldBonus; }
    }
    public float PointsBonus
    {
        get { return raceCombos.pointsBonus; }
    }

    public ObscuredInt Gold
    {
        get
        {
            // Sums the four money sources, scales the sum by goldBonus and by the car bonus as a
            // percentage, then truncates. For example, 200 with goldBonus 2 and CarBonus 0 gives
            // 400.
            return (int)((DistanceMoney + NearMissMoney+TimeOnLaneMoney+ MaxComboMoney)
                            * raceCombos.goldBonus * (1 + car.CarBonus/100));
        }
    }
    public ObscuredInt pureGold
    {
        get
        {
            // The same sum with no bonuses applied.
            return (DistanceMoney + NearMissMoney + TimeOnLaneMoney + MaxComboMoney);
        }
    }

    public RaceTime RaceTimer { get; set; }

    public float StartingFuel { get; private set; }

    public float StartingHealth { get; private set; }

    public void Kill()
    {
        // Status becomes Killed first, and because Killed still passes CanBeChanged, the fuel and
        // health setters then accept the zero values.
        Status = RaceState.Killed;
        Fuel = 0;
        Health = 0;
    }

    public void Abort()
    {
        Status = RaceState.Aborted;
        Fuel = 0;
        Health = 0;
    }

    public void Finish()
    {
        Status = RaceState.Finished;
        Fuel = 0;
        Health = 0;
    }

    public void Pause(bool pause)
    {
        Status = pause ? RaceState.Paused : RaceState.Playing;
    }

    public ObscuredInt ReviveCost
    {
        // The cost grows as revives are used: reviveCount 3 costs REVIVE_COST times 1, and
        // reviveCount 2 costs it times 2.
        get { return Constants.Default.REVIVE_COST * (4 - reviveCount); }
    }

    public ReviveStatus CanRevive(ReviveReason reason)
    {
        if (reviveCount == 0)
        {
            return ReviveStatus.AllUsed;
        }

        // Only gold revives need the player's gold to cover the cost; other reasons only need a
        // revive to be left.
        if (reason == ReviveReason.Gold && ReviveCost > DataModel.PlayerInfo.Gold)
        {
            return ReviveStatus.NoGold;
        }
        return ReviveStatus.Success;
    }

    public ReviveStatus Revive(ReviveReason reason)
    {
        var canRevive = CanRevive(reason);
        if (canRevive != ReviveStatus.Success)
        {
            return canRevive;
        }

        if (reason == ReviveReason.Gold)
        {
            // Gold is deducted before reviveCount drops, so the amount charged is the cost that
            // CanRevive just checked.
            DataModel.PlayerInfo.Gold -= ReviveCost;
        }
        --reviveCount;
        Fuel = StartingFuel;
        Health = StartingHealth;
        Status = RaceState.Playing;
        return ReviveStatus.Success;
    }

    private bool CanBeChanged(float oldValue, float newValue)
    {
        return (Status == RaceState.Playing || Status == RaceState.Killed) && oldValue != newValue;
    }

    private bool CanBeChanged(float value)
    {
        // A zero delta is rejected, so a call that adds nothing raises no event and adds no
        // points.
        return(Status == RaceState.Playing || Status == RaceState.Killed) && value != 0 ;
    }

    protected virtual void OnFuelChangedEvent(Race obj)
    {
        var handler = FuelChangedEvent;
        if (handler != null) handler(obj);
    }

    public bool IsFinished
    {
        get { return status == RaceState.Aborted || status == RaceState.Finished; }
    }

    public void RefillFuel()
    {
        Fuel = StartingFuel;
    }

    public void RepairCar()
    {
        Health = StartingHealth;
    }
}

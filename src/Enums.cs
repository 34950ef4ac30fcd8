// Saved values are the ints, so keep the order.

/// <summary>
/// Also the Resources folder names and item id prefixes; the int is the car's slot index.
/// </summary>
public enum BuyableItemType { Car, Upgrade, Color, Disk, Vynil }

/// <summary>
/// Races are set to Playing; Running and Started are the same state under the names other readers use.
/// </summary>
public enum RaceState { Playing, Running = Playing, Started = Playing, Paused, Killed, Aborted, Finished }

/// <summary>
/// Price.Buy answers Success and Inventory.Purchase checks Ok: one value.
/// </summary>
public enum PurchaseResult { Success, Ok = Success, AlreadyInInventory, LowLevel, NotEnoughCash, NotEnoughGold, WrongType }

public enum ReviveStatus { Success, AllUsed, NoGold }

public enum ReviveReason { Gold, Video }

public enum BoosterType { Fuel, Health, Money, Scores }

public enum PlayerPrefsType { intValue, boolValue, stringValue }

public enum UserActionCategory { Distance, Points, NearMiss, Combo, OncomingLane, Crash, ReviveCrash, BuyCar, BuyColor }

/// <summary>
/// One BestStats slot and one level per value.
/// </summary>
public enum RaceMap { Highway }

public enum RaceColor { Green, Yellow, Red }

namespace Constants
{
    public enum CameraType { NEAR, INCAR }

    public enum ControllType { TILT, ARROWS, WHEEL }
}

/*
 * Tracks the player's owned cars, account-wide upgrades, per-car purchased items and which car is
 * current, and saves them under the inventory key. The current car is stored only as an id and is
 * looked up in boughtCars on each read, so the two must stay consistent. A purchase checks
 * ownership, then level and price, then records the item in the list that matches its type.
 * Changes call MarkAsChanged and raise CarChangedEvent or BoughtEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Inventory : SaveableMonobehaviour
{
    public List<CarBuyableItem> boughtCars;

    [SerializeField] private string currentCar;
    public List<string> upgrades;

    public CarBuyableItem CurrentCar
    {
        // Returns null when no bought car has the stored id.
        get { return GetCar(currentCar); }
        private set
        {
            currentCar = value.id;
            CarChangedEvent.CallCallback(value);
            MarkAsChanged();
        }
    }

    public event Action<CarBuyableItem> CarChangedEvent;

    public event Action<BuyableItem> BoughtEvent;
    public override string keyToSave => "inventory";

    public void ResetInventory(string carId = "CarAscari")
    {
        var carItemView = AssetsLoader.LoadCar(carId);
        var car = carItemView.CarBuyableItem.Clone() as CarBuyableItem;

        // The list is filled before CurrentCar is assigned, so later reads of the getter find the
        // new id.
        boughtCars = new List<CarBuyableItem>() {car};
        CurrentCar = car;
    }

    public CarBuyableItem GetCar(string carID)
    {
        return boughtCars.FirstOrDefault(carItem => carItem.id == carID);
    }

    public bool IsGloballyInInventory(string id)
    {
        return IsCarInInventory(id) || IsItemInInventory(id);
    }

    public bool IsItemInInventory(string id)
    {
        // True when any bought car has the id installed in one of its slots, not merely owned.
        return boughtCars.Any(car => car.Slots.Contains(id));
    }

    public void AddCar(CarBuyableItem car)
    {
        if (IsCarInInventory(car.id))
        {
            return;
        }

        boughtCars.Add(car);
        MarkAsChanged();
    }

    public void AddUpgrade(string id)
    {
        if (IsUpgradeInInventory(id))
        {
            return;
        }

        upgrades.Add(id);
        MarkAsChanged();
    }

    public bool IsCarInInventory(string carID)
    {
        return boughtCars.Any(carItem => carItem.id == carID);
    }

    public bool IsUpgradeInInventory(string id)
    {
        return upgrades.Contains(id);
    }

    public bool IsInInventory(BuyableItem item)
    {
        if (item.itemType == BuyableItemType.Car)
        {
            return IsCarInInventory(item.id);
        }

        if (item.itemType == BuyableItemType.Upgrade)
        {
            return IsUpgradeInInventory(item.id);
        }

        // An item that is neither a car nor an upgrade counts as owned only if it was bought for
        // the current car.
        return CurrentCar.boughtItemsId.Contains(item.id);
    }

    public bool IsInstalled(BuyableItem item)
    {
        if (item.itemType == BuyableItemType.Car)
        {
            return CurrentCar.id == item.id;
        }

        return CurrentCar.Slots.Contains(item.id);
    }

    public void SaveCarProperties()
    {
        // Takes the car as edited in the garage and makes it current. It then swaps it into the
        // first bought car with the same id and resets its stats.
        var carItem = GarageCarController.Instance.CurrentCar.CarBuyableItem;

        CurrentCar = carItem;
        for (var i = 0; i < boughtCars.Count; i++)
        {
            if (carItem.id == boughtCars[i].id)
            {
                boughtCars[i] = carItem;
                break;
            }
        }

        CurrentCar.ResetStats();
    }

    public PurchaseResult Purchase(BuyableItem item)
    {
        if (IsInInventory(item))
        {
            // An item that is already owned still raises BoughtEvent before AlreadyInInventory is
            // returned.
            BoughtEvent.CallCallback(item);
            return PurchaseResult.AlreadyInInventory;
        }

        var result = TryToPurchase(item);
        if (result != PurchaseResult.Ok)
        {
            return result;
        }

        // The item is recorded only when the level and price check returns Ok.
        Add(item);
        return result;
    }

    public void Add(BuyableItem item)
    {
        // Add does not check ownership itself; AddWithCheck does that first.
        if (item.itemType == BuyableItemType.Car)
        {
            boughtCars.Add(item as CarBuyableItem);
        }
        else if (item.itemType == BuyableItemType.Upgrade)
        {
            AddUpgrade(item.id);
        }
        else
        {
            // Every other item is recorded against the current car only.
            CurrentCar.boughtItemsId.Add(item.id);
        }

        item.MarkAsBought();
    }

    public void AddWithCheck(BuyableItem item)
    {
        if (IsInInventory(item))
            return;

        Add(item);
    }

    public void BoughtItem(BuyableItem item)
    {
        BoughtEvent.CallCallback(item);
    }

    private PurchaseResult TryToPurchase(BuyableItem item)
    {
        if (!item.MinLevelOk)
        {
            return PurchaseResult.LowLevel;
        }

        // The level is checked first, so a level that is too low returns LowLevel without calling
        // Buy on the price.
        return ((Price)item.price).Buy();
    }
}

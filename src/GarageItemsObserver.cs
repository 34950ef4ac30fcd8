/*
 * Tracks which garage items the player can now afford but has not yet looked at, to drive
 * highlight markers. Start builds a GarageItem for each buyable id whose minimum level is met, and
 * owned items start as opened and watched. CheckUpdates rebuilds a per-type table of affordable
 * unwatched items and reruns on money changes inside the car shop. Watch marks an item as seen and
 * drops it from that table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GarageItemsObserver : MonoBehaviour
{
    private readonly List<GarageItem> garageItems = new List<GarageItem>();
    private readonly Dictionary<string, GarageItem> itemsDictionary = new Dictionary<string, GarageItem>();

    private Dictionary<BuyableItemType, Dictionary<string, GarageItem>> checkedResult;

    public static GarageItemsObserver Instance { get; private set; }

    /// <summary>
    /// Определяет есть ли новые доступные детали определенного типа
    /// </summary>
    public bool IsNewItemsFound(BuyableItemType itemType)
    {
        // Builds the per-type table on the first query. After that, results reflect the last
        // CheckUpdates call, not the current money.
        if (checkedResult == null)
            CheckUpdates();
        return checkedResult[itemType].Count > 0;
    }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        GarageManager garageManager = GarageManager.Instance;
        List<string> keys = garageManager.buyableItems;
        Inventory inventory = DataModel.Inventory;

        foreach (string s in keys)
        {
            BuyableItemView itemView = garageManager.GetItem(s);
            if (itemView == null)
            {
                continue;
            }

            if (itemView.BuyableItem.MinLevelOk)
            {
                var garageItem = new GarageItem(itemView.BuyableItem, inventory.IsGloballyInInventory(s));
                garageItems.Add(garageItem);
                // Dictionary.Add throws if buyableItems holds the same id twice.
                itemsDictionary.Add(s, garageItem);
            }

            // Runs once per id, whether or not an item was added.
            AssetsLoader.Unload();
        }

        DataModel.PlayerInfo.MoneyChanged += OnMoneyChanged;
    }

    private void OnMoneyChanged(int delta)
    {
        if(Constants.Scenes.IsInCarShop())
        CheckUpdates();
    }

    private void OnDestroy()
    {
        if (DataModel.IsInitialized && DataModel.PlayerInfo != null)
            DataModel.PlayerInfo.MoneyChanged -= OnMoneyChanged;
    }

    public bool CheckUpdates()
    {
        var result = false;
        var types = Enum.GetValues(typeof(BuyableItemType)).Cast<BuyableItemType>();
        // Every enum value gets an empty table, so a lookup by any item type never misses.
        checkedResult = types.ToDictionary(value => value,
            value => new Dictionary<string, GarageItem>());

        foreach (GarageItem garageItem in garageItems)
        {
            // Watched items, including owned ones, are never reported.
            if (garageItem.watched)
                continue;

            // Opening is sticky: once affordable, an item stays opened even if money later drops,
            // though IsNotWatched still rechecks the price.
            if (!garageItem.price.CanBuy())
                continue;
            //есть деталь на покупку
            garageItem.opened = true;

            if(!checkedResult[garageItem.itemType].ContainsKey(garageItem.id))
            checkedResult[garageItem.itemType].Add(garageItem.id, garageItem);

            result = true;


        }

        return result;
    }

    /// <summary>
    /// определяет надо ли подсветить деталь
    /// </summary>
    public bool IsNotWatched(string id)
    {
        // Unknown ids, such as items below their minimum level, never highlight.
        if (!itemsDictionary.ContainsKey(id))
            return false;
        GarageItem garageItem = itemsDictionary[id];
        return garageItem.opened && !garageItem.watched && garageItem.price.CanBuy();
    }

    public void Watch(string id)
    {
        if (!itemsDictionary.ContainsKey(id))
            return;
        GarageItem garageItem = itemsDictionary[id];
        // Builds the per-type results first, as IsNewItemsFound does.
        if (checkedResult == null)
            CheckUpdates();
        // MarkAsWatched only changes items that were opened, but the id is removed from the table
        // either way.
        garageItem.MarkAsWatched();
        checkedResult[garageItem.itemType].Remove(id);
    }

    public GarageItem GetItem(string id)
    {
        if (itemsDictionary.ContainsKey(id))
            return itemsDictionary[id];
        return null;
    }
}

public class GarageItem
{
    public readonly string id;
    public readonly BuyableItemType itemType;
    public readonly Price price;
    public float bonus;
    public bool opened;
    public bool watched;


    /// <summary>
    /// Owned items start opened and watched, so they never count as new.
    /// </summary>
    public GarageItem(BuyableItem item, bool owned)
    {
        id = item.id;
        price = item.price;
        itemType = item.itemType;
        watched = owned;
        opened = owned;
        bonus = item.itemBonus;
    }

    public void MarkAsWatched()
    {
        if (opened && !watched)
            watched = true;
    }
}

/*
 * Defines the garage shop's purchasable items (cars, colors, disks, vinyls), the views that
 * preview them on a car model, and the singletons that load, list and persist them. Each item has
 * a data class derived from BuyableItem and a MonoBehaviour view exposing it through the abstract
 * BuyableItem property. A car keeps the ids of its fitted parts in a slot list indexed by
 * BuyableItemType, and derives its health and fuel from the parts in those slots. GarageManager
 * finds item ids by type prefix, loads their views through AssetsLoader and sorts them by price.
 * DataModel holds the inventory, race and player data, loading them on Awake, saving them on pause
 * or quit, and replacing them from a server JSON payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Base data for anything sold in the garage; subclasses set itemType in their constructors, and
/// that type also picks the car slot the item occupies.
/// </summary>
[System.Serializable]
public abstract class BuyableItem : SerializableClass
{
    protected BuyableItem()
    {
    }

    public BuyableItemType itemType;
    public string id = string.Empty;
    public Price price = new Price();
    /// <summary>
    /// Multiplier where 1 means no bonus; GetProperties passes it to PlusPercent for display.
    /// </summary>
    public float itemBonus = 1;
    [SerializeField]
    private int minLevel = 1;
    public abstract bool CanBeUsed(string carId);
    public abstract void MarkAsBought();

    /// <summary>
    /// Default is an empty list; subclasses return caption/value pairs for the shop's stat display.
    /// </summary>
    public virtual List<ItemProperty> GetProperties()
    {
        return new List<ItemProperty>();
    }

    /// <summary>
    /// True once the player's current level reaches minLevel, e.g. minLevel 5 gives false at level
    /// 4 and true at level 5.
    /// </summary>
    public bool MinLevelOk
    {
        get { return minLevel <= LevelManager.Instance.Level; }
    }
}

/// <summary>
/// Immutable row of a shop item's stat list: a caption, its formatted value and an optional money
/// text that defaults to null.
/// </summary>
public class ItemProperty
{
    public ItemProperty(string caption, string value, string money = null)
    {
        this.caption = caption;
        this.value = value;
        this.money = money;
    }

    public readonly string value;
    public readonly string caption;
    public readonly string money;
}

/// <summary>
/// Scene-side counterpart of a BuyableItem; subclasses hold the serialized item and apply it
/// visually to a car through Preview.
/// </summary>
public abstract class BuyableItemView : MonoBehaviourExt
{
    protected BuyableItemView()
    {
    }

    public UnityEngine.Sprite icon;
    public UnityEngine.Sprite iconSprite;
    public string label;
    public string shortLabel;
    public abstract BuyableItem BuyableItem { get; }

    public string Id
    {
        get { return BuyableItem.id; }
    }

    public abstract void Preview(CarResources car, bool force = false);

    /// <summary>
    /// Writes straight into the item returned by the subclass, so it changes the id of that item
    /// object.
    /// </summary>
    public void setItemId(string id)
    {
        BuyableItem.id = id;
    }
}

/// <summary>
/// A car is itself a buyable item and also the holder of the part ids fitted to it.
/// </summary>
[System.Serializable]
public class CarBuyableItem : BuyableItem, System.ICloneable
{
    public CarBuyableItem()
    {
        itemType = BuyableItemType.Car;
    }

    public int baseCarHealth = 100;
    /// <summary>
    /// healthBonus, fuelBonus and carBonus use -1 to mean "not computed yet"; a negative value
    /// makes the matching getter recompute it.
    /// </summary>
    private float healthBonus = -1;
    private float fuelBonus = -1;
    private float carBonus = -1;
    public int baseCarFuel = 100;
    public int tier;
    public int rank;
    public int ItemBonus;
    [SerializeField]
    private List<string> slots = new List<string>();
    /// <summary>
    /// Extra part ids usable on this car even when a part's own CanBeUsed rejects it; GetItems(car,
    /// type) merges them into the list.
    /// </summary>
    public List<string> buyableItemIds;
    public int priority;
    public List<string> boughtItemsId;

    /// <summary>
    /// A car matches only itself by id, while a part matches when this car's slot for that part's
    /// type holds the part's id.
    /// </summary>
    public bool CarContains(BuyableItem item)
    {
        if (item.itemType == BuyableItemType.Car)
        {
            return item.id == id;
        }
        return GetIdInSlot(item.itemType) == item.id;
    }

    /// <summary>
    /// Reads through Slots, so the list is padded first and the enum value can index it.
    /// </summary>
    public string GetIdInSlot(BuyableItemType type)
    {
        return Slots[(int)type];
    }

    /// <summary>
    /// An empty slot gives null; otherwise the view is loaded through GarageManager and its item
    /// returned.
    /// </summary>
    public BuyableItem GetItemInSlot(BuyableItemType type)
    {
        string itemId = GetIdInSlot(type);
        if (string.IsNullOrEmpty(itemId))
        {
            return null;
        }
        return GarageManager.Instance.GetItem(itemId).BuyableItem;
    }

    /// <summary>
    /// Lazily computed and cached; e.g. base 100 with a vinyl whose healthBonus is 1.2 gives 1 +
    /// (1.2 - 1) = 1.2, so Health is 120.
    /// </summary>
    public float Health
    {
        get
        {
            if (healthBonus < 0f)
            {
                CountHealthBonus();
            }
            return healthBonus * baseCarHealth;
        }
    }

    /// <summary>
    /// Starts from 1 and adds only the vinyl's excess over 1; the item found in the Vynil slot is
    /// cast to VynilBuyableItem before use.
    /// </summary>
    private void CountHealthBonus()
    {
        healthBonus = 1f;
        BuyableItem item = GetItemInSlot(BuyableItemType.Vynil);
        if (item != null)
        {
            VynilBuyableItem vynil = item as VynilBuyableItem;
            healthBonus += vynil.healthBonus - 1f;
        }
    }

    /// <summary>
    /// Clears the cached multipliers so the next Health or Fuel read recomputes them from the
    /// current slots.
    /// </summary>
    public void ResetStats()
    {
        fuelBonus = -1f;
        carBonus = -1f;
        healthBonus = -1f;
    }

    /// <summary>
    /// Same caching pattern as Health, with the disk's fuelBonus scaling baseCarFuel, e.g. 100 with
    /// 1.1 gives 110.
    /// </summary>
    public float Fuel
    {
        get
        {
            if (fuelBonus < 0f)
            {
                CountFuel();
            }
            return fuelBonus * baseCarFuel;
        }
    }

    private void CountFuel()
    {
        fuelBonus = 1f;
        BuyableItem item = GetItemInSlot(BuyableItemType.Disk);
        if (item != null)
        {
            DiskBuyableItem disk = item as DiskBuyableItem;
            fuelBonus += disk.fuelBonus - 1f;
        }
    }

    /// <summary>
    /// Returns the integer ItemBonus field, which is a different field from the float itemBonus
    /// inherited from BuyableItem.
    /// </summary>
    public float CarBonus
    {
        get { return ItemBonus; }
    }

    private void CountBonus()
    {
        carBonus = itemBonus;
        foreach (string slotId in slots)
        {
            if (string.IsNullOrEmpty(slotId))
            {
                continue;
            }
            GarageItem garageItem = GarageItemsObserver.Instance.GetItem(slotId);
            if (garageItem == null)
            {
                continue;
            }
            carBonus += garageItem.bonus - 1f;
        }
    }

    /// <summary>
    /// Guarantees at least 10 entries so any item type can be used as an index; e.g. 3 stored slots
    /// get 7 empty strings appended.
    /// </summary>
    public List<string> Slots
    {
        get
        {
            if (slots.Count >= 10)
            {
                return slots;
            }
            // Pads a copy and swaps it in, then clears the cached stats because the slot list
            // object changed.
            List<string> padded = slots.ToList();
            while (padded.Count < 10)
            {
                padded.Add(string.Empty);
            }
            slots = padded;
            ResetStats();
            return slots;
        }
    }

    /// <summary>
    /// Cars have no per-car restriction, unlike parts.
    /// </summary>
    public override bool CanBeUsed(string carId)
    {
        return true;
    }

    public override void MarkAsBought()
    {
        GameAnalyticsEvents.Buy(this);
        UserActionsManager.Instance.RegisterEvent(UserActionCategory.BuyCar, 1f);
    }

    /// <summary>
    /// Shows the car's base fuel and health as raw numbers and only its bonus as a percentage.
    /// </summary>
    public override List<ItemProperty> GetProperties()
    {
        return new List<ItemProperty>
        {
            new ItemProperty("FuelKey", baseCarFuel.ToString()),
            new ItemProperty("HealthKey", baseCarHealth.ToString()),
            new ItemProperty("BonusKey", StringExtensions.PlusPercent(itemBonus))
        };
    }

    /// <summary>
    /// Deep copy, so slot edits on the clone do not reach the original car data.
    /// </summary>
    public object Clone()
    {
        return SystemExtensions.DeepClone<CarBuyableItem>(this);
    }

    /// <summary>
    /// Re-applies each fitted part's view to the given car model, forcing the change instead of any
    /// animated path.
    /// </summary>
    public void Preview(CarResources car)
    {
        foreach (string slotId in Slots)
        {
            if (string.IsNullOrEmpty(slotId))
            {
                continue;
            }
            BuyableItemView view = GarageManager.Instance.GetItem(slotId);
            if (view != null)
            {
                view.Preview(car, true);
            }
        }
    }
}

/// <summary>
/// Shop view for a car; Apply and Revert edit or restore the slot list of the car it holds.
/// </summary>
public class CarBuyableItemView : BuyableItemView
{
    public CarBuyableItemView()
    {
    }

    [SerializeField]
    private CarBuyableItem car;

    public override BuyableItem BuyableItem
    {
        get { return car; }
    }

    public CarBuyableItem CarBuyableItem
    {
        get { return car; }
        set { car = value; }
    }

    /// <summary>
    /// Prefers the player's owned copy from the inventory so previews show the player's fitted
    /// parts, and falls back to this view's template car; the car model is loaded by Id, not taken
    /// from the argument.
    /// </summary>
    public override void Preview(CarResources carResource, bool force = false)
    {
        CarBuyableItem item = DataModel.Inventory.GetCar(Id) ?? CarBuyableItem;
        CarResources resources = AssetsLoader.LoadGarageCar(Id);
        GarageCarController.Instance.PreviewCar(this, item, resources);
    }

    /// <summary>
    /// Records the part in the slot for its type; the cached Health and Fuel stay as they are until
    /// ResetStats is called.
    /// </summary>
    public void Apply(BuyableItem item)
    {
        car.Slots[(int)item.itemType] = item.id;
    }

    /// <summary>
    /// Restores the visuals of the part already fitted in a slot after a preview; nothing happens
    /// when the slot already holds itemId, e.g. an empty slot with the default "" argument.
    /// </summary>
    public void Revert(BuyableItemType itemType, string itemId = "")
    {
        string slotId = car.Slots[(int)itemType];
        if (slotId == itemId)
        {
            return;
        }
        BuyableItemView view = GarageManager.Instance.GetItem(slotId);
        if (view == null)
        {
            return;
        }
        // Re-previews the fitted part on the garage controller's current car without forcing it.
        view.Preview(GarageCarController.Instance.CarResources, false);
    }
}

/// <summary>
/// Paint item carrying a full material and a separate LOD material.
/// </summary>
[System.Serializable]
public class ColorBuyableItem : PartBuyableItem
{
    public ColorBuyableItem()
    {
        itemType = BuyableItemType.Color;
    }

    public ColorBuyableItem(Material material) : this()
    {
        mat = material;
    }

    public Material mat;
    public Material lodMat;

    public override void MarkAsBought()
    {
        GameAnalyticsEvents.Buy(this);
        UserActionsManager.Instance.RegisterEvent(UserActionCategory.BuyColor, 1f);
    }

    /// <summary>
    /// Uses the full material inside the car shop scene and the LOD material in every other scene.
    /// </summary>
    public Material MaterialForScene()
    {
        if (Constants.Scenes.IsInCarShop())
        {
            return mat;
        }
        return lodMat;
    }

    public override List<ItemProperty> GetProperties()
    {
        return new List<ItemProperty>
        {
            new ItemProperty("BonusKey", StringExtensions.PlusPercent(itemBonus))
        };
    }
}

public class ColorBuyableItemView : BuyableItemView
{
    public ColorBuyableItemView()
    {
    }

    [SerializeField]
    private ColorBuyableItem buyableItem;

    public void SetBuyableItem(ColorBuyableItem item)
    {
        buyableItem = item;
    }

    public ColorBuyableItem ColorBuyableItem
    {
        get { return buyableItem; }
    }

    public override BuyableItem BuyableItem
    {
        get { return buyableItem; }
    }

    /// <summary>
    /// Passes force through, letting the caller skip the color animation.
    /// </summary>
    public override void Preview(CarResources car, bool force = false)
    {
        MaterialManager.ChangeColorAnimating(car, buyableItem.MaterialForScene(), force);
    }
}

/// <summary>
/// Scene singleton owning the player's inventory, race manager and player info, reachable through
/// static accessors.
/// </summary>
public class DataModel : SaveableMonobehaviour
{
    public DataModel()
    {
    }

    [SerializeField]
    private Inventory inventory;

    public static PlayerInfo PlayerInfo
    {
        get { return Instance.playerInfo; }
    }

    public static Inventory Inventory
    {
        get { return Instance.inventory; }
    }

    [SerializeField]
    private readonly RaceManager raceManager = new RaceManager();

    public static RaceManager RaceManager
    {
        get { return Instance.raceManager; }
    }

    /// <summary>
    /// Editor context-menu helper that adds a fixed amount of gold, going through int because Gold
    /// is an ObscuredInt.
    /// </summary>
    [ContextMenu("Add money")]
    private void AddMoney()
    {
        PlayerInfo info = PlayerInfo;
        info.Gold = (ObscuredInt)((int)info.Gold + 100500);
    }

    /// <summary>
    /// Cleared after a server update and written to prefs on save as the "pushToServer" flag.
    /// </summary>
    public static bool dataModelChanged = false;
    public static PersonalizationManager PersonalizationManager { get; private set; }
    [SerializeField]
    private PlayerInfo playerInfo;

    /// <summary>
    /// Local data must load before PersonalizationManager is built from playerInfo, so that it sees
    /// the saved values.
    /// </summary>
    private void Awake()
    {
        LoadPartial();
        PersonalizationManager = new PersonalizationManager(playerInfo);
        InitPushes();
    }

    /// <summary>
    /// Android also passes the Google console id to OneSignal; once ids arrive, the push token is
    /// stored in PlayerInfo.
    /// </summary>
    private void InitPushes()
    {
        Configuration configuration = Configurator.Instance.CurrentConfiguration;
        if (UnityExtensions.platform == RuntimePlatform.Android)
        {
            OneSignal.Init(configuration.oneSignal, configuration.onesignalGoogleConsole);
        }
        else
        {
            OneSignal.Init(configuration.oneSignal);
        }
        OneSignal.GetIdsAvailable((playerID, pushToken) =>
        {
            PlayerInfo.PushToken = pushToken;
            Debug.Log("playerID:" + playerID);
        });
    }

    /// <summary>
    /// Saves every non-null ISaveable field found on this object, then records whether data changed
    /// since the last server update.
    /// </summary>
    private void SavePartial()
    {
        foreach (ISaveable saveable in SerializationExt.GetAllFields<ISaveable>(this))
        {
            if (saveable != null)
            {
                saveable.SaveLocal();
            }
        }
        ObscuredPrefs.SetBool("pushToServer", dataModelChanged);
    }

    private void LoadPartial()
    {
        foreach (ISaveable saveable in SerializationExt.GetAllFields<ISaveable>(this))
        {
            if (saveable != null)
            {
                saveable.LoadFromLocal();
            }
        }
    }

    /// <summary>
    /// Saves only when the app is going into pause, not when it resumes.
    /// </summary>
    protected void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            SavePartial();
        }
    }

    protected void OnApplicationQuit()
    {
        SavePartial();
    }

    private static DataModel instance;

    /// <summary>
    /// Goes through Instance, so asking can itself run the scene search and cache the result.
    /// </summary>
    public static bool IsInitialized
    {
        get { return Instance != null; }
    }

    public static DataModel Instance
    {
        get { return instance ?? (instance = FindObjectOfType<DataModel>()); }
    }

    public override string keyToSave
    {
        get { return "playerSave"; }
    }

    /// <summary>
    /// Expects {"payload":{"inventory":…,"raceManager":…,"playerInfo":…}} and loads the parts in
    /// that order; a failure partway is only logged, leaving the earlier parts already replaced,
    /// and the changed flag is cleared in every case.
    /// </summary>
    public static void UpdateDataModel(string json)
    {
        try
        {
            Dictionary<string, object> root = ObreDor.MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
            Dictionary<string, object> payload = root["payload"] as Dictionary<string, object>;
            Instance.inventory.Load(payload["inventory"] as Dictionary<string, object>);
            Instance.raceManager.Load(payload["raceManager"] as Dictionary<string, object>);
            Instance.playerInfo.Load(payload["playerInfo"] as Dictionary<string, object>);
        }
        catch (Exception exception)
        {
            Debug.Log(exception);
        }
        finally
        {
            dataModelChanged = false;
        }
    }
}

public class DiskBuyableItemView : BuyableItemView
{
    public DiskBuyableItemView()
    {
    }

    [SerializeField]
    private DiskBuyableItem buyableItem;

    public override BuyableItem BuyableItem
    {
        get { return buyableItem; }
    }

    public override void Preview(CarResources car, bool force = false)
    {
        MaterialManager.ChangeDisk(car, buyableItem.disk);
    }
}

/// <summary>
/// Wheel disk part whose fuelBonus feeds CarBuyableItem.Fuel.
/// </summary>
[System.Serializable]
public class DiskBuyableItem : PartBuyableItem
{
    public DiskBuyableItem()
    {
        itemType = BuyableItemType.Disk;
    }

    public Transform disk;
    public float fuelBonus = 1;

    public override void MarkAsBought()
    {
        GameAnalyticsEvents.Buy(this);
    }

    public override List<ItemProperty> GetProperties()
    {
        return new List<ItemProperty>
        {
            new ItemProperty("FuelKey", StringExtensions.PlusPercent(fuelBonus)),
            new ItemProperty("BonusKey", StringExtensions.PlusPercent(itemBonus))
        };
    }
}

public abstract class PartBuyableItem : BuyableItem
{
    protected PartBuyableItem()
    {
    }

    public string[] carIds;
    public bool universal;

    /// <summary>
    /// A universal part fits every car without carIds being read; otherwise the car id must be
    /// listed.
    /// </summary>
    public override bool CanBeUsed(string carId)
    {
        return universal || carIds.Contains(carId);
    }
}

/// <summary>
/// Vinyl decal part whose healthBonus feeds CarBuyableItem.Health.
/// </summary>
[System.Serializable]
public class VynilBuyableItem : PartBuyableItem
{
    public VynilBuyableItem()
    {
        itemType = BuyableItemType.Vynil;
    }

    public string textureName;
    public float healthBonus = 1;

    public override void MarkAsBought()
    {
        GameAnalyticsEvents.Buy(this);
    }

    public override List<ItemProperty> GetProperties()
    {
        return new List<ItemProperty>
        {
            new ItemProperty("HealthKey", StringExtensions.PlusPercent(healthBonus)),
            new ItemProperty("BonusKey", StringExtensions.PlusPercent(itemBonus))
        };
    }
}

public class VynilBuyableItemView : BuyableItemView
{
    public VynilBuyableItemView()
    {
    }

    [SerializeField]
    private VynilBuyableItem buyableItem;

    public override BuyableItem BuyableItem
    {
        get { return buyableItem; }
    }

    /// <summary>
    /// Loads the texture by name from Resources under Garage/Vynil/Textures; a missing or
    /// non-texture asset gives null.
    /// </summary>
    public override void Preview(CarResources car, bool force = false)
    {
        string path = "Garage/Vynil/Textures/" + buyableItem.textureName;
        MaterialManager.ChangeVynil(car, Resources.Load(path) as Texture2D);
    }
}

/// <summary>
/// Local user reporting a signed-in, non-underage profile, named after the device and identified by
/// the player UID.
/// </summary>
public class EditorLocalUser : IUserProfile, ILocalUser
{
    public EditorLocalUser()
    {
    }

    public string userName
    {
        get { return SystemInfo.deviceName; }
    }

    public string id
    {
        get { return PlayerInfo.UID; }
    }

    public bool isFriend { get; private set; }
    public UnityEngine.SocialPlatforms.UserState state { get; private set; }
    public Texture2D image { get; private set; }

    /// <summary>
    /// Reports success synchronously, and only when a callback is given.
    /// </summary>
    public void Authenticate(Action<bool> callback)
    {
        if (callback != null)
        {
            callback(true);
        }
    }

    public void LoadFriends(Action<bool> callback)
    {
        if (callback != null)
        {
            callback(true);
        }
    }

    public IUserProfile[] friends { get; private set; }

    public bool authenticated
    {
        get { return true; }
    }

    public bool underage
    {
        get { return false; }
    }
}

[ExecuteInEditMode]
public class GarageManager : MonoBehaviour
{
    public GarageManager()
    {
    }

    private static GarageManager instance;

    public static GarageManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GarageManager>();
            }
            return instance;
        }
    }

    public List<string> buyableItems;

    /// <summary>
    /// Types are told apart purely by id prefix, e.g. "Disk…" counts as BuyableItemType.Disk.
    /// </summary>
    public static bool IsIdOfType(string id, BuyableItemType type)
    {
        return id.StartsWith(type.ToString());
    }

    /// <summary>
    /// Takes the second most expensive car by gold, e.g. prices 100, 200 and 300 give the 200 car;
    /// at least two cars must exist.
    /// </summary>
    public CarBuyableItemView GetPreLastCar()
    {
        List<BuyableItemView> cars = GetItems(BuyableItemType.Car);
        return cars[cars.Count - 2] as CarBuyableItemView;
    }

    public List<BuyableItemView> GetItems(BuyableItemType type)
    {
        List<string> ids = new List<string>();
        for (int i = 0; i < buyableItems.Count; i++)
        {
            // The Color prefix would also match the "ColorDefault" ids, so those are dropped here
            // explicitly.
            if (!buyableItems[i].StartsWith("ColorDefault") && IsIdOfType(buyableItems[i], type))
            {
                ids.Add(buyableItems[i]);
            }
        }
        List<BuyableItemView> views = new List<BuyableItemView>();
        foreach (string itemId in ids)
        {
            BuyableItemView view = AssetsLoader.Load(itemId, type);
            if (view != null)
            {
                views.Add(view);
            }
        }
        // Views that fail to load were already skipped; the rest are ordered by gold price only,
        // cheapest first.
        return views.OrderBy(view => view.BuyableItem.price.gold).ToList();
    }

    public CarBuyableItemView GetCar(string id)
    {
        return AssetsLoader.LoadCar(id);
    }

    public GameObject GetCarLOD(string id)
    {
        return AssetsLoader.LoadCarLod(id);
    }

    public BuyableItemView GetItem(string id)
    {
        return AssetsLoader.Load(id);
    }

    /// <summary>
    /// Cars and upgrades come back unfiltered; other types keep the parts usable on the car plus
    /// those listed in its buyableItemIds.
    /// </summary>
    public List<BuyableItemView> GetItems(CarBuyableItem car, BuyableItemType type)
    {
        List<BuyableItemView> items = GetItems(type);
        CarComparer comparer = new CarComparer();
        if (type == BuyableItemType.Car || type == BuyableItemType.Upgrade)
        {
            items.Sort(comparer);
            return items;
        }
        // The set removes views that pass both checks, and the sort afterwards replaces the order
        // the set returns.
        HashSet<BuyableItemView> usable = new HashSet<BuyableItemView>();
        foreach (BuyableItemView view in items)
        {
            if (view.BuyableItem.CanBeUsed(car.id))
            {
                usable.Add(view);
            }
        }
        foreach (BuyableItemView view in items)
        {
            if (car.buyableItemIds.Contains(view.Id))
            {
                usable.Add(view);
            }
        }
        items = usable.ToList();
        items.Sort(comparer);
        return items;
    }
}

/// <summary>
/// On start, walks the race manager's best stats, skipping entries already marked saved, and saves
/// the race manager locally only when changed is true.
/// </summary>
public class HighScoresBestSenders : MonoBehaviour
{
    public HighScoresBestSenders()
    {
    }

    private void Start()
    {
        bool changed = false;
        List<BestStats> bestStats = DataModel.RaceManager.bestStats;
        string userInformation = DataModel.PersonalizationManager.UserInformation;
        for (int i = 0; i < bestStats.Count; i++)
        {
            BestStats stats = bestStats[i];
            if (stats.saved)
            {
                continue;
            }
        }
        if (changed)
        {
            DataModel.RaceManager.SaveLocal();
        }
    }
}

/// <summary>
/// Orders views by premium price first and gold price second, both ascending.
/// </summary>
public class CarComparer : IComparer<BuyableItemView>
{
    public CarComparer()
    {
    }

    public int Compare(BuyableItemView x, BuyableItemView y)
    {
        Price first = x.BuyableItem.price;
        Price second = y.BuyableItem.price;
        if (first.premium != second.premium)
        {
            // Subtraction gives the sign, e.g. premium 0 against 5 returns -5, so the item without
            // premium cost sorts first.
            return first.premium - second.premium;
        }
        return first.gold - second.gold;
    }
}

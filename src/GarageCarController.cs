/*
 * Owns the car shown in the garage and raises CarViewChangedEvent whenever CurrentCar is assigned.
 * PreviewCar instantiates a car view and its resources under carsRoot. At start it shows either
 * the inventory's current car or, when the car shop flag is set, a car picked by power rank. Other
 * scripts reach it through the lazily found Instance and read CarResources for the spawned car's
 * parts.
 */
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Serialization;


public class GarageCarController : MonoBehaviour
{
    public event Action<CarBuyableItemView> CarViewChangedEvent;
    public Transform carsRoot;
      
    private CarBuyableItemView currentCar;

    /// <summary>
    /// Assigning raises the event with the new view, even when that view is null.
    /// </summary>
    public CarBuyableItemView CurrentCar
    {
        get { return currentCar; }
        set
        {
            currentCar = value;
            if (CarViewChangedEvent != null)
                CarViewChangedEvent(value);
        }
    }
    /// <summary>
    /// Re-raises the event for the unchanged current car, for listeners that subscribe after it was
    /// set.
    /// </summary>
    public void updateCurrentCar()
    {
        if (CarViewChangedEvent != null)
            CarViewChangedEvent(currentCar);
    }
    public CarResources CarResources { get; private set; }

    private static GarageCarController instance;

    /// <summary>
    /// Found by a scene search on first access and then cached; this returns null if no controller
    /// exists.
    /// </summary>
    public static GarageCarController Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<GarageCarController>();
            return instance;
        }
    }

    private void Start()
    {
        // Without a cars root, only the looked-up view is assigned as CurrentCar and nothing is
        // instantiated.
        if (carsRoot == null)
        {
            CurrentCar = GarageManager.Instance.GetCar(DataModel.Inventory.CurrentCar.id);
        }
        else
        {
            if (!CarShopEventLauncher.show)
            {
                RevertBack();
            }
            else
            {
                // Maps power to an item index with integer division. For example, if RANK_START
                // were 100, RANK_STEP 50 and power 260, then powerRate is 160 and index is
                // 160/50+1 = 4, capped at the last car item.
                int powerRate = CarShopEventLauncher.power-Constants.Default.RANK_START;
                int index = powerRate / Constants.Default.RANK_STEP + 1;

                Debug.Log(index +" " + powerRate + Constants.Default.RANK_START);
                var carItems = GarageManager.Instance.GetItems(BuyableItemType.Car);
                index = Math.Min(index, carItems.Count - 1);

                var carItem = carItems[index] as CarBuyableItemView;
                var carSetting                             = carItem.CarBuyableItem;

                string carId                               = carSetting.id;
                
                // An owned car uses the inventory's settings instead of the shop defaults.
                if (DataModel.Inventory.IsCarInInventory(carId))
                {
                    carSetting = DataModel.Inventory.GetCar(carId);
                }

                PreviewCar(carItem, carSetting, AssetsLoader.LoadGarageCar(carId));
            }
        }
    }

    public void RevertBack()
    {
        CarBuyableItem curCarSetting = DataModel.Inventory.CurrentCar;
        CarBuyableItemView curItem = GarageManager.Instance.GetCar(curCarSetting.id);
        CarResources carResources = AssetsLoader.LoadGarageCar(curCarSetting.id);
        PreviewCar(curItem,curCarSetting,carResources);
    }

    public void PreviewCar(CarBuyableItemView prefab, CarResources resourcesPrefab)
    {
        // Skips when the prefab is null or the same item id is already shown, so reselecting a car
        // does not respawn it.
        if (prefab == null || (CurrentCar != null && CurrentCar.BuyableItem.id == prefab.BuyableItem.id))
            return;
        DestroyCurrentCar();

        //чтобы в оригинале не трогать заменил на другой
        CurrentCar = MonoBehaviourExt.Instantiate(prefab);
        CurrentCar.SetParent(carsRoot, MonoBehaviourExt.ParentType.NoRotation);

        CarResources = Instantiate(resourcesPrefab) as CarResources;
        CarResources.SetParentAndReset(CurrentCar.transform, MonoBehaviourExt.ParentType.Default);
    }

    public void PreviewCar(CarBuyableItemView prefab, CarBuyableItem carSetting, CarResources resourcesPrefab)
    {
        PreviewCar(prefab, resourcesPrefab);
        if (carSetting == null)
            return;
        // CarViewChangedEvent has already fired inside PreviewCar, before this assignment.
        CurrentCar.CarBuyableItem = carSetting;
        carSetting.Preview(CarResources);
    }

    public void DestroyCurrentCar()
    {
        if (CurrentCar == null)
            return;

        Destroy(CurrentCar.gameObject);
        CarResources = null;
    }
}

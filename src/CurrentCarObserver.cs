/*
 * Fills a car info panel (name, logo, tier, rank, bonus) from the garage controller's car view
 * events. It subscribes while enabled and, when OnStart is set, asks the controller to re-raise
 * the event for the current car so the panel fills at once.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CurrentCarObserver : MonoBehaviour
{
    public TextMeshProUGUI carName;
    public Image carLogo;
    public TextMeshProUGUI carTier;
    public Image tierBg;
    public TextMeshProUGUI carRank;
    public TextMeshProUGUI carBonus;

    public bool OnStart = false;

    public Color[] tiersColorTable;

    void OnEnable()
    {
        GarageCarController.Instance.CarViewChangedEvent += OnCarViewChanged;
        if (OnStart)
            GarageCarController.Instance.updateCurrentCar();
    }

    private void OnCarChanged(CarBuyableItem car)
    {

    }

    private void OnCarViewChanged(CarBuyableItemView carView)
    {
        if (carView == null)
            return;

        carName.text = carView.label;
        carLogo.sprite = carView.iconSprite;

        int tier = carView.CarBuyableItem.tier;
        carTier.text = "T" + tier;
        // Tier 1 maps to the first colour and out-of-range tiers clamp: tier 0 uses index 0, and
        // tier 9 with four colours uses index 3.
        tierBg.color = tiersColorTable[Mathf.Clamp(tier - 1,0,tiersColorTable.Length - 1)];
        carRank.text = carView.CarBuyableItem.rank.ToString();
        string bonusString = "+";
        // The bonus is scaled by 0.1 before formatting, so ItemBonus 25 becomes 2.5; zero or a
        // negative bonus shows "+0".
        if (carView.CarBuyableItem.ItemBonus > 0)
            bonusString += (carView.CarBuyableItem.ItemBonus * 0.1f).FormatFloat();
        else
            bonusString += "0";
        carBonus.text = bonusString;
    }

    private void OnDisable()
    {
        if(GarageCarController.Instance != null)
        GarageCarController.Instance.CarViewChangedEvent -= OnCarViewChanged;
    }
}

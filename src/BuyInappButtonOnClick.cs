/*
 * Shows an in-app product's store price and combined reward on a button, starts the purchase on
 * click, and credits the player when MoneyManager reports that product as bought or restored.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using ObreDor;

public class BuyInappButtonOnClick : MonoBehaviour
{
    public string productId;
    public GameObject go;
    public TMPro.TextMeshProUGUI priceLabel;
    public int moneyAmount;
    public int goldAccount;
    public TMPro.TextMeshProUGUI moneyLabel;

    /// <summary>
    /// Store id matched against MoneyManager events: a fixed prefix plus productId on Android,
    /// otherwise the bundle identifier, a dot and productId.
    /// </summary>
    public string PlatformIdentifier
    {
        get
        {
            if (UnityExtensions.platform == RuntimePlatform.Android)
                return "com.obredor." + productId;

            return BundleUtilities.BundleIdentifier + "." + productId;
        }
    }

    void OnEnable()
    {
        MoneyManager.OnBoughtEvent += OnBought;
    }

    void OnDisable()
    {
        MoneyManager.OnBoughtEvent -= OnBought;
    }

    void OnBought(string inAppId)
    {
        if (inAppId != PlatformIdentifier)
            return;

        // Both currencies are credited for every matching event, restores included.
        var pi = DataModel.PlayerInfo;
        pi.Gold += moneyAmount;
        pi.Premium += goldAccount;
    }

    void Start()
    {
        if (!MoneyManager.ProductExists(PlatformIdentifier))
        {
            go.SetActive(false);
            return;
        }

        var product = MoneyManager.GetProduct(PlatformIdentifier);
        priceLabel.text = string.Format("{0} {1}", product.Price, product.CurrencyCode);

        moneyLabel.text = (goldAccount + moneyAmount).FormatInteger();
    }

    public void OnClick()
    {
        MoneyManager.Purchase(PlatformIdentifier);
    }
}

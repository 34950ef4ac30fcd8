/*
 * Fills a shop panel for one BuyableItemView: the title, stats when the item is a car, the price,
 * and either a Buy or an Install button depending on the inventory. BuyItem purchases through the
 * inventory. On success, or when the item is already owned, it adds the car or applies the part to
 * the garage car, saves, and re-runs Init. Revert undoes the preview using the type and id cached
 * by Init.
 */
using ObreDor;
using TMPro;
using UnityEngine.UI;
using UnityEngine;

public class BuyItemPanel : InstanceBehaviour
{
	private BuyableItemView itemToBuy;
	private BuyableItemType itemType;
	private string itemId;

	public TextMeshProUGUI Title;
	public TextMeshProUGUI DataTitle;
	public TextMeshProUGUI DataValues;
	public TextMeshProUGUI PriceLabel;
	public Image PriceIcon;
	public Color PremiumCurrencyColor;

	public Sprite cashIcon;
	public Sprite goldIcon;

	public GameObject InstallButton;
	public GameObject BuyButton;
	
	public void Init (BuyableItemView item) {
		itemToBuy = item;
		itemId = item.Id;
		itemType = item.BuyableItem.itemType;

		Title.text = itemToBuy.label;

		if (itemToBuy.BuyableItem.itemType == BuyableItemType.Car) {
			var car = item.BuyableItem as CarBuyableItem;
			// The first stat line is the rank scaled by 1.5 and truncated, so rank 7 gives 10.5,
			// which shows as 10.
			DataValues.text = "" + (int)(car.rank * 1.5f);
			DataValues.text += "\n" + car.Health;
			DataValues.text += "\n" + car.rank;
			DataValues.text += "\n" + car.tier;
			DataValues.text += "\n" + car.ItemBonus + "%";
		}


		// When canBuyForCash is set, the gold field is shown in white with the cash icon.
		// Otherwise the premium field is shown with the gold icon, tinted PremiumCurrencyColor.
		if (item.BuyableItem.price.canBuyForCash) {
			PriceLabel.text = item.BuyableItem.price.gold.ToString();
			PriceLabel.color = Color.white;
			PriceIcon.sprite = cashIcon;
		}
		else {
			PriceLabel.text = item.BuyableItem.price.premium.ToString();
			PriceLabel.color = PremiumCurrencyColor;
			PriceIcon.sprite = goldIcon;
		}

		// Both buttons are hidden first, so exactly one ends up active after the inventory check.
		BuyButton.SetActive(false);
		InstallButton.SetActive(false);
		var isInInventory = DataModel.Inventory.IsInInventory(item.BuyableItem);
		if (isInInventory) {
			InstallButton.SetActive(true);
		}
		else {
			BuyButton.SetActive(true);
		}
	}

	public void BuyItem() {
		var result = DataModel.Inventory.Purchase(itemToBuy.BuyableItem);
		switch (result) {
			case PurchaseResult.NotEnoughCash:
			case PurchaseResult.NotEnoughGold:
				// Both shortfall results open the same NotEnoughMoney window and change nothing
				// else.
				ObreDor.Windows.Show(WindowType.NotEnoughMoney);
				break;
			case PurchaseResult.AlreadyInInventory:
			case PurchaseResult.Success:
				if (itemToBuy.BuyableItem.itemType == BuyableItemType.Car) {
					DataModel.Inventory.AddCar((itemToBuy.BuyableItem as CarBuyableItem));
				} else {
					GarageCarController.Instance.CurrentCar.Apply(itemToBuy.BuyableItem);
				}
				DataModel.Inventory.SaveCarProperties();
				DataModel.Inventory.MarkAsChanged();
				DataModel.Inventory.BoughtItem(itemToBuy.BuyableItem);
				// Re-running Init refreshes the labels and the Buy/Install choice for the new
				// inventory state.
				Init(itemToBuy);
				break;
		}
		
	}

	/// <summary>
	/// Reads the type and id cached in Init rather than itemToBuy, so it needs Init to have run at
	/// least once.
	/// </summary>
	public void Revert() {
		if (itemType == BuyableItemType.Car) {
			GarageCarController.Instance.RevertBack();
		}
		else {
			GarageCarController.Instance.CurrentCar.Revert(itemType, itemId);
		}
	}
}

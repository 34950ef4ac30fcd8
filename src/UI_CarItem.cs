/*
 * Car-specific list button. It shows the car view's label as the brand name. On click, it previews
 * the car with the garage controller's resources and opens the detail panel for that car.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_CarItem : UI_BuyableItem {

	public override void Init(BuyableItemView itemView) {
		
		base.Init (itemView);

		// itemView must be a CarBuyableItemView; otherwise the cast yields null and reading label
		// throws.
		brandName.text = (itemView as CarBuyableItemView).label;
	}

	public override void OnClick() {
		base.OnClick ();
		itemView.Preview(GarageCarController.Instance.CarResources, false);
		panel.Init(this.itemView);
	}
	
	public override void loaded(){
		
		base.loaded ();
	}

}

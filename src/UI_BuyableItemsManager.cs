/*
 * Builds and refreshes one garage list of item buttons for a single BuyableItemType. ShowLayout
 * subscribes reDraw to the inventory's car-change or purchase event, gets the item views from
 * GarageManager and creates the buttons. It then opens the detail panel on the item at the static
 * index. reDraw marks each button as installed or owned, and installed wins over owned. OnDestroy
 * unsubscribes and clears the shared UI_BuyableItem.lastSelectedItem.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class UI_BuyableItemsManager : Showable {
	
	public bool initAtStart;
	public BuyableItemType mType;
	public GameObject itemPrefab;
	public Transform LayoutHolder;
	public BuyItemPanel panel;

	public List<UI_BuyableItem> mButtons;

	[SerializeField]
	Color toBuyColor;
	[SerializeField]
	Color boughtColor;
	[SerializeField]
	Color activeColor;

	Inventory inventory;

	public bool useColors = true;
	
	void Start () {
		if(initAtStart) ShowLayout ();
	}
	
	/// <summary>
	/// Static, so all managers share it. A caller can set it before ShowLayout to preselect an
	/// item, and ShowLayout puts it back to 0 after use.
	/// </summary>
	public static int index = 0;
	
	public void ShowLayout(){
		
		GarageManager manager = GarageManager.Instance;
		inventory = DataModel.Inventory;
		
		if(inventory)
		{
			if(mType == BuyableItemType.Car)
			{
				// Removing before adding keeps a single subscription when ShowLayout runs more
				// than once.
				inventory.CarChangedEvent -= reDraw;
				inventory.CarChangedEvent += reDraw;
			}
			else
			{
				inventory.BoughtEvent -= reDraw;
				inventory.BoughtEvent += reDraw;
			}
		}

		List<BuyableItemView> items = manager.GetItems(mType);
		Init (items);
		
		// items must not be empty and index must be within range, or this indexing throws.
		panel.Init(items[index]);
		index = 0;
	}
	
	/// <summary>
	/// newItem is ignored; every button's state is read again from the inventory.
	/// </summary>
	public void reDraw(BuyableItem newItem)
	{
		if(mButtons == null) return;
		foreach(UI_BuyableItem button in mButtons)
		{
			// Both marks are cleared first, so a button that is no longer owned or installed loses
			// its old mark.
			button.boughtImge.enabled = false;
			button.activeImge.enabled = false;

			
			if(inventory.IsInstalled(button.itemView.BuyableItem))
			{
				button.activeImge.enabled = true;
			}
			else
			{ 
				if(inventory.IsInInventory(button.itemView.BuyableItem))
				{
					button.boughtImge.enabled = true;
				}
			}
		}
	}
	
	public void Init(List<BuyableItemView> items)
	{
		// Buttons are built only while the list is empty. Later calls keep the existing buttons
		// and only redraw them, even when given a different item list.
		if(mButtons == null || mButtons.Count < 1)
		{
			mButtons   = new List<UI_BuyableItem>();
			
			for (int i = 0, max = items.Count; i < max; i++) {
	
				GameObject btGo = Instantiate(itemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
				UI_BuyableItem button = btGo.GetComponent<UI_BuyableItem>();
				mButtons.Add (button);
				button.Init (items[i]);
				button.panel = panel;
				if(useColors)
					button.ItemBgImage.color = toBuyColor;
				
				// SetParent keeps the world transform by default, which can change the local
				// scale, so the scale is reset to one afterwards.
				button.transform.SetParent(LayoutHolder);
				button.transform.localScale = Vector3.one;
			}
		}


		// Passes null because reDraw does not use its argument.
		reDraw (null);


	}
	public void OnDestroy()
	{
		if(mButtons != null)
			mButtons.Clear();
		
		if(inventory)
		{
			if(mType == BuyableItemType.Car)
				inventory.CarChangedEvent -= reDraw;
			else
				inventory.BoughtEvent -= reDraw;
		}
		
		UI_BuyableItem.lastSelectedItem = null;
	}
}

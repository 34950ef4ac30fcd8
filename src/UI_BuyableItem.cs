/*
 * A shop list entry: Init fills the icon and label from a BuyableItemView. OnClick records the
 * entry as the last selection, previews car items on the garage car and loads the view into the
 * buy panel. loaded is an empty hook for subclasses, called after the panel is set.
 */
using ObreDor.UI;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_BuyableItem : MonoBehaviour
{
    /// <summary>
    /// Shared by all instances; holds the item clicked most recently.
    /// </summary>
    public static UI_BuyableItem lastSelectedItem;
    public Image icon;
    public TextMeshProUGUI brandName;

    public Image ItemBgImage;
    public Image boughtImge;
    public Image activeImge;
    public bool overrideSize = false;
    [SerializeField]
    private Vector2 sizeXY;
    [SerializeField]
    private Vector3 offset;
    [HideInInspector]
    public BuyableItemView itemView;

    [HideInInspector]
    public bool setAsCurrent = false;

    public BuyItemPanel panel;

    public virtual void Init(BuyableItemView item)
    {
        itemView = item;

        if (item.iconSprite != null)
            icon.sprite = item.iconSprite;

        // When both are set, icon wins over iconSprite because it is assigned second.
        if (item.icon != null)
            icon.sprite = item.icon;

        if (overrideSize)
        {
            icon.rectTransform.sizeDelta = sizeXY;
            // offset is added to the world position, so every Init call shifts the icon again by
            // offset in world units.
            icon.rectTransform.position += offset;
        }

        brandName.text = item.label;
    }

    public virtual void OnClick()
    {
        lastSelectedItem = this;
        if (itemView.BuyableItem.itemType == BuyableItemType.Car)
        {
            itemView.Preview(GarageCarController.Instance.CarResources);
        }
        panel.Init(itemView);
        loaded();
    }

    public virtual void loaded()
    {

    }

    void OnDestroy()
    {
        itemView = null;
    }
}

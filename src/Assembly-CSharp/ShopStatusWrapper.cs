/*
 * Holds the shared preview panel that ShopStatusCheck rows write into. On Awake it collects every
 * ShopStatusCheck on this object and below it, and renders each row's cost labels.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ShopStatusWrapper : MonoBehaviour {

	public Image modImage;
	public Text modName, modName3D, modDescription, modPro, modCon, modBuyLabel, modCost, modCost3D;

    public ShopStatusCheck currentModPreview;

    public Button purchaseButton;

    private List<ShopStatusCheck> shopItems;

    public List<ShopStatusCheck> ShopItems
    {
        get
        {
            return shopItems;
        }
    }

    private void Awake()
	{
        shopItems = new List<ShopStatusCheck>(GetComponentsInChildren<ShopStatusCheck>());
        foreach(ShopStatusCheck s in shopItems)
        {
            s.RenderRow();
        }
        // Defaults the preview to the first row. At least one ShopStatusCheck is expected, because
        // an empty list makes this index throw.
        if(currentModPreview == null)
        {
            currentModPreview = shopItems[0];
        }
    }
}

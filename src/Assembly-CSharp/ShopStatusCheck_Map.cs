/*
 * Shop row for a map, stored under ShopItem.Map followed by the enum member name. Selecting it
 * also records the map in SurfaceButtons.selectedMap.
 */
using UnityEngine;

public class ShopStatusCheck_Map : ShopStatusCheck
{
    [SerializeField]
    private ShopItem_Map mapType;
    [SerializeField]
    private string benefitText;

    public override StashSkinType itemType
    {
        get
        {
            return StashSkinType.Map;
        }
    }

    public override string StorageKey
    {
        get
        {
            return "ShopItem.Map." + mapType.ToString();
        }
    }

    public override string BenefitText
    {
        get
        {
            return benefitText;
        }
    }

    public override void PreviewSelect()
    {
        base.PreviewSelect();
        // Set after the base preview has published the key, type and price.
        SurfaceButtons.selectedMap = mapType;
    }
}

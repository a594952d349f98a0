/*
 * Shop row for a song, typed Music and stored under ShopItem.Music followed by the enum member
 * name. StashToggle_Music checks ownership under the same key.
 */
using UnityEngine;

public class ShopStatusCheck_Music : ShopStatusCheck
{
    [SerializeField]
    private ShopItem_Song songType;
    [SerializeField]
    private string benefitText;

    public override StashSkinType itemType
    {
        get
        {
            return StashSkinType.Music;
        }
    }

    public override string StorageKey
    {
        get
        {
            return "ShopItem.Music."  + songType.ToString();
        }
    }

    public override string BenefitText
    {
        get
        {
            return benefitText;
        }
    }
}

/*
 * Shop row for a suit, typed Diver and stored under ShopItem.Suit followed by the enum member
 * name. StashToggle_Suit checks ownership under the same key.
 */
using UnityEngine;

public class ShopStatusCheck_Suit : ShopStatusCheck
{    
    [SerializeField]
    private Stash_SuitName suitType;
    [SerializeField]
    private string benefitText;

    public override StashSkinType itemType
    {
        get
        {
            return StashSkinType.Diver;
        }
    }

    public override string StorageKey
    {
        get
        {
            return "ShopItem.Suit."  + suitType.ToString();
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

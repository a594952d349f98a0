/*
 * Shop row for a mod, typed Buddy and stored under ShopItem.Mod followed by the enum member name,
 * the same key StashToggle_Mod checks.
 */
using UnityEngine;

public class ShopStatusCheck_Mod : ShopStatusCheck
{    
    [SerializeField]
    private Stash_ModName modType;
    [SerializeField]
    private string proText, conText;

    public override StashSkinType itemType
    {
        get
        {
            return StashSkinType.Buddy;
        }
    }

    public override string StorageKey
    {
        get
        {
            return "ShopItem.Mod." + modType.ToString();
        }
    }

    public override string BenefitText
    {
        get
        {
            // Pro text in gold and con text in red, split by <br>, which PreviewSelect turns into
            // a newline.
            return "<color=#e5b000>" + proText + "</color><br>" +
                "<color=#db0000>" + conText + "</color>";
        }
    }
}

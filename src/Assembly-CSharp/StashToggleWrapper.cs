/*
 * Sets up one stash list. Start collects every StashToggle below it, then RenderStashList
 * re-equips the entry whose name matches the saved choice for this list's type and locks unbought
 * entries. A lock is shown by swapping the entry's Image sprite to nullImage, which
 * StashToggle.RegisterEffect treats as locked.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class StashToggleWrapper : MonoBehaviour
{
    private List<StashToggle> stashItems;

    public Sprite nullImage;

    public UtilityManager.AstroShopPurchaseType itemType;

    private void Start()
    {
        stashItems = new List<StashToggle>(GetComponentsInChildren<StashToggle>());
        RenderStashList();
    }

    public void RenderStashList()
    {
        foreach (StashToggle s in stashItems)
        {
            if (s.DefaultImage == null)
            {
                s.SetDefaultImage();
            }

            // Mod lists match against the Buddy preference, Diver lists against Diver and Music
            // lists against Music; other purchase types equip nothing. Re-equipping saves the same
            // values again and raises OnSkinUpdate.
            if (itemType == UtilityManager.AstroShopPurchaseType.Mod)
            {
                if (s.Name == StashToggle.RetrievePlayerSkinPref(StashSkinType.Buddy, false))
                {
                    s.Toggle.isOn = true;
                    s.RegisterEffect(true);
                }
            }
            else if (itemType == UtilityManager.AstroShopPurchaseType.Diver)
            {
                if (s.Name == StashToggle.RetrievePlayerSkinPref(StashSkinType.Diver, false))
                {
                    s.Toggle.isOn = true;
                    s.RegisterEffect(true);
                }
            }
            else if (itemType == UtilityManager.AstroShopPurchaseType.Music)
            {
                if (s.Name == StashToggle.RetrievePlayerSkinPref(StashSkinType.Music, false))
                {
                    s.Toggle.isOn = true;
                    s.RegisterEffect(true);
                }
            }

            // The NULL entry is never locked. Unbought entries get the lock sprite and, on mobile
            // only, stop accepting input. The else branch restores both, so this method can be
            // rerun after a purchase.
            if (s.Name != "NULL" && !UtilityManager.CheckPurchase(s.StorageKey))
            {
                s.GetComponent<Image>().sprite = nullImage;
                if (Application.isMobilePlatform)
                {
                    s.GetComponent<Toggle>().interactable = false;
                }
            }
            else
            {
                s.GetComponent<Image>().sprite = s.DefaultImage;
                s.GetComponent<Toggle>().interactable = true;
            }
        }
    }
}

/*
 * Mod entry of the stash, typed Buddy and stored under ShopItem.Mod followed by the enum member
 * name. It raises OnModSelected when switched on, and a static prevSelection shared by all mod
 * toggles keeps only one mod checked.
 */
using UnityEngine;

public class StashToggle_Mod : StashToggle
{
    public delegate void ModSelected(Stash_ModName mod);

    public static event ModSelected OnModSelected;

    [SerializeField]
    private Stash_ModName modName;
    public string modTextPro, modTextCon;

    private static StashToggle_Mod prevSelection;
    public override string Name
    {
        get
        {
            return modName.ToString();
        }
    }

    public override StashSkinType Type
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
            return "ShopItem.Mod."  + modName.ToString();
        }
    }

    public override void Selected(bool active)
    {
        if (active)
        {
            if (OnModSelected != null)
            {
                OnModSelected(modName);
            }
        }
    }

    public override void RegisterEffect(bool activate)
    {
        // Checked here as well as in the base, so a locked entry neither saves its choice nor
        // takes over prevSelection.
        if (Toggle.image.sprite != defaultImage)
        {
            return;
        }

        base.RegisterEffect(activate);
        if (activate)
        {
            // Unchecks the previous mod. The false call returns after hiding its checkmark, so it
            // does not recurse. A destroyed prevSelection compares equal to null and is skipped.
            if (prevSelection != null && prevSelection != this)
            {
                prevSelection.RegisterEffect(false);
            }

            prevSelection = this;
        }
    }
}

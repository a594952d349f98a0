/*
 * Suit entry of the stash, typed Diver and stored under ShopItem.Suit followed by the enum member
 * name. It raises OnSuitSelected when switched on.
 */
using UnityEngine;

public class StashToggle_Suit : StashToggle
{
    public delegate void SuitSelected(Stash_SuitName suit);

    public static event SuitSelected OnSuitSelected;

    [SerializeField]
    private Stash_SuitName suitName;

    private static StashToggle_Suit prevSelection;

    public override string Name
    {
        get
        {
            return suitName.ToString();
        }
    }

    public override StashSkinType Type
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
            return "ShopItem.Suit."  + suitName.ToString();
        }
    }

    public override void Selected(bool active)
    {
        if (active)
        {
            if (OnSuitSelected != null)
            {
                OnSuitSelected(suitName);
            }
        }
    }

    /// <summary>
    /// A static prevSelection shared by all suit toggles keeps one checked: equipping unchecks the
    /// previous toggle, and that false call only hides its checkmark.
    /// </summary>
    public override void RegisterEffect(bool activate)
    {
        base.RegisterEffect(activate);
        if (activate)
        {
            if (prevSelection != null && prevSelection != this)
            {
                prevSelection.RegisterEffect(false);
            }

            prevSelection = this;
        }
    }
}

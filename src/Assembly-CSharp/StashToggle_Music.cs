/*
 * Music entry of the stash, typed Music and stored under ShopItem.Music followed by the enum
 * member name. It raises OnMusicSelected when switched on.
 */
using UnityEngine;

public class StashToggle_Music : StashToggle
{
    public delegate void MusicSelected(ShopItem_Song song);

    public static event MusicSelected OnMusicSelected;

    [SerializeField]
    private ShopItem_Song songName;

    private static StashToggle_Music prevSelection;

    public override string Name
    {
        get
        {
            return songName.ToString();
        }
    }

    public override StashSkinType Type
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
            return "ShopItem.Music."  + songName.ToString();
        }
    }

    public override void Selected(bool active)
    {
        if (active)
        {
            if (OnMusicSelected != null)
            {
                OnMusicSelected(songName);
            }
        }
    }

    /// <summary>
    /// A static prevSelection shared by all music toggles keeps one checked: equipping unchecks the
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

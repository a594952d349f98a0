/*
 * Base for an equip toggle in the player's stash; subclasses give the name, skin type and
 * ownership key. RegisterEffect saves the equipped name and file path under CurrentStashSkins plus
 * the type with .Name and .Filename, raises OnSkinUpdate, and shows or hides the checkmark.
 * StashToggleWrapper marks entries as locked by swapping their sprite, and RegisterEffect refuses
 * any toggle whose sprite is no longer its default.
 */
using UnityEngine;
using UnityEngine.UI;

// base class for access preferences to show toogle checks that
// the user has purchased the item
public abstract class StashToggle : MonoBehaviour
{
    public const string currentStashPrefix = "CurrentStashSkins.";

    public delegate void SkinUpdate(StashSkinType type, string modName, string filepath);

    public static event SkinUpdate OnSkinUpdate;

    public Sprite defaultImage;

    /// <summary>
    /// Saved as the Filename preference and passed to OnSkinUpdate on equip.
    /// </summary>
    public string filepathOverwrite;

    private Toggle toggle;

    public Image checkmark;

    public Toggle Toggle
    {
        get
        {
            return toggle;
        }
    }

    public Sprite DefaultImage
    {
        get
        {
            return defaultImage;
        }
    }

    public abstract string Name { get; }

    public abstract StashSkinType Type { get; }

    public abstract string StorageKey { get; }

    /// <summary>
    /// Overwrites defaultImage with the Image's current sprite, replacing any inspector value. It
    /// has to run before the wrapper swaps in its lock sprite; otherwise the lock sprite would be
    /// taken as the default.
    /// </summary>
    private void Awake()
    {
        defaultImage = GetComponent<Image>().sprite;
        toggle = GetComponent<Toggle>();
    }

    public virtual void Selected(bool active)
    {
    }

    public void SubmitToggleCheck(bool active)
    {
        // Equips only on the frame Submit is pressed while the toggle is on.
        if (active && TeamUtility.IO.InputManager.GetButtonDown("Submit"))
        {
            RegisterEffect(active);
        }
    }

    public virtual void RegisterEffect(bool activate)
    {
        // Locked entries carry the wrapper's lock sprite instead of the default, so this stops
        // them being equipped.
        if (toggle.image.sprite != defaultImage)
        {
            return;
        }

        // Deactivating saves nothing and raises no event; it only hides the checkmark.
        if (activate)
        {
            SavePlayerSkinPrefs(Type, Name, filepathOverwrite);
            if (OnSkinUpdate != null)
            {
                OnSkinUpdate(Type, Name, filepathOverwrite);   
            }
        }

        if (checkmark == null)
        {
            return;
        }
        checkmark.gameObject.SetActive(activate);
    }

    public static void SavePlayerSkinPrefs(StashSkinType type, string modName, string filename)
    {
        PlayerPrefs.SetString(currentStashPrefix + type.ToString() + ".Filename", filename);
        PlayerPrefs.SetString(currentStashPrefix + type.ToString() + ".Name", modName);
    }

    /// <summary>
    /// Reads the saved name, or the file path when fileName is true. An unset key yields an empty
    /// string.
    /// </summary>
    public static string RetrievePlayerSkinPref(StashSkinType type, bool fileName = false)
    {
        string saveToString;
        if (fileName)
        {
            saveToString = PlayerPrefs.GetString(currentStashPrefix + type.ToString() + ".Filename");
        }
        else
        {
            saveToString = PlayerPrefs.GetString(currentStashPrefix + type.ToString() + ".Name");
        }

        if (saveToString == null)
        {
            saveToString = string.Empty;
        }

        return saveToString;
    }

    // helper method for CostumeManager
    public static Stash_ModName ReturnModName(string stringifiedName)
    {
        // Linear, case-sensitive match on enum member names. An unmatched string gives
        // Stash_ModName.NULL.
        System.Array allValues = System.Enum.GetValues(typeof(Stash_ModName));
        foreach (Stash_ModName val in allValues)
        {
            if (val.ToString() == stringifiedName)
            {
                return val;
            }
        }

        return Stash_ModName.NULL;
    }

    public static Stash_SuitName ReturnSuitName(string stringifiedName)
    {
        // Same lookup for suits, falling back to Stash_SuitName.NULL.
        System.Array allValues = System.Enum.GetValues(typeof(Stash_SuitName));
        foreach (Stash_SuitName val in allValues)
        {
            if (val.ToString() == stringifiedName)
            {
                return val;
            }
        }

        return Stash_SuitName.NULL;
    }

    // used for intializing toggles by shop wrapper.
    public void SetDefaultImage()
    {
        // Re-runs Awake so that defaultImage and the cached toggle are read now, for toggles whose
        // Awake had not yet set them.
        Awake();
    }
}

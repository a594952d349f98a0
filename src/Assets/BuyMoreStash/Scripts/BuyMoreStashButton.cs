/*
 * Keeps the stash screen's labels and icons in step with the player's picks. While enabled, it
 * listens to three static selection events. For the chosen mod, suit or song it writes a display
 * label into a UI Text, plus a colored benefit and drawback line for mods, or "???" when
 * UtilityManager.CheckPurchase reports the item as not bought. Separately, public parameterless
 * methods each switch on one GameObject of a group (mod icons, suit icons, song icons or buy
 * texts) and switch off the rest of that group. The only state is the set of Inspector-assigned
 * references, and the labels react only between OnEnable and OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// No reference is looked up at runtime: every field below is filled in the Inspector. Renaming a
/// serialized field therefore drops its assignment in existing scenes and prefabs.
/// </summary>
public class BuyMoreStashButton : MonoBehaviour
{
    /* buywindows */
	public GameObject stash;
	public GameObject buyMore;
	/// <summary>
	/// buyText1 through buyText7 form one group; toggleBuy1 through toggleBuy7 each leave only the
	/// matching one active.
	/// </summary>
	public GameObject buyText1;
	public GameObject buyText2;
	public GameObject buyText3;
	public GameObject buyText4;
	public GameObject buyText5;
	public GameObject buyText6;
	public GameObject buyText7;
	/* mod icons */
	public GameObject noMod;
	/// <summary>
	/// Together with noMod, these fields form the mod icon group driven by the fifteen toggle...MOD
	/// methods. Each of those methods writes every field of the group, so all of them must be
	/// assigned or the call throws partway through.
	/// </summary>
	public GameObject speedsterMod;
	public GameObject devilMod;
	public GameObject gunslingerMod;
	public GameObject contraMod;
	public GameObject meteorMod;
	public GameObject babyMod;
	public GameObject magneticMod;
	public GameObject overdriveMod;
	public GameObject daredevilMod;
	public GameObject manMod;
	public GameObject bouncyMod;
	public GameObject touristMod;
	public GameObject arrowMod;
	public GameObject goldenMod;
	/* suit icons */
	public GameObject classicSuit;
	/// <summary>
	/// Together with classicSuit, these form the suit icon group. Every toggle...SUIT method writes
	/// all thirteen, so each one must be assigned.
	/// </summary>
	public GameObject variaSuit;
	public GameObject centauriSuit;
	public GameObject calypsoSuit;
	public GameObject lokiSuit;
	public GameObject ganymedeSuit;
	public GameObject pandoraSuit;
	public GameObject luccaSuit;
	public GameObject triforceSuit;
	public GameObject pacmanSuit;
	public GameObject chellSuit;
	public GameObject redSuit;
	public GameObject commandoSuit;
	/* song icons */
	public GameObject singSong;
	/// <summary>
	/// Together with singSong, these form the song icon group that the seven song toggles switch
	/// between.
	/// </summary>
	public GameObject redSong;
	public GameObject wildSong;
	public GameObject cannonSong;
	public GameObject planet1Song;
	public GameObject planet2Song;
	public GameObject planet3Song;
	/* stash texts */
	public GameObject stashWrapper_suits;
	public GameObject stashWrapper_mods;
	public GameObject stashWrapper_songs;
	/// <summary>
	/// The four Text fields are the only targets of the event handlers. Each handler returns
	/// without writing if its own Text is unassigned, so a scene may leave any of them empty
	/// without errors.
	/// </summary>
	public Text modLabelText;
	/// <summary>
	/// Receives the two-line rich-text description; mods are the only category that has one.
	/// </summary>
	public Text modDescriptionText;
	/// <summary>
	/// Written only by ToggleSuitText.
	/// </summary>
	public Text suitLabelText;
	/// <summary>
	/// Written only by ToggleSongText.
	/// </summary>
	public Text songLabelText;

	/// <summary>
	/// Subscribing here and removing the same handlers in OnDisable ties label updates to the
	/// component's enabled state. A selection raised while it is disabled leaves the labels as they
	/// were.
	/// </summary>
	public void OnEnable()
	{
		// The events are reached through the type name, so they are static and hold a reference to
		// this instance's method. Without the matching -= the handler would keep running after the
		// component is disabled or destroyed.
		StashToggle_Mod.OnModSelected += ToggleModText;
		StashToggle_Suit.OnSuitSelected += ToggleSuitText;
		StashToggle_Music.OnMusicSelected += ToggleSongText;
	}

	/// <summary>
	/// Must remove exactly the handlers OnEnable added. Each += adds another copy, so a handler not
	/// removed here would run one extra time for every later enable.
	/// </summary>
	public void OnDisable()
	{
		StashToggle_Mod.OnModSelected -= ToggleModText;
		StashToggle_Suit.OnSuitSelected -= ToggleSuitText;
		StashToggle_Music.OnMusicSelected -= ToggleSongText;
	}

	/// <summary>
	/// Handler for OnModSelected: turns a Stash_ModName into a label and a two-line description,
	/// checking ownership before choosing the text.
	/// </summary>
	private void ToggleModText(Stash_ModName mod)
	{
		// Every later branch writes both Texts, so the handler needs both and does nothing if
		// either is missing.
		if(modLabelText == null || modDescriptionText == null)
		{
			// Returning early leaves whatever the Texts showed before untouched.
			return;
		}

		// NULL is excluded before the purchase call, so it always reaches the switch and shows "No
		// Mod". Any other value builds a key from its enum name. For example, Devil gives
		// "ShopItem.Mod.Devil", and if CheckPurchase returns false for that key the placeholder
		// branch runs.
		if(mod != Stash_ModName.NULL && !UtilityManager.CheckPurchase("ShopItem.Mod." + mod))
		{
			modLabelText.text = "???";
			// The color tag is Unity rich-text markup. It draws red only when rich text is enabled
			// on the Text; otherwise the tags appear literally.
			modDescriptionText.text = "<color=red>???</color>";
			// Returning here skips the switch, so an item that is not owned never shows its real
			// name or description.
			return;
		}

		// Labels do not always follow the enum names: NoSharpCorners shows "Baby Mod",
		// MagneticPersonality shows "Magnetism Mod" and NoManualPlease shows "No Manual Mod".
		// Search the label strings, not the enum values, when changing the displayed text.
		switch(mod)
		{
			case Stash_ModName.NULL:
			// default shares the NULL body, so a purchased value with no case of its own is
			// described as "No Mod". Writing default first changes nothing, because C# matches the
			// named cases before default.
			default:
				modLabelText.text = "No Mod";
				// Each description is a green benefit line, a newline and a red drawback line;
				// every case below keeps this two-line form.
				modDescriptionText.text = "<color=green>+ No modifier applied.</color>\n<color=red>- No modifier applied.</color>";
				break;
			// Each section ends in break because C# forbids falling through into the next
			// non-empty case.
			case Stash_ModName.Speedster:
				modLabelText.text = "Speedster Mod";
				modDescriptionText.text = "<color=green>+ All speed levels are faster.</color>\n<color=red>- You lose speed level 1's original speed.</color>";
				break;
			// Devil and Contra share the same drawback line and differ only in the benefit, but
			// the strings are separate, so editing one leaves the other unchanged.
			case Stash_ModName.Devil:
				modLabelText.text = "Devil Mod";
				modDescriptionText.text = "<color=green>+ You shoot a laser in front of you while dashing down.</color>\n<color=red>- You can't move while dashing down.</color>";
				break;
			case Stash_ModName.Gunslinger:
				modLabelText.text = "Gunslinger Mod";
				modDescriptionText.text = "<color=green>+ When you brake, buddy will shoot in 3 directions.</color>\n<color=red>- Dashing does no more damage.</color>";
				break;
			case Stash_ModName.Contra:
				modLabelText.text = "Contra Mod";
				modDescriptionText.text = "<color=green>+ You shoot two lasers next to you while dashing down.</color>\n<color=red>- You can't move while dashing down.</color>";
				break;
			case Stash_ModName.MeteorDive:
				modLabelText.text = "Meteor Mod";
				modDescriptionText.text = "<color=green>+ Dashing down does damage on three adjacent lanes.</color>\n<color=red>- You only have two dash meters.</color>";
				break;
			case Stash_ModName.NoSharpCorners:
				modLabelText.text = "Baby Mod";
				modDescriptionText.text = "<color=green>+ You have three health meters.</color>\n<color=red>- You lose speed level 3.</color>";
				break;
			case Stash_ModName.MagneticPersonality:
				modLabelText.text = "Magnetism Mod";
				modDescriptionText.text = "<color=green>+ You attract star stuff, making it easier to collect.</color>\n<color=red>- You don't gain health from star stuff.</color>";
				break;
			case Stash_ModName.Overdrive:
				modLabelText.text = "Overdrive Mod";
				modDescriptionText.text = "<color=green>+ You are constantly doing the dash down attack. </color>\n<color=red>- You can't slow down anymore.</color>";
				break;
			case Stash_ModName.Daredevil:
				modLabelText.text = "Daredevil Mod";
				modDescriptionText.text = "<color=green>+ When you hug the wall, your life regenerates faster.</color>\n<color=red>- You only have one health meter.</color>";
				break;
			case Stash_ModName.NoManualPlease:
				modLabelText.text = "No Manual Mod";
				modDescriptionText.text = "<color=green>+ You gain an extra health and dash meter.</color>\n<color=red>- You don't have an ui anymore.</color>";
				break;
			case Stash_ModName.BouncyBall:
				modLabelText.text = "Bouncy Mod";
				modDescriptionText.text = "<color=green>+ You bounce off walls if you dash into them.</color>\n<color=red>- ONLY TWO DASH AND ONE HEALTH METER.</color>";
				break;
			case Stash_ModName.Tourist:
				modLabelText.text = "Tourist Mod";
				modDescriptionText.text = "<color=green>+ Your health regenerates over time.</color>\n<color=red>- You only have one health level.</color>";
				break;
			case Stash_ModName.FlyingArrow:
				modLabelText.text = "Arrow Mod";
				modDescriptionText.text = "<color=green>+ Your dash meters regenerate much faster.</color>\n<color=red>- You only have one dash meters.</color>";
				break;
			case Stash_ModName.GoldenHeart:
				modLabelText.text = "Golden Mod";
				modDescriptionText.text = "<color=green>+ You have three health meters & four dash meters.</color>\n<color=red>-  You don't keep the star stuff you collect.</color>";
				break;
		}
	}

	/// <summary>
	/// Handler for OnSuitSelected; unlike the mod handler it writes a single label and no
	/// description.
	/// </summary>
	private void ToggleSuitText(Stash_SuitName suit)
	{
		if(suitLabelText == null)
		{
			// An unassigned suit label turns suit selections into a no-op, while the mod and song
			// labels keep working.
			return;
		}

		// Same ownership gate as for mods, with the Suit category: Loki gives the key
		// "ShopItem.Suit.Loki". NULL skips the check and always reads "Classic Suit".
		if(suit != Stash_SuitName.NULL && !UtilityManager.CheckPurchase("ShopItem.Suit." + suit))
		{
			// Suits have only a label, so replacing it is the whole effect of the gate.
			suitLabelText.text = "???";
			return;
		}

		// Only the values named below get their own label. Any other Stash_SuitName that passes
		// the purchase check falls into default and is shown as "Classic Suit".
		switch(suit)
		{
			case Stash_SuitName.NULL:
			default:
				suitLabelText.text = "Classic Suit";
				break;
			// Several labels describe a look rather than the enum value; for example, BitCrusher
			// is "RAINBOW SUIT" and Technomancer is "MECH SUIT". Capitalization varies between
			// cases and is shown exactly as written.
			case Stash_SuitName.BountyHunter:
				suitLabelText.text = "BOUNTY HUNTER SUIT";
				break;
			case Stash_SuitName.BitCrusher:
				suitLabelText.text = "RAINBOW SUIT";
				break;
			case Stash_SuitName.Technomancer:
				suitLabelText.text = "MECH SUIT";
				break;
			case Stash_SuitName.Royalty:
				suitLabelText.text = "PRINCESS SUIT";
				break;
			case Stash_SuitName.OldSchool:
				suitLabelText.text = "YELLOW DOT SUIT";
				break;
			case Stash_SuitName.Chell:
				suitLabelText.text = "SCIENTIST SUIT";
				break;
			case Stash_SuitName.Red:
				suitLabelText.text = "SWORD SUIT";
				break;
			case Stash_SuitName.Centauri:
				suitLabelText.text = "Centauri Suit";
				break;
			case Stash_SuitName.Calypso:
				suitLabelText.text = "Calypso Suit";
				break;
			case Stash_SuitName.Loki:
				suitLabelText.text = "Loki Suit";
				break;
		}
	}

	/// <summary>
	/// Handler for OnMusicSelected. Its parameter type is ShopItem_Song, while the other two
	/// handlers take Stash_ enums.
	/// </summary>
	private void ToggleSongText(ShopItem_Song song)
	{
		// A missing song label makes song selections a no-op.
		if(songLabelText == null)
		{
			return;
		}

		// The key category here is "Music", not "Song": Red1 gives "ShopItem.Music.Red1". NULL
		// bypasses the check and stays "STANDARD SONGS".
		if(song != ShopItem_Song.NULL && !UtilityManager.CheckPurchase("ShopItem.Music." + song))
		{
			songLabelText.text = "???";
			return;
		}

		// Values named here each have their own label. Anything else that passes the check is
		// treated like NULL and shows "STANDARD SONGS".
		switch(song)
		{
			case ShopItem_Song.NULL:
			default:
				songLabelText.text = "STANDARD SONGS";
				break;
			case ShopItem_Song.Red1:
				songLabelText.text = "EPIC RED BRAMBLEWOOD TRACK";
				break;
			case ShopItem_Song.TWWP1:
				songLabelText.text = "WILD WILD PIXEL THEME";
				break;
			case ShopItem_Song.CC1:
				songLabelText.text = "CANNON CRASHA THEME";
				break;
			case ShopItem_Song.Planet1Song:
				songLabelText.text = "CENTAURI CRASH";
				break;
			case ShopItem_Song.Planet2Song:
				songLabelText.text = "CALYPSO CALM";
				break;
			case ShopItem_Song.Planet3Song:
				songLabelText.text = "LOKI'S LAMENT";
				break;
		}
	}

	/// <summary>
	/// Radio-style toggle for the mod icons: it sets all fifteen fields, one true and the rest
	/// false. The visible icon therefore depends only on the last method called, not on earlier
	/// state. None of these methods calls the text handlers or CheckPurchase; labels change only
	/// through the selection events.
	/// </summary>
	public void toggleNOMOD()
	{
		// Reading .gameObject on a GameObject returns the same object, so this is noMod.SetActive.
		// SetActive(false) on an object that is already inactive changes nothing, which lets the
		// full list be written on every call.
		noMod.gameObject.SetActive(true);
		speedsterMod.gameObject.SetActive(false);
		devilMod.gameObject.SetActive(false);
		gunslingerMod.gameObject.SetActive(false);
		contraMod.gameObject.SetActive(false);
		meteorMod.gameObject.SetActive(false);
		babyMod.gameObject.SetActive(false);
		magneticMod.gameObject.SetActive(false);
		overdriveMod.gameObject.SetActive(false);
		daredevilMod.gameObject.SetActive(false);
		manMod.gameObject.SetActive(false);
		bouncyMod.gameObject.SetActive(false);
		touristMod.gameObject.SetActive(false);
		arrowMod.gameObject.SetActive(false);
		goldenMod.gameObject.SetActive(false);
	}

	public void toggleSPEEDSTERMOD()
	{
		noMod.gameObject.SetActive(false);
		speedsterMod.gameObject.SetActive(true);
		devilMod.gameObject.SetActive(false);
		gunslingerMod.gameObject.SetActive(false);
		contraMod.gameObject.SetActive(false);
		meteorMod.gameObject.SetActive(false);
		babyMod.gameObject.SetActive(false);
		magneticMod.gameObject.SetActive(false);
		overdriveMod.gameObject.SetActive(false);
		daredevilMod.gameObject.SetActive(false);
		manMod.gameObject.SetActive(false);
		bouncyMod.gameObject.SetActive(false);
		touristMod.gameObject.SetActive(false);
		arrowMod.gameObject.SetActive(false);
		goldenMod.gameObject.SetActive(false);
	}

	public void toggleDEVILMOD()
	{
		noMod.gameObject.SetActive(false);
		speedsterMod.gameObject.SetActive(false);
		devilMod.gameObject.SetActive(true);
		gunslingerMod.gameObject.SetActive(false);
		contraMod.gameObject.SetActive(false);
		meteorMod.gameObject.SetActive(false);
		babyMod.gameObject.SetActive(false);
		magneticMod.gameObject.SetActive(false);
		overdriveMod.gameObject.SetActive(false);
		daredevilMod.gameObject.SetActive(false);
		manMod.gameObject.SetActive(false);
		bouncyMod.gameObject.SetActive(false);
		touristMod.gameObject.SetActive(false);
		arrowMod.gameObject.SetActive(false);
		goldenMod.gameObject.SetActive(false);
	}

	public void toggleGUNSLINGERMOD()
	{
		noMod.gameObject.SetActive(false);
		speedsterMod.gameObject.SetActive(false);
		devilMod.gameObject.SetActive(false);
		gunslingerMod.gameObject.SetActive(true);
		contraMod.gameObject.SetActive(false);
		meteorMod.gameObject.SetActive(false);
		babyMod.gameObject.SetActive(false);
		magneticMod.gameObject.SetActive(false);
		overdriveMod.gameObject.SetActive(false);
		daredevilMod.gameObject.SetActive(false);
		manMod.gameObject.SetActive(false);
		bouncyMod.gameObject.SetActive(false);
		touristMod.gameObject.SetActive(false);
		arrowMod.gameObject.SetActive(false);
		goldenMod.gameObject.SetActive(false);
	}

	public void toggleCONTRAMOD()
	{
		noMod.gameObject.SetActive(false);
		speedsterMod.gameObject.SetActive(false);
		devilMod.gameObject.SetActive(false);
		gunslingerMod.gameObject.SetActive(false);
		contraMod.gameObject.SetActive(true);
		meteorMod.gameObject.SetActive(false);
		babyMod.gameObject.SetActive(false);
		magneticMod.gameObject.SetActive(false);
		overdriveMod.gameObject.SetActive(false);
		daredevilMod.gameObject.SetActive(false);
		manMod.gameObject.SetActive(false);
		bouncyMod.gameObject.SetActive(false);
		touristMod.gameObject.SetActive(false);
		arrowMod.gameObject.SetActive(false);
		goldenMod.gameObject.SetActive(false);
	}

	public void toggleMETEORMOD()
	{
		noMod.gameObject.SetActive(false);
		speedsterMod.gameObject.SetActive(false);
		devilMod.gameObject.SetActive(false);
		gunslingerMod.gameObject.SetActive(false);
		contraMod.gameObject.SetActive(false);
		meteorMod.gameObject.SetActive(true);
		babyMod.gameObject.SetActive(false);
		magneticMod.gameObject.SetActive(false);
		overdriveMod.gameObject.SetActive(false);
		daredevilMod.gameObject.SetActive(false);
		manMod.gameObject.SetActive(false);
		bouncyMod.gameObject.SetActive(false);
		touristMod.gameObject.SetActive(false);
		arrowMod.gameObject.SetActive(false);
		goldenMod.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows babyMod alone. Inspector bindings to a UnityEvent store the method name, so renaming
	/// any of these public methods breaks buttons bound to them.
	/// </summary>
	public void toggleNBABYMOD()
	{
		noMod.gameObject.SetActive(false);
		speedsterMod.gameObject.SetActive(false);
		devilMod.gameObject.SetActive(false);
		gunslingerMod.gameObject.SetActive(false);
		contraMod.gameObject.SetActive(false);
		meteorMod.gameObject.SetActive(false);
		babyMod.gameObject.SetActive(true);
		magneticMod.gameObject.SetActive(false);
		overdriveMod.gameObject.SetActive(false);
		daredevilMod.gameObject.SetActive(false);
		manMod.gameObject.SetActive(false);
		bouncyMod.gameObject.SetActive(false);
		touristMod.gameObject.SetActive(false);
		arrowMod.gameObject.SetActive(false);
		goldenMod.gameObject.SetActive(false);
	}

	public void toggleMAGNETMOD()
	{
		noMod.gameObject.SetActive(false);
		speedsterMod.gameObject.SetActive(false);
		devilMod.gameObject.SetActive(false);
		gunslingerMod.gameObject.SetActive(false);
		contraMod.gameObject.SetActive(false);
		meteorMod.gameObject.SetActive(false);
		babyMod.gameObject.SetActive(false);
		magneticMod.gameObject.SetActive(true);
		overdriveMod.gameObject.SetActive(false);
		daredevilMod.gameObject.SetActive(false);
		manMod.gameObject.SetActive(false);
		bouncyMod.gameObject.SetActive(false);
		touristMod.gameObject.SetActive(false);
		arrowMod.gameObject.SetActive(false);
		goldenMod.gameObject.SetActive(false);
	}

	/// <summary>
	/// Like every mod toggle, this leaves the other fourteen icons inactive even if several were
	/// active before the call.
	/// </summary>
	public void toggleOVERDRIVEMOD()
	{
		noMod.gameObject.SetActive(false);
		speedsterMod.gameObject.SetActive(false);
		devilMod.gameObject.SetActive(false);
		gunslingerMod.gameObject.SetActive(false);
		contraMod.gameObject.SetActive(false);
		meteorMod.gameObject.SetActive(false);
		babyMod.gameObject.SetActive(false);
		magneticMod.gameObject.SetActive(false);
		overdriveMod.gameObject.SetActive(true);
		daredevilMod.gameObject.SetActive(false);
		manMod.gameObject.SetActive(false);
		bouncyMod.gameObject.SetActive(false);
		touristMod.gameObject.SetActive(false);
		arrowMod.gameObject.SetActive(false);
		goldenMod.gameObject.SetActive(false);
	}

	public void toggleDAREDEVILMOD()
	{
		noMod.gameObject.SetActive(false);
		speedsterMod.gameObject.SetActive(false);
		devilMod.gameObject.SetActive(false);
		gunslingerMod.gameObject.SetActive(false);
		contraMod.gameObject.SetActive(false);
		meteorMod.gameObject.SetActive(false);
		babyMod.gameObject.SetActive(false);
		magneticMod.gameObject.SetActive(false);
		overdriveMod.gameObject.SetActive(false);
		daredevilMod.gameObject.SetActive(true);
		manMod.gameObject.SetActive(false);
		bouncyMod.gameObject.SetActive(false);
		touristMod.gameObject.SetActive(false);
		arrowMod.gameObject.SetActive(false);
		goldenMod.gameObject.SetActive(false);
	}
	
	public void toggleMANMOD()
	{
		noMod.gameObject.SetActive(false);
		speedsterMod.gameObject.SetActive(false);
		devilMod.gameObject.SetActive(false);
		gunslingerMod.gameObject.SetActive(false);
		contraMod.gameObject.SetActive(false);
		meteorMod.gameObject.SetActive(false);
		babyMod.gameObject.SetActive(false);
		magneticMod.gameObject.SetActive(false);
		overdriveMod.gameObject.SetActive(false);
		daredevilMod.gameObject.SetActive(false);
		manMod.gameObject.SetActive(true);
		bouncyMod.gameObject.SetActive(false);
		touristMod.gameObject.SetActive(false);
		arrowMod.gameObject.SetActive(false);
		goldenMod.gameObject.SetActive(false);
	}

	public void toggleBOUNCYMOD()
	{
		noMod.gameObject.SetActive(false);
		speedsterMod.gameObject.SetActive(false);
		devilMod.gameObject.SetActive(false);
		gunslingerMod.gameObject.SetActive(false);
		contraMod.gameObject.SetActive(false);
		meteorMod.gameObject.SetActive(false);
		babyMod.gameObject.SetActive(false);
		magneticMod.gameObject.SetActive(false);
		overdriveMod.gameObject.SetActive(false);
		daredevilMod.gameObject.SetActive(false);
		manMod.gameObject.SetActive(false);
		bouncyMod.gameObject.SetActive(true);
		touristMod.gameObject.SetActive(false);
		arrowMod.gameObject.SetActive(false);
		goldenMod.gameObject.SetActive(false);
	}

	public void toggleTOURISTMOD()
	{
		noMod.gameObject.SetActive(false);
		speedsterMod.gameObject.SetActive(false);
		devilMod.gameObject.SetActive(false);
		gunslingerMod.gameObject.SetActive(false);
		contraMod.gameObject.SetActive(false);
		meteorMod.gameObject.SetActive(false);
		babyMod.gameObject.SetActive(false);
		magneticMod.gameObject.SetActive(false);
		overdriveMod.gameObject.SetActive(false);
		daredevilMod.gameObject.SetActive(false);
		manMod.gameObject.SetActive(false);
		bouncyMod.gameObject.SetActive(false);
		touristMod.gameObject.SetActive(true);
		arrowMod.gameObject.SetActive(false);
		goldenMod.gameObject.SetActive(false);
	}

	public void toggleARROWMOD()
	{
		noMod.gameObject.SetActive(false);
		speedsterMod.gameObject.SetActive(false);
		devilMod.gameObject.SetActive(false);
		gunslingerMod.gameObject.SetActive(false);
		contraMod.gameObject.SetActive(false);
		meteorMod.gameObject.SetActive(false);
		babyMod.gameObject.SetActive(false);
		magneticMod.gameObject.SetActive(false);
		overdriveMod.gameObject.SetActive(false);
		daredevilMod.gameObject.SetActive(false);
		manMod.gameObject.SetActive(false);
		bouncyMod.gameObject.SetActive(false);
		touristMod.gameObject.SetActive(false);
		arrowMod.gameObject.SetActive(true);
		goldenMod.gameObject.SetActive(false);
	}

	/// <summary>
	/// A new icon added to the mod group needs a false line in every mod method, including this
	/// one, plus its own method; otherwise it stays visible after another mod is chosen.
	/// </summary>
	public void toggleGOLDENMOD()
	{
		noMod.gameObject.SetActive(false);
		speedsterMod.gameObject.SetActive(false);
		devilMod.gameObject.SetActive(false);
		gunslingerMod.gameObject.SetActive(false);
		contraMod.gameObject.SetActive(false);
		meteorMod.gameObject.SetActive(false);
		babyMod.gameObject.SetActive(false);
		magneticMod.gameObject.SetActive(false);
		overdriveMod.gameObject.SetActive(false);
		daredevilMod.gameObject.SetActive(false);
		manMod.gameObject.SetActive(false);
		bouncyMod.gameObject.SetActive(false);
		touristMod.gameObject.SetActive(false);
		arrowMod.gameObject.SetActive(false);
		goldenMod.gameObject.SetActive(true);
	}

	/// <summary>
	/// Radio-style toggle for the suit icons: all thirteen suit fields are set on each call, with
	/// only classicSuit true.
	/// </summary>
	public void toggleCLASSICSUIT()
	{
		classicSuit.gameObject.SetActive(true);
		variaSuit.gameObject.SetActive(false);
		centauriSuit.gameObject.SetActive(false);
		calypsoSuit.gameObject.SetActive(false);
		lokiSuit.gameObject.SetActive(false);
		ganymedeSuit.gameObject.SetActive(false);
		pandoraSuit.gameObject.SetActive(false);
		commandoSuit.gameObject.SetActive(false);
		luccaSuit.gameObject.SetActive(false);
		triforceSuit.gameObject.SetActive(false);
		pacmanSuit.gameObject.SetActive(false);
		chellSuit.gameObject.SetActive(false);
		redSuit.gameObject.SetActive(false);
	}

	public void toggleVARIASUIT()
	{
		classicSuit.gameObject.SetActive(false);
		variaSuit.gameObject.SetActive(true);
		centauriSuit.gameObject.SetActive(false);
		calypsoSuit.gameObject.SetActive(false);
		lokiSuit.gameObject.SetActive(false);
		ganymedeSuit.gameObject.SetActive(false);
		pandoraSuit.gameObject.SetActive(false);
		commandoSuit.gameObject.SetActive(false);
		luccaSuit.gameObject.SetActive(false);
		triforceSuit.gameObject.SetActive(false);
		pacmanSuit.gameObject.SetActive(false);
		chellSuit.gameObject.SetActive(false);
		redSuit.gameObject.SetActive(false);
	}

	public void toggleCENTAURISUIT()
	{
		classicSuit.gameObject.SetActive(false);
		variaSuit.gameObject.SetActive(false);
		centauriSuit.gameObject.SetActive(true);		
		calypsoSuit.gameObject.SetActive(false);
		lokiSuit.gameObject.SetActive(false);
		ganymedeSuit.gameObject.SetActive(false);
		pandoraSuit.gameObject.SetActive(false);
		commandoSuit.gameObject.SetActive(false);
		luccaSuit.gameObject.SetActive(false);
		triforceSuit.gameObject.SetActive(false);
		pacmanSuit.gameObject.SetActive(false);
		chellSuit.gameObject.SetActive(false);
		redSuit.gameObject.SetActive(false);
	}
	
	public void toggleCALYPSOSUIT()
	{
		classicSuit.gameObject.SetActive(false);
		variaSuit.gameObject.SetActive(false);
		centauriSuit.gameObject.SetActive(false);
		calypsoSuit.gameObject.SetActive(true);
		lokiSuit.gameObject.SetActive(false);
		ganymedeSuit.gameObject.SetActive(false);
		pandoraSuit.gameObject.SetActive(false);
		commandoSuit.gameObject.SetActive(false);
		luccaSuit.gameObject.SetActive(false);
		triforceSuit.gameObject.SetActive(false);
		pacmanSuit.gameObject.SetActive(false);
		chellSuit.gameObject.SetActive(false);
		redSuit.gameObject.SetActive(false);
	}
	
	public void toggleLOKISUIT()
	{
		classicSuit.gameObject.SetActive(false);
		variaSuit.gameObject.SetActive(false);
		centauriSuit.gameObject.SetActive(false);
		calypsoSuit.gameObject.SetActive(false);
		lokiSuit.gameObject.SetActive(true);
		ganymedeSuit.gameObject.SetActive(false);
		pandoraSuit.gameObject.SetActive(false);
		commandoSuit.gameObject.SetActive(false);
		luccaSuit.gameObject.SetActive(false);
		triforceSuit.gameObject.SetActive(false);
		pacmanSuit.gameObject.SetActive(false);
		chellSuit.gameObject.SetActive(false);
		redSuit.gameObject.SetActive(false);
	}

	/// <summary>
	/// The suit icon methods and the cases in ToggleSuitText are not linked in code, so adding a
	/// suit means updating both separately.
	/// </summary>
	public void toggleGANYMEDESUIT()
	{
		classicSuit.gameObject.SetActive(false);
		variaSuit.gameObject.SetActive(false);
		centauriSuit.gameObject.SetActive(false);
		calypsoSuit.gameObject.SetActive(false);
		lokiSuit.gameObject.SetActive(false);
		ganymedeSuit.gameObject.SetActive(true);
		pandoraSuit.gameObject.SetActive(false);
		commandoSuit.gameObject.SetActive(false);
		luccaSuit.gameObject.SetActive(false);
		triforceSuit.gameObject.SetActive(false);
		pacmanSuit.gameObject.SetActive(false);
		chellSuit.gameObject.SetActive(false);
		redSuit.gameObject.SetActive(false);
	}

	public void togglePANDORASUIT()
	{
		classicSuit.gameObject.SetActive(false);
		variaSuit.gameObject.SetActive(false);
		centauriSuit.gameObject.SetActive(false);
		calypsoSuit.gameObject.SetActive(false);
		lokiSuit.gameObject.SetActive(false);
		ganymedeSuit.gameObject.SetActive(false);
		pandoraSuit.gameObject.SetActive(true);
		commandoSuit.gameObject.SetActive(false);
		luccaSuit.gameObject.SetActive(false);
		triforceSuit.gameObject.SetActive(false);
		pacmanSuit.gameObject.SetActive(false);
		chellSuit.gameObject.SetActive(false);
		redSuit.gameObject.SetActive(false);
	}

	public void toggleCOMMANDOSUIT()
	{
		classicSuit.gameObject.SetActive(false);
		variaSuit.gameObject.SetActive(false);
		centauriSuit.gameObject.SetActive(false);
		calypsoSuit.gameObject.SetActive(false);
		lokiSuit.gameObject.SetActive(false);
		ganymedeSuit.gameObject.SetActive(false);
		pandoraSuit.gameObject.SetActive(false);
		commandoSuit.gameObject.SetActive(true);
		luccaSuit.gameObject.SetActive(false);
		triforceSuit.gameObject.SetActive(false);
		pacmanSuit.gameObject.SetActive(false);
		chellSuit.gameObject.SetActive(false);
		redSuit.gameObject.SetActive(false);
	}

	public void toggleLUCCASUIT()
	{
		classicSuit.gameObject.SetActive(false);
		variaSuit.gameObject.SetActive(false);
		centauriSuit.gameObject.SetActive(false);
		calypsoSuit.gameObject.SetActive(false);
		lokiSuit.gameObject.SetActive(false);
		ganymedeSuit.gameObject.SetActive(false);
		pandoraSuit.gameObject.SetActive(false);
		commandoSuit.gameObject.SetActive(false);
		luccaSuit.gameObject.SetActive(true);
		triforceSuit.gameObject.SetActive(false);
		pacmanSuit.gameObject.SetActive(false);
		chellSuit.gameObject.SetActive(false);
		redSuit.gameObject.SetActive(false);
	}

	public void toggleTRIFORCESUIT()
	{
		classicSuit.gameObject.SetActive(false);
		variaSuit.gameObject.SetActive(false);
		centauriSuit.gameObject.SetActive(false);
		calypsoSuit.gameObject.SetActive(false);
		lokiSuit.gameObject.SetActive(false);
		ganymedeSuit.gameObject.SetActive(false);
		pandoraSuit.gameObject.SetActive(false);
		commandoSuit.gameObject.SetActive(false);
		luccaSuit.gameObject.SetActive(false);
		triforceSuit.gameObject.SetActive(true);
		pacmanSuit.gameObject.SetActive(false);
		chellSuit.gameObject.SetActive(false);
		redSuit.gameObject.SetActive(false);
	}

	public void togglePACMANSUIT()
	{
		classicSuit.gameObject.SetActive(false);
		variaSuit.gameObject.SetActive(false);
		centauriSuit.gameObject.SetActive(false);
		calypsoSuit.gameObject.SetActive(false);
		lokiSuit.gameObject.SetActive(false);
		ganymedeSuit.gameObject.SetActive(false);
		pandoraSuit.gameObject.SetActive(false);
		commandoSuit.gameObject.SetActive(false);
		luccaSuit.gameObject.SetActive(false);
		triforceSuit.gameObject.SetActive(false);
		pacmanSuit.gameObject.SetActive(true);
		chellSuit.gameObject.SetActive(false);
		redSuit.gameObject.SetActive(false);
	}
	public void toggleCHELLSUIT()
	{
		classicSuit.gameObject.SetActive(false);
		variaSuit.gameObject.SetActive(false);
		centauriSuit.gameObject.SetActive(false);
		calypsoSuit.gameObject.SetActive(false);
		lokiSuit.gameObject.SetActive(false);
		ganymedeSuit.gameObject.SetActive(false);
		pandoraSuit.gameObject.SetActive(false);
		commandoSuit.gameObject.SetActive(false);
		luccaSuit.gameObject.SetActive(false);
		triforceSuit.gameObject.SetActive(false);
		pacmanSuit.gameObject.SetActive(false);
		chellSuit.gameObject.SetActive(true);
		redSuit.gameObject.SetActive(false);
	}

	/// <summary>
	/// Last suit toggle; a new suit field needs a false line here and in every other suit method.
	/// </summary>
	public void toggleREDSUIT()
	{
		classicSuit.gameObject.SetActive(false);
		variaSuit.gameObject.SetActive(false);
		centauriSuit.gameObject.SetActive(false);
		calypsoSuit.gameObject.SetActive(false);
		lokiSuit.gameObject.SetActive(false);
		ganymedeSuit.gameObject.SetActive(false);
		pandoraSuit.gameObject.SetActive(false);
		commandoSuit.gameObject.SetActive(false);
		luccaSuit.gameObject.SetActive(false);
		triforceSuit.gameObject.SetActive(false);
		pacmanSuit.gameObject.SetActive(false);
		chellSuit.gameObject.SetActive(false);
		redSuit.gameObject.SetActive(true);
	}

	/// <summary>
	/// Radio-style toggle for the song icons: all seven song fields are set on each call, with only
	/// singSong true.
	/// </summary>
	public void toggleSINGSONG()
	{
		singSong.gameObject.SetActive(true);
		redSong.gameObject.SetActive(false);
		wildSong.gameObject.SetActive(false);
		cannonSong.gameObject.SetActive(false);
		planet1Song.gameObject.SetActive(false);
		planet2Song.gameObject.SetActive(false);
		planet3Song.gameObject.SetActive(false);
	}

	public void toggleREDSONG()
	{
		singSong.gameObject.SetActive(false);
		redSong.gameObject.SetActive(true);
		wildSong.gameObject.SetActive(false);
		cannonSong.gameObject.SetActive(false);
		planet1Song.gameObject.SetActive(false);
		planet2Song.gameObject.SetActive(false);
		planet3Song.gameObject.SetActive(false);
	}

	public void toggleWILDSONG()
	{
		singSong.gameObject.SetActive(false);
		redSong.gameObject.SetActive(false);
		wildSong.gameObject.SetActive(true);
		cannonSong.gameObject.SetActive(false);
		planet1Song.gameObject.SetActive(false);
		planet2Song.gameObject.SetActive(false);
		planet3Song.gameObject.SetActive(false);
	}

	public void toggleCANNONSONG()
	{
		singSong.gameObject.SetActive(false);
		redSong.gameObject.SetActive(false);
		wildSong.gameObject.SetActive(false);
		cannonSong.gameObject.SetActive(true);
		planet1Song.gameObject.SetActive(false);
		planet2Song.gameObject.SetActive(false);
		planet3Song.gameObject.SetActive(false);
	}

	/// <summary>
	/// Each of the three planet methods enables only its own numbered field and hides the other six
	/// songs.
	/// </summary>
	public void togglePLANET1SONG()
	{
		singSong.gameObject.SetActive(false);
		redSong.gameObject.SetActive(false);
		wildSong.gameObject.SetActive(false);
		cannonSong.gameObject.SetActive(false);
		planet1Song.gameObject.SetActive(true);
		planet2Song.gameObject.SetActive(false);
		planet3Song.gameObject.SetActive(false);
	}

	public void togglePLANET2SONG()
	{
		singSong.gameObject.SetActive(false);
		redSong.gameObject.SetActive(false);
		wildSong.gameObject.SetActive(false);
		cannonSong.gameObject.SetActive(false);
		planet1Song.gameObject.SetActive(false);
		planet2Song.gameObject.SetActive(true);
		planet3Song.gameObject.SetActive(false);
	}

	public void togglePLANET3SONG()
	{
		singSong.gameObject.SetActive(false);
		redSong.gameObject.SetActive(false);
		wildSong.gameObject.SetActive(false);
		cannonSong.gameObject.SetActive(false);
		planet1Song.gameObject.SetActive(false);
		planet2Song.gameObject.SetActive(false);
		planet3Song.gameObject.SetActive(true);
	}

	/// <summary>
	/// Radio-style toggle for the buy texts: after each call exactly one of buyText1 to buyText7
	/// stays active, whatever was active before.
	/// </summary>
	public void toggleBuy1()
	{
		buyText1.gameObject.SetActive(true);
		buyText2.gameObject.SetActive(false);
		buyText3.gameObject.SetActive(false);
		buyText4.gameObject.SetActive(false);
		buyText5.gameObject.SetActive(false);
		buyText6.gameObject.SetActive(false);
		buyText7.gameObject.SetActive(false);
	}

	public void toggleBuy2()
	{
		buyText1.gameObject.SetActive(false);
		buyText2.gameObject.SetActive(true);
		buyText3.gameObject.SetActive(false);
		buyText4.gameObject.SetActive(false);
		buyText5.gameObject.SetActive(false);
		buyText6.gameObject.SetActive(false);
		buyText7.gameObject.SetActive(false);
	}

	public void toggleBuy3()
	{
		buyText1.gameObject.SetActive(false);
		buyText2.gameObject.SetActive(false);
		buyText3.gameObject.SetActive(true);
		buyText4.gameObject.SetActive(false);
		buyText5.gameObject.SetActive(false);
		buyText6.gameObject.SetActive(false);
		buyText7.gameObject.SetActive(false);
	}

	public void toggleBuy4()
	{
		buyText1.gameObject.SetActive(false);
		buyText2.gameObject.SetActive(false);
		buyText3.gameObject.SetActive(false);
		buyText4.gameObject.SetActive(true);
		buyText5.gameObject.SetActive(false);
		buyText6.gameObject.SetActive(false);
		buyText7.gameObject.SetActive(false);
	}

	public void toggleBuy5()
	{
		buyText1.gameObject.SetActive(false);
		buyText2.gameObject.SetActive(false);
		buyText3.gameObject.SetActive(false);
		buyText4.gameObject.SetActive(false);
		buyText5.gameObject.SetActive(true);
		buyText6.gameObject.SetActive(false);
		buyText7.gameObject.SetActive(false);
	}

	public void toggleBuy6()
	{
		buyText1.gameObject.SetActive(false);
		buyText2.gameObject.SetActive(false);
		buyText3.gameObject.SetActive(false);
		buyText4.gameObject.SetActive(false);
		buyText5.gameObject.SetActive(false);
		buyText6.gameObject.SetActive(true);
		buyText7.gameObject.SetActive(false);
	}

	/// <summary>
	/// Last of the buy toggles; an eighth buy text would need its own method and a false line in
	/// all seven existing ones.
	/// </summary>
	public void toggleBuy7()
	{
		buyText1.gameObject.SetActive(false);
		buyText2.gameObject.SetActive(false);
		buyText3.gameObject.SetActive(false);
		buyText4.gameObject.SetActive(false);
		buyText5.gameObject.SetActive(false);
		buyText6.gameObject.SetActive(false);
		buyText7.gameObject.SetActive(true);
	}
}

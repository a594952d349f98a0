/*
 * Supplies the text the story screens show for a mission, keyed by a MissionName value: goal
 * titles, mission types and depth details, short left and right goal labels, bronze, silver and
 * gold challenge sentences, reward amounts and the enemy target to show. Nearly all of it is
 * static switch lookups, so other scripts call them without an instance. As a component, it fills
 * the Text on its own GameObject: Awake calls SetText, which picks one lookup by the serialized
 * goalVariant and passes it the serialized mission. Strings carry Unity rich-text color tags, and
 * the string reward amounts depend on the static MarketplaceScript.HasSSDoubler flag.
 */
using UnityEngine;

/// <summary>
/// Must sit on a GameObject that also has a UnityEngine.UI.Text, because SetText looks that
/// component up and writes to it. The class holds no state besides the two serialized fields and
/// the cached Text. The static methods below never touch instance data, so they work the same
/// whether or not any UIStoryText exists in the scene.
/// </summary>
public class UIStoryText : MonoBehaviour
{
	[SerializeField][PreFabOverride]
	private MissionName mission;
	/// <summary>
	/// The setter only stores the value and does not refresh the label. Code that changes Mission
	/// at run time must call SetText afterwards; otherwise the Text keeps the string built from the
	/// previous mission in Awake.
	/// </summary>
	public MissionName Mission
	{
		get
		{
			return this.mission;
		}
		set
		{
			this.mission = value;
		}
	}
	
	/// <summary>
	/// Decides which lookup SetText uses for this label. The enum type is private, so only the
	/// Inspector's serialized value or code inside this class can choose it; no other script can
	/// switch a label between, say, Bronze and Gold.
	/// </summary>
	[SerializeField]private StoryTextType goalVariant;
	/// <summary>
	/// Reassigned by every SetText call instead of once in Awake, so it holds a value only after
	/// SetText has run at least once. Nothing else in the class reads it.
	/// </summary>
	private UnityEngine.UI.Text text;
	
	/// <summary>
	/// Kinds of text one label can show. Unity stores a serialized enum field by its numeric value,
	/// so inserting or reordering members here would silently change what already saved labels
	/// display; add new members at the end.
	/// </summary>
	private enum StoryTextType
	{
		Name,
		/// <summary>
		/// Same title as Name but without the white color tag around the mission title; SetText
		/// reaches it only through its final else branch.
		/// </summary>
		Name3D,
		Type,
		TypeDetail,
		/// <summary>
		/// Same lookup as TypeDetail with the other color tag for the category word; SetText passes
		/// true to ReturnMissionTypeDetail for this value.
		/// </summary>
		TypeDetail3D,
		Bronze,
		Silver,
		Gold
	}
	
	/// <summary>
	/// Unity calls Awake once when the object is loaded, before any Start, so the label holds its
	/// mission text before the first frame is drawn. Later changes to Mission need an explicit
	/// SetText call.
	/// </summary>
	public void Awake()
	{
		this.SetText();	
	}
	
	/// <summary>
	/// Maps goalVariant to exactly one static lookup and writes the returned string into the Text
	/// component. Public so other scripts can refresh the label after changing Mission. Calling it
	/// repeatedly is harmless: each call fetches the component again and overwrites the whole
	/// string.
	/// </summary>
	public void SetText()
	{
		// GetComponent returns null when no Text is attached, and the first assignment below then
		// throws a NullReferenceException, so the component is a hard requirement.
		this.text = this.GetComponent<UnityEngine.UI.Text>();
		// The three medal values each call their own challenge method with the mission; for
		// example Bronze with MissionCentauri1 writes the sentence about killing 5 bats before
		// 3500m.
		if (this.goalVariant == StoryTextType.Bronze)
		{
			this.text.text = ReturnBronzeChallengeText(mission);
		}
		else if (this.goalVariant == StoryTextType.Silver)
		{
			this.text.text = ReturnSilverChallengeText(mission);
		}
		else if (this.goalVariant == StoryTextType.Gold)
		{
			this.text.text = ReturnGoldChallengeText(mission);
		}
		else if (this.goalVariant == StoryTextType.Type)
		{
			// Shows only the category word, such as Daredevil or BOSS, taken from
			// ReturnMissionType.
			this.text.text = ReturnMissionType(mission);
		}
		else if (this.goalVariant == StoryTextType.TypeDetail)
		{
			// False selects the color tag set by the branch under ReturnMissionTypeDetail's own
			// comment; the depth number after the closing tag stays uncolored in both cases.
			this.text.text = ReturnMissionTypeDetail(mission, false);
		}
		else if (this.goalVariant == StoryTextType.TypeDetail3D)
		{
			this.text.text = ReturnMissionTypeDetail(mission, true);
		}
		else if (this.goalVariant == StoryTextType.Name)
		{
			// False makes ReturnMissionName wrap the title in a white color tag, so with
			// MissionCentauri2 the text is "Goal 2: " followed by the tagged "Boulder Jumping".
			this.text.text = ReturnMissionName(mission, false);
		}
		else
		{
			// Catches Name3D, which no earlier test checks, and also any value that none of the
			// earlier tests match. Such values show the untagged title, so a member added to
			// StoryTextType without its own branch here displays a mission name instead of
			// failing.
			this.text.text = ReturnMissionName(mission, true);
		}
	}
	
	/// <summary>
	/// Returns the short objective label for a mission. Missions are grouped by how their goal is
	/// met, several values share one case when their objective is the same, and any value not
	/// listed gets the default. The coloured groups below match the categories ReturnMissionType
	/// reports, so a label and the mission's type share a colour where both are coloured.
	/// </summary>
	public static string ReturnGUIGoalLeftLabel(MissionName name)
	{
		switch (name)
		{
			case(MissionName.MissionCentauri1):
			return "Kill the Bats";
			
			case(MissionName.MissionCalypso2):
			return "Lure into Water";
			
			case(MissionName.MissionCalypso3):
			return "Kill the Fish";
			
			case(MissionName.MissionCalypso9):
			return "Kill Eels";
			
			case(MissionName.MissionCalypso10):
			return "Kill the Shrimps";
			
			case(MissionName.MissionCalypso12):
			return "Combo Dash Jellies";

			case(MissionName.MissionCentauri11):
			return "Don't kill Bats";
		
			case(MissionName.MissionCentauri2):
			return "Brake-Evade Rocks";
			
			// Three missions, one per planet, share this label, and it is also what
			// MissionCentauri15 shows inside the colour tag further down; a new speed mission only
			// needs its value added to this list.
			case(MissionName.MissionCentauri4):
			case(MissionName.MissionCalypso13):
			case(MissionName.MissionLoki13):
			return "Dive really fast";
			
			case(MissionName.MissionCalypso5):
			return "Kill Shrimp Mid jump";
			
			case(MissionName.MissionCalypso19):
			case(MissionName.MissionLoki21):
			return "Move Left/Right";
			
			
			// Boss missions 24 of each planet land here as well as the ordinary no-hit missions,
			// so a boss shows "Do not get hit" on the left while ReturnGUIEndRightLabel gives it
			// its own boss label.
			case(MissionName.MissionCentauri9):
			case(MissionName.MissionCentauri24):
			case(MissionName.MissionCalypso4):
			case(MissionName.MissionCalypso21):
			case(MissionName.MissionCalypso24):
			case(MissionName.MissionLoki10):
			case(MissionName.MissionLoki24):
			return "Do not get hit";
			
			case(MissionName.MissionCentauri10):
			return "Kill Chasing Bats";
			
			case(MissionName.MissionCentauri12):
			case(MissionName.MissionCalypso18):
			return "Combo Kill Enemies";
			
			case(MissionName.MissionCalypso23):
			return "Kill Everything";
			
			case(MissionName.MissionCentauri13):
			return "Kill with Lava";
			
			case(MissionName.MissionCentauri17):
			return "Break the Webs";
			
			case(MissionName.MissionCentauri18):
			return "Destroy the Eggs";
			
			case(MissionName.MissionCentauri19):
			return "Kill Spider Mid jump";
			
			case(MissionName.MissionCentauri20):
			return "Destroy Rocks";
			
			case(MissionName.MissionCalypso17):
			return "Don't kill";
			
			case(MissionName.MissionLoki1):
			return "Switch Gravity";
			
			case(MissionName.MissionLoki2):
			return "Stay Flipped";
			
			case(MissionName.MissionLoki3):
			return "Kill Gravitazers";
			
			case(MissionName.MissionLoki4):
			return "Kill Bomb Droppers";
			
			case(MissionName.MissionLoki5):
			return "Bounce Eggs";
			
			case(MissionName.MissionLoki9):
			return "Teleport Constantly";
			
			case(MissionName.MissionLoki11):
			return "Break Rocks";
			
			case(MissionName.MissionLoki17):
			return "Do not kill";
			
			case(MissionName.MissionLoki18):
			return "Combo Dash Pads";
			
			case(MissionName.MissionLoki19):
			return "Lure into Holes";

			// The same nine values ReturnMissionType calls Survival. MissionLoki23 is not among
			// them; it gets a coloured "Reach this Depth" in the shop group below instead.
			case(MissionName.MissionCentauri5):
			case(MissionName.MissionCentauri8):
			case(MissionName.MissionCentauri16):
			case(MissionName.MissionCentauri21):
			case(MissionName.MissionCalypso8):
			case(MissionName.MissionCalypso11):
			case(MissionName.MissionCalypso16):
			case(MissionName.MissionLoki8):
			case(MissionName.MissionLoki16):
			return "Reach this Depth";
			
			// These cases use the same color tag that ReturnMissionType gives Daredevil missions,
			// and the nine values tagged this way are exactly that Daredevil set. MissionCalypso6
			// further down returns the identical string through its own case, so changing the
			// label here does not change it.
			case(MissionName.MissionCentauri6):
			case(MissionName.MissionCalypso22):
			return "<color=#990000>Hug Wall: Speed 3</color>";
			
			case(MissionName.MissionCentauri14):
			return "<color=#990000>Stay hurt</color>";
			
			case(MissionName.MissionCentauri22):
			return "<color=#990000>Close Calls</color>";
			
			case(MissionName.MissionCalypso14):
			return "<color=#990000>Don't Brake</color>";
			
			case(MissionName.MissionCalypso6):
			return "<color=#990000>Hug Wall: Speed 3</color>";
			
			case(MissionName.MissionLoki6):
			return "<color=#990000>Evade Mov. Walls</color>";
			
			case(MissionName.MissionLoki14):
			return "<color=#990000>Hug Comet: Speed 1</color>";
			
			case(MissionName.MissionLoki22):
			return "<color=#990000>Kill Robots</color>";
			
			// Uses the tag ReturnMissionType gives Shop Promotion missions. Eight of that set's
			// nine values are tagged here; MissionCalypso23 shows the plain "Kill Everything"
			// above.
			case(MissionName.MissionCentauri7):
			return "<color=#cba700>Kill with Buddy</color>";
			
			case(MissionName.MissionCentauri15):
			return "<color=#cba700>Dive really fast</color>";
			
			case(MissionName.MissionCentauri23):
			return "<color=#cba700>Collect Star Stuff</color>";
			
			case(MissionName.MissionCalypso7):
			return "<color=#cba700>Kill Enemies</color>";
			
			case(MissionName.MissionCalypso15):
			return "<color=#cba700>Keep Dash Meters</color>";
			
			case(MissionName.MissionLoki7):
			return "<color=#cba700>Kill Enemies</color>";
			
			case(MissionName.MissionLoki15):
			return "<color=#cba700>Kill with lasers</color>";
			
			case(MissionName.MissionLoki23):
			return "<color=#cba700>Reach this Depth</color>";
			
			// Mission 25 of each planet, the one ReturnMissionName titles Special, has the same
			// label as the Survival group but without any colour tag.
			case(MissionName.MissionCentauri25):
			case(MissionName.MissionCalypso25):
			case(MissionName.MissionLoki25):
			return "Reach this Depth";
			
			
			
			// Any mission not listed above, for example MissionCentauri3, MissionCalypso1,
			// MissionCalypso20, MissionLoki12 or MissionLoki20, shows this label; those are also
			// the values ReturnMissionTarget sends to Starstuff.
			default:
			return "Collect Star Stuff";
			
			
		}
	}
	/// <summary>
	/// Returns the right-hand heading of the goal panel. Most missions end at a set depth and get
	/// the default; survival-style missions get Endless and bosses get Kill. It pairs with
	/// ReturnGUIEndRightContent, which supplies the value shown under this heading for the same
	/// mission.
	/// </summary>
	public static string ReturnGUIEndRightLabel(MissionName name)
	{
		switch(name)
		{
			case(MissionName.MissionCentauri1):
			case(MissionName.MissionCentauri2):
			case(MissionName.MissionCentauri3):
			case(MissionName.MissionCentauri4):
			// Because default shares this section with the four listed values, every mission not
			// named in a later case, such as MissionCalypso3 or MissionLoki4, also shows this
			// heading.
			default:
			return "END OF the LEVEL";
			
			// The nine Survival missions plus MissionLoki23, the same ten values
			// ReturnGUIEndRightContent answers with Survive, so heading and content stay
			// consistent for them.
			case(MissionName.MissionCentauri5):
			case(MissionName.MissionCentauri8):
			case(MissionName.MissionCentauri16):
			case(MissionName.MissionCentauri21):
			case(MissionName.MissionCalypso8):
			case(MissionName.MissionCalypso11):
			case(MissionName.MissionCalypso16):
			case(MissionName.MissionLoki8):
			case(MissionName.MissionLoki16):
			case(MissionName.MissionLoki23):
			return "<color=#185600>Endless</color>";
			
			// Boss missions only; ReturnGUIEndRightContent gives these same three values KILL
			// BOSS.
			case(MissionName.MissionCentauri24):
			case(MissionName.MissionCalypso24):
			case(MissionName.MissionLoki24):
			return "<color=#422d2d>Kill</color>";
			
			// Special missions share the Endless wording with the group above, written as a
			// separate case with its own string.
			case(MissionName.MissionCentauri25):
			case(MissionName.MissionCalypso25):
			case(MissionName.MissionLoki25):
			return "<color=#18560>Endless</color>";
			
		}
	
	}
	/// <summary>
	/// Returns the depth or goal shown under the heading from ReturnGUIEndRightLabel. Depths are
	/// plain strings in 500 metre steps from 1500M to 4500M, with coloured Survive or KILL BOSS for
	/// the endless and boss missions. The bronze challenge sentences state their own depths as
	/// literal text, so changing a number here does not change them.
	/// </summary>
	public static string ReturnGUIEndRightContent(MissionName name)
	{
		switch(name)
		{
			// Missions that no case below names end at 1500M; MissionLoki4, for example, lands
			// here, and its bronze sentence also says 1500m.
			default:
			return "1500M";
			
			// MissionCentauri3 has no case of its own in the challenge methods; its bronze default
			// sentence also names 2000m, matching this group.
			case(MissionName.MissionCentauri3):
			case(MissionName.MissionCentauri7):
			case(MissionName.MissionCentauri10):
			case(MissionName.MissionCentauri18):
			case(MissionName.MissionCentauri20):
			case(MissionName.MissionCalypso5):
			case(MissionName.MissionLoki6):
			case(MissionName.MissionLoki18):
			return "2000M";
			
			
			case(MissionName.MissionCentauri2):
			case(MissionName.MissionCentauri17):
			case(MissionName.MissionCalypso4):
			case(MissionName.MissionCalypso22):
			case(MissionName.MissionLoki12):
			case(MissionName.MissionLoki14):
			return "2500M";
			
			
			// The largest group. Several Daredevil values (MissionCentauri6, 14, 22,
			// MissionCalypso6, 14) sit here because this method shows only the depth, not the
			// category.
			case(MissionName.MissionCentauri4):
			case(MissionName.MissionCentauri6):
			case(MissionName.MissionCentauri9):
			case(MissionName.MissionCentauri11):
			case(MissionName.MissionCentauri12):
			case(MissionName.MissionCentauri13):
			case(MissionName.MissionCentauri14):
			case(MissionName.MissionCentauri15):
			case(MissionName.MissionCentauri22):
			case(MissionName.MissionCalypso1):
			case(MissionName.MissionCalypso2):
			case(MissionName.MissionCalypso6):
			case(MissionName.MissionCalypso9):
			case(MissionName.MissionCalypso10):
			case(MissionName.MissionCalypso12):
			case(MissionName.MissionCalypso14):
			case(MissionName.MissionCalypso18):
			case(MissionName.MissionCalypso19):
			case(MissionName.MissionCalypso20):
			case(MissionName.MissionCalypso21):
			case(MissionName.MissionLoki1):
			case(MissionName.MissionLoki11):
			case(MissionName.MissionLoki17):
			case(MissionName.MissionLoki19):
			case(MissionName.MissionLoki20):
			case(MissionName.MissionLoki21):
			return "3000M";
			
			case(MissionName.MissionCentauri1):
			case(MissionName.MissionCentauri19):
			case(MissionName.MissionCentauri23):
			case(MissionName.MissionCalypso3):
			case(MissionName.MissionCalypso13):
			case(MissionName.MissionCalypso17):
			case(MissionName.MissionLoki3):
			case(MissionName.MissionLoki7):
			case(MissionName.MissionLoki10):
			case(MissionName.MissionLoki22):
			return "3500M";
			
			// MissionCalypso7 is a Shop Promotion mission; ReturnMissionTypeDetail also gives it
			// 4000M, inside its Shop Promo wording.
			case(MissionName.MissionCalypso7):
			case(MissionName.MissionLoki2):
			case(MissionName.MissionLoki5):
			case(MissionName.MissionLoki13):
			return "4000M";
			
			
			case(MissionName.MissionCalypso15):
			case(MissionName.MissionCalypso23):
			return "4500M";
			
			// Same ten values as ReturnGUIEndRightLabel's Endless case, including MissionLoki23.
			case(MissionName.MissionCentauri5):
			case(MissionName.MissionCentauri8):
			case(MissionName.MissionCentauri16):
			case(MissionName.MissionCentauri21):
			case(MissionName.MissionCalypso8):
			case(MissionName.MissionCalypso11):
			case(MissionName.MissionCalypso16):
			case(MissionName.MissionLoki8):
			case(MissionName.MissionLoki16):
			case(MissionName.MissionLoki23):
			return "<color=#18560>Survive</color>";
			
			// Boss missions show a goal instead of a depth, with the same color tag
			// ReturnMissionType uses for BOSS.
			case(MissionName.MissionCentauri24):
			case(MissionName.MissionCalypso24):
			case(MissionName.MissionLoki24):
			return "<color=#422d2d>KILL BOSS</color>";
			
			// Special missions show Survive like the endless group, but with the color tag the
			// Daredevil strings use.
			case(MissionName.MissionCentauri25):
			case(MissionName.MissionCalypso25):
			case(MissionName.MissionLoki25):
			return "<color=#990000>Survive</color>";
		}
	}
	/// <summary>
	/// Builds "Goal N: " plus the mission's title. The number follows the value's position within
	/// its planet, so it restarts at 1 for MissionCalypso1 and MissionLoki1. When variant is false
	/// the title is wrapped in a white color tag, and SetText uses that for Name and the untagged
	/// form for Name3D. Category titles embed their own color tag for the category word, and it
	/// sits inside the white tag.
	/// </summary>
	public static string ReturnMissionName(MissionName name, bool variant)
	{
		// Both default to empty, so with variant true the concatenations below add nothing and the
		// title keeps only any tag it carries itself.
		string preZero = string.Empty; string postZero = string.Empty;
		
		if(!variant)
		{
			// Example: MissionCentauri6 with variant false gives "Goal 6:
			// <color=white><color=#990000>Daredevil</color>: Hugger</color>", one tag nested in
			// the other; Unity closes the inner tag first, so only the category word takes the
			// inner colour and the rest stays white.
			preZero = "<color=white>"; postZero = "</color>";
		}
		switch(name)
		{
			case(MissionName.MissionCentauri1):
			// An unlisted value falls through to MissionCentauri1's title, so callers cannot tell
			// an unknown mission from the first one by this text.
			default:
			return "Goal 1: " + preZero + "Warm Up" + postZero;
			
			case(MissionName.MissionCentauri2):
			return "Goal 2: " + preZero + "Boulder Jumping" + postZero;
			
			case(MissionName.MissionCentauri3):
			return "Goal 3: " + preZero + "Shiny Collector" + postZero;
			
			case(MissionName.MissionCentauri4):
			return "Goal 4: " + preZero + "Boulder Dashing" + postZero;
			
			// Survival and Biome titles carry a category prefix with its own color tag; the word
			// after the colon stays in the outer colour, or in the Text component's colour when
			// variant is true.
			case(MissionName.MissionCentauri5):
			return "Goal 5: " + preZero + "<color=#18560>Survive</color>: Training" + postZero;
			
			case(MissionName.MissionCentauri6):
			return "Goal 6: " + preZero + "<color=#990000>Daredevil</color>: Hugger" + postZero;
			
			case(MissionName.MissionCentauri7):
			return "Goal 7: " + preZero + "<color=#cba700>Shop</color>: Mod" + postZero;
			
			case(MissionName.MissionCentauri8):
			return "Goal 8: " + preZero + "<color=#18560>Biome</color>: Volcanic" + postZero;
			
			case(MissionName.MissionCentauri9):
			return "Goal 9: " + preZero + "Fiery Find" + postZero;
			
			case(MissionName.MissionCentauri10):
			return "Goal 10: " + preZero + "Chasing Vermin" + postZero;
			
			case(MissionName.MissionCentauri11):
			return "Goal 11: " + preZero + "Hot Potato" + postZero;
			
			case(MissionName.MissionCentauri12):
			return "Goal 12: " + preZero + "Battalion" + postZero;
			
			case(MissionName.MissionCentauri13):
			return "Goal 13: " + preZero + "Lava Killer" + postZero;
			
			case(MissionName.MissionCentauri14):
			return "Goal 14: " + preZero + "<color=#990000>Daredevil</color>: Martyr" + postZero;
			
			case(MissionName.MissionCentauri15):
			return "Goal 15: " + preZero + "<color=#cba700>Shop</color>: Speedster" + postZero;
			
			case(MissionName.MissionCentauri16):
			return "Goal 16: " + preZero + "<color=#18560>Biome</color>: Spiders" + postZero;
			
			case(MissionName.MissionCentauri17):
			return "Goal 17: " + preZero + "Surfing" + postZero;
			
			case(MissionName.MissionCentauri18):
			return "Goal 18: " + preZero + "Ooey Gooey" + postZero;
			
			case(MissionName.MissionCentauri19):
			return "Goal 19: " + preZero + "Trapezists" + postZero;
			
			case(MissionName.MissionCentauri20):
			return "Goal 20: " + preZero + "Rock Slide" + postZero;
			
			case(MissionName.MissionCentauri21):
			return "Goal 21: " + preZero + "Webathon" + postZero;
	
			case(MissionName.MissionCentauri22):
			return "Goal 22: " + preZero + "<color=#990000>Daredevil</color>: Whoops" + postZero;
			
			case(MissionName.MissionCentauri23):
			return "Goal 23: " + preZero + "<color=#cba700>Shop</color>: Magnet" + postZero;
			
			case(MissionName.MissionCentauri24):
			// Mission 24 of each planet is titled Boss and mission 25 Special; ReturnMissionType
			// calls the same values BOSS and Endless.
			return "Goal 24: " + preZero + "<color=#422d2d>Boss</color>: Queen" + postZero;
			
			case(MissionName.MissionCentauri25):
			return "Goal 25: " + preZero + "<color=#18560>Special</color>: Tour" + postZero;
			
			// Numbering restarts per planet, so this title begins "Goal 1: " exactly like
			// MissionCentauri1; the planet itself is not part of the string.
			case(MissionName.MissionCalypso1):
			return "Goal 1: " + preZero + "Summer Resort" + postZero;
			
			case(MissionName.MissionCalypso2):
			return "Goal 2: " + preZero + "Drown out Sounds" + postZero;
			
			case(MissionName.MissionCalypso3):
			return "Goal 3: " + preZero + "Fishy Situation" + postZero;
			
			case(MissionName.MissionCalypso4):
			return "Goal 4: " + preZero + "Elusive Wonder" + postZero;
			
			case(MissionName.MissionCalypso5):
			return "Goal 5: " + preZero + "Shrimp Pimp" + postZero;
			
			case(MissionName.MissionCalypso6):
			return "Goal 6: " + preZero + "<color=#990000>Daredevil</color>: Hugger" + postZero;
			
			case(MissionName.MissionCalypso7):
			return "Goal 7: " + preZero + "<color=#cba700>Shop</color>: Meteoric" + postZero;
			
			case(MissionName.MissionCalypso8):
			return "Goal 8: " + preZero + "<color=#18560>Biome</color>: Coral Reef" + postZero;
			
			case(MissionName.MissionCalypso9):
			return "Goal 9: " + preZero + "Coral Coronation" + postZero;
			
			case(MissionName.MissionCalypso10):
			return "Goal 10: " + preZero + "Turbulence" + postZero;
			
			// The category word here reads Survival rather than the Biome or Survive wording of
			// the other survival-group titles; ReturnMissionType still files the mission under
			// Survival.
			case(MissionName.MissionCalypso11):
			return "Goal 11: " + preZero + "<color=#18560>Survival</color>: Huff'n Puff" + postZero;
			
			case(MissionName.MissionCalypso12):
			return "Goal 12: " + preZero + "Jelly" + postZero;
			
			case(MissionName.MissionCalypso13):
			return "Goal 13: " + preZero + "Speed Junkie" + postZero;
			
			case(MissionName.MissionCalypso14):
			return "Goal 14: " + preZero + "<color=#990000>Daredevil</color>: Bets" + postZero;
			
			case(MissionName.MissionCalypso15):
			return "Goal 15: " + preZero + "<color=#cba700>Shop</color>: Naked" + postZero;
			
			case(MissionName.MissionCalypso16):
			return "Goal 16: " + preZero + "<color=#18560>Biome</color>: Darkness" + postZero;
			
			case(MissionName.MissionCalypso17):
			return "Goal 17: " + preZero + "Eely Scary" + postZero;
			
			case(MissionName.MissionCalypso18):
			return "Goal 18: " + preZero + "Teaching Lessons" + postZero;
			
			case(MissionName.MissionCalypso19):
			return "Goal 19: " + preZero + "Nasty Apple" + postZero;
			
			case(MissionName.MissionCalypso20):
			return "Goal 20: " + preZero + "Whoopie" + postZero;
			
			case(MissionName.MissionCalypso21):
			return "Goal 21: " + preZero + "Long Nosed" + postZero;
			
			case(MissionName.MissionCalypso22):
			return "Goal 22: " + preZero + "<color=#990000>Daredevil</color>: Hug it Out" + postZero;
			
			case(MissionName.MissionCalypso23):
			return "Goal 23: " + preZero + "<color=#cba700>Shop</color>: OVERDRIVE" + postZero;
			
			case(MissionName.MissionCalypso24):
			return "Goal 24: " + preZero + "<color=#422d2d>Boss</color>: The Archon" + postZero;
			
			case(MissionName.MissionCalypso25):
			return "Goal 25: " + preZero + "<color=#18560>Special</color>: 2nd Tour" + postZero;
			
			// Third planet's titles; the pattern of categories at positions 5 to 8, 14 to 16 and
			// 22 to 25 repeats, although the prefix word varies by planet, for example Daredevil
			// at 22 here against Shop at 23.
			case(MissionName.MissionLoki1):
			return "Goal 1: " + preZero + "Up is Down" + postZero;
			
			case(MissionName.MissionLoki2):
			return "Goal 2: " + preZero + "G Training" + postZero;
			
			case(MissionName.MissionLoki3):
			return "Goal 3: " + preZero + "Gravity Calamity" + postZero;
			
			case(MissionName.MissionLoki4):
			return "Goal 4: " + preZero + "Bombastic" + postZero;
			
			case(MissionName.MissionLoki5):
			return "Goal 5: " + preZero + "Eggciting" + postZero;
			
			case(MissionName.MissionLoki6):
			return "Goal 6: " + preZero + "<color=#990000>Daredevil</color>: Shoving" + postZero;
			
			case(MissionName.MissionLoki7):
			return "Goal 7: " + preZero + "<color=#cba700>Shop</color>: Pew Pew" + postZero;
			
			case(MissionName.MissionLoki8):
			return "Goal 8: " + preZero + "<color=#18560>Biome</color>: Dimensions" + postZero;
			
			case(MissionName.MissionLoki9):
			return "Goal 9: " + preZero + "Starchild" + postZero;
			
			case(MissionName.MissionLoki10):
			return "Goal 10: " + preZero + "No-Hit Wonder" + postZero;
			
			case(MissionName.MissionLoki11):
			return "Goal 11: " + preZero + "Space Travel" + postZero;
			
			case(MissionName.MissionLoki12):
			return "Goal 12: " + preZero + "Great Greed" + postZero;
			
			case(MissionName.MissionLoki13):
			return "Goal 13: " + preZero + "Gotta go Fast" + postZero;
			
			case(MissionName.MissionLoki14):
			return "Goal 14: " + preZero + "<color=#990000>Daredevil</color>: Deadly Escape" + postZero;
			
			case(MissionName.MissionLoki15):
			return "Goal 15: " + preZero + "<color=#cba700>Shop</color>: Laser-faire" + postZero;
			
			case(MissionName.MissionLoki16):
			return "Goal 16: " + preZero + "<color=#18560>Biome</color>: Stationary" + postZero;
			
			case(MissionName.MissionLoki17):
			return "Goal 17: " + preZero + "Brawling Gawkers" + postZero;
			
			case(MissionName.MissionLoki18):
			return "Goal 18: " + preZero + "Bashing Dash" + postZero;
			
			case(MissionName.MissionLoki19):
			return "Goal 19: " + preZero + "Space Fishing" + postZero;
			
			case(MissionName.MissionLoki20):
			return "Goal 20: " + preZero + "Girls Bestie" + postZero;
			
			case(MissionName.MissionLoki21):
			return "Goal 21: " + preZero + "Jittery Mess" + postZero;
			
			case(MissionName.MissionLoki22):
			return "Goal 22: " + preZero + "<color=#990000>Daredevil</color>: Brawl" + postZero;
			
			case(MissionName.MissionLoki23):
			return "Goal 23: " + preZero + "<color=#cba700>Shop</color>: Golden Egg" + postZero;
			
			case(MissionName.MissionLoki24):
			return "Goal 24: " + preZero + "<color=#422d2d>Boss</color>: Lord Loki" + postZero;
			
			case(MissionName.MissionLoki25):
			return "Goal 25: " + preZero + "<color=#18560>Special</color>: 3rd Tour" + postZero;
		}
	
	}

	/// <summary>
	/// Returns only the category word for a mission, coloured per category. The five coloured
	/// groups each hold one fixed set of mission positions per planet (5, 8, 16 and 21 or 11 for
	/// Survival; 6, 14, 22 for Daredevil; 7, 15, 23 for Shop Promotion; 24 for BOSS; 25 for
	/// Endless). Everything else, listed or not, is Depth.
	/// </summary>
	public static string ReturnMissionType(MissionName name)
	{
		switch(name)
		{
			case(MissionName.MissionCentauri1):
			case(MissionName.MissionCentauri2):
			case(MissionName.MissionCentauri3):
			case(MissionName.MissionCentauri4):
			// Shares the section with default, so every unlisted mission, including all ordinary
			// Calypso and Loki values, reports Depth in a white color tag.
			default:
			return "<color=white>Depth</color>";
			
			// MissionCentauri21 belongs to this group, while its Calypso and Loki counterparts at
			// position 21 are Depth missions; MissionCalypso11 fills the third Calypso slot
			// instead.
			case(MissionName.MissionCentauri5):
			case(MissionName.MissionCentauri8):
			case(MissionName.MissionCentauri16):
			case(MissionName.MissionCentauri21):
			case(MissionName.MissionCalypso8):
			case(MissionName.MissionCalypso11):
			case(MissionName.MissionCalypso16):
			case(MissionName.MissionLoki8):
			case(MissionName.MissionLoki16):
			return "<color=#18560>Survival</color>";
			
			case(MissionName.MissionCentauri6):
			case(MissionName.MissionCentauri14):
			case(MissionName.MissionCentauri22):
			case(MissionName.MissionCalypso6):
			case(MissionName.MissionCalypso14):
			case(MissionName.MissionCalypso22):
			case(MissionName.MissionLoki6):
			case(MissionName.MissionLoki14):
			case(MissionName.MissionLoki22):
			return "<color=#990000>Daredevil</color>";
			
			// MissionLoki23 is here although the right-hand labels treat it like a Survival
			// mission, so code that sorts by this string sees it as a shop mission.
			case(MissionName.MissionCentauri7):
			case(MissionName.MissionCentauri15):
			case(MissionName.MissionCentauri23):
			case(MissionName.MissionCalypso7):
			case(MissionName.MissionCalypso15):
			case(MissionName.MissionCalypso23):
			case(MissionName.MissionLoki7):
			case(MissionName.MissionLoki15):
			case(MissionName.MissionLoki23):
			return "<color=#cba700>Shop Promotion</color>";
			
			case(MissionName.MissionCentauri24):
			case(MissionName.MissionCalypso24):
			case(MissionName.MissionLoki24):
			return "<color=#422d2d>BOSS</color>";
			
			// The only category returned without any color tag, so it takes the Text component's
			// colour.
			case(MissionName.MissionCentauri25):
			case(MissionName.MissionCalypso25):
			case(MissionName.MissionLoki25):
			return "Endless";
		}
	
	}
	/// <summary>
	/// Returns "category: depth" for the detail line, with only the category part inside a color
	/// tag. variant3D chooses between two tags: true keeps the one set first, false swaps in the
	/// other. Survival, BOSS and the final Survive case return fixed strings and ignore variant3D
	/// entirely. Example: MissionLoki6 with variant3D false gives the tag, "Daredevil: ", the
	/// closing tag and then 2000M.
	/// </summary>
	public static string ReturnMissionTypeDetail(MissionName name, bool variant3D)
	{
		//specific colors
		string cyan = "<color=#045100>"; string cyan2 = "</color>";
		
		//not 3D
		if(!variant3D)
		{
			// Only the opening tag changes; the closing tag is the same either way and is
			// reassigned only to keep the pair together.
			cyan = "<color=#18560>"; cyan2 = "</color>";
		}
		switch(name)
		{
			// Unlisted missions, MissionLoki4 for instance, read as a 1500M depth mission,
			// matching ReturnGUIEndRightContent's default for the same values.
			default:
			return cyan + "Depth Mission: " + cyan2 + "1500M";
			
			case(MissionName.MissionCentauri3):
			case(MissionName.MissionCentauri10):
			case(MissionName.MissionCentauri18):
			case(MissionName.MissionCentauri20):
			case(MissionName.MissionCalypso5):
			case(MissionName.MissionLoki18):
			return cyan + "Depth Mission: " + cyan2 + "2000M";
			
			case(MissionName.MissionCentauri2):
			case(MissionName.MissionCentauri17):
			case(MissionName.MissionCalypso4):
			case(MissionName.MissionLoki12):
			return cyan + "Depth Mission: " + cyan2 + "2500M";
			
			// MissionCentauri11 and MissionCentauri12 return this same 3000M string through their
			// own cases further down, so editing this list's depth does not move them.
			case(MissionName.MissionCentauri4):
			case(MissionName.MissionCentauri9):
			case(MissionName.MissionCentauri13):
			case(MissionName.MissionCalypso1):
			case(MissionName.MissionCalypso2):
			case(MissionName.MissionCalypso9):
			case(MissionName.MissionCalypso10):
			case(MissionName.MissionCalypso12):
			case(MissionName.MissionCalypso18):
			case(MissionName.MissionCalypso19):
			case(MissionName.MissionCalypso20):
			case(MissionName.MissionCalypso21):
			case(MissionName.MissionLoki1):
			case(MissionName.MissionLoki11):
			case(MissionName.MissionLoki17):
			case(MissionName.MissionLoki19):
			case(MissionName.MissionLoki20):
			case(MissionName.MissionLoki21):
			return cyan + "Depth Mission: " + cyan2 + "3000M";
			
			case(MissionName.MissionCentauri1):
			case(MissionName.MissionCentauri19):
			case(MissionName.MissionCalypso3):
			case(MissionName.MissionCalypso13):
			case(MissionName.MissionLoki3):
			case(MissionName.MissionLoki10):
			return cyan + "Depth Mission: " + cyan2 + "3500M";
			
			
			case(MissionName.MissionLoki2):
			case(MissionName.MissionLoki5):
			case(MissionName.MissionLoki13):
			return cyan + "Depth Mission: " + cyan2 + "4000M";
			
			
			// Separate case with the same string as the 3500M group above; it changes only if
			// edited here.
			case(MissionName.MissionCalypso17):
			return cyan + "Depth Mission: " + cyan2 + "3500M";

			
			case(MissionName.MissionCentauri11):
			return cyan + "Depth Mission: " + cyan2 + "3000M";
			
			case(MissionName.MissionCentauri12):
			return cyan + "Depth Mission: " + cyan2 + "3000M";
			
			// Fixed string in its own color tag, not built from the cyan pair, so TypeDetail and
			// TypeDetail3D labels show the same text for these nine missions.
			case(MissionName.MissionCentauri5):
			case(MissionName.MissionCentauri8):
			case(MissionName.MissionCentauri16):
			case(MissionName.MissionCentauri21):
			case(MissionName.MissionCalypso8):
			case(MissionName.MissionCalypso11):
			case(MissionName.MissionCalypso16):
			case(MissionName.MissionLoki8):
			case(MissionName.MissionLoki16):
			return "<color=#18560>Survival</color>";
			
			// Daredevil missions list their end depth after the category word; the numbers agree
			// with ReturnGUIEndRightContent for the same values, for example MissionCalypso22 at
			// 2500M there and here.
			case(MissionName.MissionLoki6):
			return cyan + "Daredevil: " + cyan2 + "2000M";
			
			case(MissionName.MissionCalypso22):
			case(MissionName.MissionLoki14):
			return cyan + "Daredevil: " + cyan2 + "2500M";
			
			case(MissionName.MissionCentauri6):
			case(MissionName.MissionCentauri14):
			case(MissionName.MissionCentauri22):
			case(MissionName.MissionCalypso6):
			return cyan + "Daredevil: " + cyan2 + "3000M";
			
			case(MissionName.MissionLoki22):
			return cyan + "Daredevil: " + cyan2 + "3500M";
			
			case(MissionName.MissionCalypso14):
			return cyan + "Daredevil: " + cyan2 + "3000M";
			
			// MissionLoki15 falls to ReturnGUIEndRightContent's default, which is 1500M, the same
			// depth given here.
			case(MissionName.MissionLoki15):
			return cyan + "Shop Promo: " + cyan2 + "1500M";
			
			case(MissionName.MissionCentauri7):
			return cyan + "Shop Promo: " + cyan2 + "2000M";
			
			case(MissionName.MissionCentauri15):
			return cyan + "Shop Promo: " + cyan2 + "3000M";
			
			case(MissionName.MissionCentauri23):
			case(MissionName.MissionLoki7):
			return cyan + "Shop Promo: " + cyan2 + "3500M";
			
			case(MissionName.MissionCalypso7):
			return cyan + "Shop Promo: " + cyan2 + "4000M";
			
			case(MissionName.MissionCalypso15):
			case(MissionName.MissionCalypso23):
			return cyan + "Shop Promo: " + cyan2 + "4500M";
			
			// The one shop mission with no depth limit, so the word Survive stands where the
			// metres would be, still after the category tag.
			case(MissionName.MissionLoki23):
			return cyan + "Shop Promo: " + cyan2 + "Survive";

			// Boss and special strings are fixed and carry no Depth Mission wording.
			case(MissionName.MissionCentauri24):
			case(MissionName.MissionCalypso24):
			case(MissionName.MissionLoki24):
			return "<color=#422d2d>BOSS</color>";
			
			case(MissionName.MissionCentauri25):
			case(MissionName.MissionCalypso25):
			case(MissionName.MissionLoki25):
			return "Survive";
			
			
		}
	}
	
	/// <summary>
	/// Returns the reward for a mission and medal as display text. The planet decides the base:
	/// Centauri 500, 750, 1000 for bronze, silver, gold; Calypso 750, 1000, 1250; Loki 1000, 1250,
	/// 1500. When MarketplaceScript.HasSSDoubler is true each figure is doubled. Example:
	/// MissionLoki3 at Silver gives "2500" with the doubler and "1250" without. Each branch returns
	/// a literal, so the result is never null.
	/// </summary>
	public static string ReturnRewardValue(MissionName name, MissionCheckVariant version)
	{
		switch(name)
		{
			case(MissionName.MissionCentauri1):
			case(MissionName.MissionCentauri2):
			case(MissionName.MissionCentauri3):
			case(MissionName.MissionCentauri4):
			case(MissionName.MissionCentauri5):
			case(MissionName.MissionCentauri6):
			case(MissionName.MissionCentauri7):
			case(MissionName.MissionCentauri8):
			case(MissionName.MissionCentauri9):
			case(MissionName.MissionCentauri10):
			case(MissionName.MissionCentauri11):
			case(MissionName.MissionCentauri12):
			case(MissionName.MissionCentauri13):
			case(MissionName.MissionCentauri14):
			case(MissionName.MissionCentauri15):
			case(MissionName.MissionCentauri16):
			case(MissionName.MissionCentauri17):
			case(MissionName.MissionCentauri18):
			case(MissionName.MissionCentauri19):
			case(MissionName.MissionCentauri20):
			case(MissionName.MissionCentauri21):
			case(MissionName.MissionCentauri22):
			case(MissionName.MissionCentauri23):
			case(MissionName.MissionCentauri24):
			case(MissionName.MissionCentauri25):
			// Unlisted mission values are paid at Centauri rates, since default shares this
			// section.
			default:
			// Any MissionCheckVariant other than Gold or Silver takes the last else branch and is
			// paid the bronze amount.
			if(version == MissionCheckVariant.Gold)
			{
				// The doubler flag is read at call time, so a string built before the flag changes
				// keeps the old figure until this is called again.
				if(MarketplaceScript.HasSSDoubler)
				{
					return "2000";
				}
				else
				{
					return "1000";
				}
			}
			else if(version == MissionCheckVariant.Silver)
			{
				if(MarketplaceScript.HasSSDoubler)
				{
					return "1500";
				}
				else
				{
					return "750";
				}
			}
			else
			{
				if(MarketplaceScript.HasSSDoubler)
				{
					return "1000";
				}
				else
				{
					return "500";
				}
			}

			// Same three-way choice as above with every Centauri figure raised by 250; the doubled
			// amounts are still exactly twice the plain ones.
			case(MissionName.MissionCalypso1):
			case(MissionName.MissionCalypso2):
			case(MissionName.MissionCalypso3):
			case(MissionName.MissionCalypso4):
			case(MissionName.MissionCalypso5):
			case(MissionName.MissionCalypso6):
			case(MissionName.MissionCalypso7):
			case(MissionName.MissionCalypso8):
			case(MissionName.MissionCalypso9):
			case(MissionName.MissionCalypso10):
			case(MissionName.MissionCalypso11):
			case(MissionName.MissionCalypso12):
			case(MissionName.MissionCalypso13):
			case(MissionName.MissionCalypso14):
			case(MissionName.MissionCalypso15):
			case(MissionName.MissionCalypso16):
			case(MissionName.MissionCalypso17):
			case(MissionName.MissionCalypso18):
			case(MissionName.MissionCalypso19):
			case(MissionName.MissionCalypso20):
			case(MissionName.MissionCalypso21):
			case(MissionName.MissionCalypso22):
			case(MissionName.MissionCalypso23):
			case(MissionName.MissionCalypso24):
			case(MissionName.MissionCalypso25):
			if(version == MissionCheckVariant.Gold)
			{
				if(MarketplaceScript.HasSSDoubler)
				{
					return "2500";
				}
				else
				{
					return "1250";
				}
			}
			else if(version == MissionCheckVariant.Silver)
			{
				if(MarketplaceScript.HasSSDoubler)
				{
					return "2000";
				}
				else
				{
					return "1000";
				}
			}
			else
			{
				if(MarketplaceScript.HasSSDoubler)
				{
					return "1500";
				}
				else
				{
					return "750";
				}
			}

			// Loki figures are another 250 above Calypso, giving the highest rewards of the three
			// planets.
			case(MissionName.MissionLoki1):
			case(MissionName.MissionLoki2):
			case(MissionName.MissionLoki3):
			case(MissionName.MissionLoki4):
			case(MissionName.MissionLoki5):
			case(MissionName.MissionLoki6):
			case(MissionName.MissionLoki7):
			case(MissionName.MissionLoki8):
			case(MissionName.MissionLoki9):
			case(MissionName.MissionLoki10):
			case(MissionName.MissionLoki11):
			case(MissionName.MissionLoki12):
			case(MissionName.MissionLoki13):
			case(MissionName.MissionLoki14):
			case(MissionName.MissionLoki15):
			case(MissionName.MissionLoki16):
			case(MissionName.MissionLoki17):
			case(MissionName.MissionLoki18):
			case(MissionName.MissionLoki19):
			case(MissionName.MissionLoki20):
			case(MissionName.MissionLoki21):
			case(MissionName.MissionLoki22):
			case(MissionName.MissionLoki23):
			case(MissionName.MissionLoki24):
			case(MissionName.MissionLoki25):
			if(version == MissionCheckVariant.Gold)
			{
				if(MarketplaceScript.HasSSDoubler)
				{
					return "3000";
				}
				else
				{
					return "1500";
				}
			}
			else if(version == MissionCheckVariant.Silver)
			{
				if(MarketplaceScript.HasSSDoubler)
				{
					return "2500";
				}
				else
				{
					return "1250";
				}
			}
			else
			{
				if(MarketplaceScript.HasSSDoubler)
				{
					return "2000";
				}
				else
				{
					return "1000";
				}
			}



		}
		
	
	
	}
	/// <summary>
	/// Integer counterpart of ReturnRewardValue with the same grouping and base figures, but it
	/// never reads MarketplaceScript.HasSSDoubler, so it always returns the undoubled amount.
	/// Example: MissionCalypso5 at Gold returns 1250 whether or not the doubler is owned, while the
	/// string method may return "2500". Each string figure is either this value or twice it, so
	/// keep both tables equal when changing amounts.
	/// </summary>
	public static int ReturnRewardValueInt(MissionName name, MissionCheckVariant version)
	{
		switch(name)
		{
			case(MissionName.MissionCentauri1):
			case(MissionName.MissionCentauri2):
			case(MissionName.MissionCentauri3):
			case(MissionName.MissionCentauri4):
			case(MissionName.MissionCentauri5):
			case(MissionName.MissionCentauri6):
			case(MissionName.MissionCentauri7):
			case(MissionName.MissionCentauri8):
			case(MissionName.MissionCentauri9):
			case(MissionName.MissionCentauri10):
			case(MissionName.MissionCentauri11):
			case(MissionName.MissionCentauri12):
			case(MissionName.MissionCentauri13):
			case(MissionName.MissionCentauri14):
			case(MissionName.MissionCentauri15):
			case(MissionName.MissionCentauri16):
			case(MissionName.MissionCentauri17):
			case(MissionName.MissionCentauri18):
			case(MissionName.MissionCentauri19):
			case(MissionName.MissionCentauri20):
			case(MissionName.MissionCentauri21):
			case(MissionName.MissionCentauri22):
			case(MissionName.MissionCentauri23):
			case(MissionName.MissionCentauri24):
			case(MissionName.MissionCentauri25):
			// As in the string method, unlisted missions and any non-Gold, non-Silver variant
			// resolve to the Centauri bronze figure of 500.
			default:
			if(version == MissionCheckVariant.Gold)
			{
				return 1000;
			}
			else if(version == MissionCheckVariant.Silver)
			{
				return 750;
			}
			else
			{
				return 500;
			}

			case(MissionName.MissionCalypso1):
			case(MissionName.MissionCalypso2):
			case(MissionName.MissionCalypso3):
			case(MissionName.MissionCalypso4):
			case(MissionName.MissionCalypso5):
			case(MissionName.MissionCalypso6):
			case(MissionName.MissionCalypso7):
			case(MissionName.MissionCalypso8):
			case(MissionName.MissionCalypso9):
			case(MissionName.MissionCalypso10):
			case(MissionName.MissionCalypso11):
			case(MissionName.MissionCalypso12):
			case(MissionName.MissionCalypso13):
			case(MissionName.MissionCalypso14):
			case(MissionName.MissionCalypso15):
			case(MissionName.MissionCalypso16):
			case(MissionName.MissionCalypso17):
			case(MissionName.MissionCalypso18):
			case(MissionName.MissionCalypso19):
			case(MissionName.MissionCalypso20):
			case(MissionName.MissionCalypso21):
			case(MissionName.MissionCalypso22):
			case(MissionName.MissionCalypso23):
			case(MissionName.MissionCalypso24):
			case(MissionName.MissionCalypso25):
			// 750, 1000 and 1250 for bronze, silver and gold; ReturnRewardValue's plain strings
			// for Calypso hold the same numbers.
			if(version == MissionCheckVariant.Gold)
			{
				return 1250;
			}
			else if(version == MissionCheckVariant.Silver)
			{
				return 1000;
			}
			else
			{
				return 750;
			}

			case(MissionName.MissionLoki1):
			case(MissionName.MissionLoki2):
			case(MissionName.MissionLoki3):
			case(MissionName.MissionLoki4):
			case(MissionName.MissionLoki5):
			case(MissionName.MissionLoki6):
			case(MissionName.MissionLoki7):
			case(MissionName.MissionLoki8):
			case(MissionName.MissionLoki9):
			case(MissionName.MissionLoki10):
			case(MissionName.MissionLoki11):
			case(MissionName.MissionLoki12):
			case(MissionName.MissionLoki13):
			case(MissionName.MissionLoki14):
			case(MissionName.MissionLoki15):
			case(MissionName.MissionLoki16):
			case(MissionName.MissionLoki17):
			case(MissionName.MissionLoki18):
			case(MissionName.MissionLoki19):
			case(MissionName.MissionLoki20):
			case(MissionName.MissionLoki21):
			case(MissionName.MissionLoki22):
			case(MissionName.MissionLoki23):
			case(MissionName.MissionLoki24):
			case(MissionName.MissionLoki25):
			// Top tier values; there is no separate branch for other planets, so a new planet's
			// missions would need their own section or receive the Centauri rates through default.
			if(version == MissionCheckVariant.Gold)
			{
				return 1500;
			}
			else if(version == MissionCheckVariant.Silver)
			{
				return 1250;
			}
			else
			{
				return 1000;
			}


		}
		
	
	
	}









	
	/// <summary>
	/// Returns the full bronze objective sentence for a mission, with its depth limit in a color
	/// tag. Counts and depths are literal text and are not read from ReturnGUIEndRightContent or
	/// any other method here. Silver and gold follow with the same case layout and usually stricter
	/// counts for the same depth.
	/// </summary>
	public static string ReturnBronzeChallengeText(MissionName name)
	{
		switch(name)
		{
			// Values without a case, MissionCentauri3 for example, get this star stuff goal; its
			// 2000m matches ReturnGUIEndRightContent's entry for MissionCentauri3.
			default:
			return "Get 50 star stuff before reaching <color=#990000>2000m</color> in depth.";
			
			case(MissionName.MissionCentauri1):
			return "Kill 5 bats before reaching <color=#990000>3500m</color> in depth.";
			
			case(MissionName.MissionCentauri2):
			return "Brake-evade through 1 hazards before reaching <color=#990000>2500m</color>.";
			
			case(MissionName.MissionCentauri4):
			return "Keep an average speed of 1 before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri5):
			return "Reach at least <color=#990000>4000m</color> in depth.";
		
			case(MissionName.MissionCentauri6):
			return "Hug the wall for 10 seconds at speed x3 before reaching <color=#990000>3000m</color>. ";
			
			case(MissionName.MissionCentauri7):
			return "Use the Buddy Mod to shoot down 3 bats before reaching <color=#990000>2000m</color>.";
			
			case(MissionName.MissionCentauri8):
			return "Reach <color=#990000>2500m</color> and transition into the next biome.";
			
			case(MissionName.MissionCentauri9):
			return "Only get hit two times until you reach <color=#990000>3000m</color>. ";
			
			case(MissionName.MissionCentauri10):
			return "Kill 4 chasing bats before reaching <color=#990000>2000m</color> in depth.";
			
			case(MissionName.MissionCentauri11):
			return "Don’t kill more than 2 bats before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri12):
			return "Combo kill 2 bats in one attack before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri13):
			return "Kill 5 enemies with lava before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri14):
			return "Stay hurt for at least 10 seconds before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri15):
			return "Keep up an average speed of 1.5x until you reach <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri16):
			return "Reach <color=#990000>3500m</color> and transition into the next biome.";
			
			case(MissionName.MissionCentauri17):
			return "Break through the webs 5 times before reaching <color=#990000>2500m</color>.";
			
			case(MissionName.MissionCentauri18):
			return "Destroy at least 10 eggs before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri19):
			return "Kill at least 3 spiders mid jump before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionCentauri20):
			return "Destroy at least 2 falling rocks before reaching <color=#990000>2000m</color>.";
			
			case(MissionName.MissionCentauri21):
			return "Reach at least <color=#990000>4000m</color> in depth.";
			
			case(MissionName.MissionCentauri22):
			return "Have at least 2 close calls by brake evading before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri23):
			return "Collect at least 300 star stuff before reaching <color=#990000>3500m</color>.";
			
			// Boss and special sentences have no "before reaching" depth; the boss goal is the
			// fight itself, and special missions only name a depth.
			case(MissionName.MissionCentauri24):
			return "Survive the spider queen.";
			
			case(MissionName.MissionCentauri25):
			return "Reach <color=#990000>6000m</color> in depth.";
			
			case(MissionName.MissionCalypso1):
			return "Collect 200 star stuff before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso2):
			return "Lure 2 seagulls into the chunks of water before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso3):
			return "Kill 6 fish before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionCalypso4):
			return "Only get hit twice before reaching <color=#990000>2500m</color>.";
			
			case(MissionName.MissionCalypso5):
			return "Kill at least 2 shrimps mid jump before reaching <color=#990000>2000m</color>.";
			
			case(MissionName.MissionCalypso6):
			return "Hug the wall for 10 seconds at speed x3 before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso7):
			return "Hit 15 enemies with the meteor attack before reaching <color=#990000>4000m</color>.";
			
			case(MissionName.MissionCalypso8):
			return "Reach <color=#990000>4000m</color> in depth.";
			
			case(MissionName.MissionCalypso9):
			return "Kill 4 eels before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso10):
			return "Kill 2 swimming shrimps before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso11):
			return "Reach <color=#990000>4000m</color> in depth.";
			
			case(MissionName.MissionCalypso12):
			return "Combo dash through at least 5 jellies before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso13):
			return "Keep up an average speed of 1 before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionCalypso14):
			return "Only slow down or brake four times before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso15):
			return "Don’t deplete to zero dash meters before reaching <color=#990000>4500m</color>.";
			
			case(MissionName.MissionCalypso16):
			return "Reach <color=#990000>3000m</color> in depth.";
			
			case(MissionName.MissionCalypso17):
			return "Don’t kill more than 3 enemies before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionCalypso18):
			return "Combo kill at least 2 enemies at once before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso19):
			return "Move left or right every 5 seconds before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso20):
			return "Collect 250 star stuff before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso21):
			return "Don’t get hit more than 3 times before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso22):
			return "Hug the wall for a 15 seconds at speed x3 before reaching <color=#990000>2500m</color>.";
			
			case(MissionName.MissionCalypso23):
			return "Kill 40 enemies before reaching <color=#990000>4500m</color>.";
			
			case(MissionName.MissionCalypso24):
			// Unlike the other boss sentences, the tag colours a word of the goal rather than a
			// depth.
			return "<color=#990000>Beat</color> the archon eel.";
			
			case(MissionName.MissionCalypso25):
			return "Reach <color=#990000>6000m</color> in depth.";
			
			case(MissionName.MissionLoki1):
			return "Switch gravity 3 times before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionLoki2):
			return "Dive upside down for at least 25 seconds before reaching <color=#990000>4000m</color>.";
			
			case(MissionName.MissionLoki3):
			return "Kill 2 Gravitazers (green cinnamon rolls) before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionLoki4):
			return "Kill 4 green bomb droppers before reaching <color=#990000>1500m</color>.";
			
			case(MissionName.MissionLoki5):
			return "Bounce off the eggs 5 times before before reaching <color=#990000>4000m</color>.";
			
			case(MissionName.MissionLoki6):
			return "Close call evade moving walls 3 times before reaching <color=#990000>2000m</color>.";
			
			case(MissionName.MissionLoki7):
			return "Kill enemies 5 times with the laser before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionLoki8):
			return "Reach <color=#990000>4000m</color> in depth.";
			
			case(MissionName.MissionLoki9):
			return "Teleport every 7 seconds before reaching <color=#990000>1500m</color>.";
			
			case(MissionName.MissionLoki10):
			return "Only get hit twice before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionLoki11):
			return "Destroy 5 small floating rocks before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionLoki12):
			return "Collect 150 star stuff before reaching <color=#990000>2500m</color>.";
			
			case(MissionName.MissionLoki13):
			return "Keep an average speed of 1x before reaching <color=#990000>4000m</color>.";
			
			case(MissionName.MissionLoki14):
			return "Hug the asteroids for 5 seconds at speed x1 before reaching <color=#990000>2500m</color>.";
			
			case(MissionName.MissionLoki15):
			return "Kill 10 enemies with the lasers before reachings <color=#990000>1500m</color>.";
			
			case(MissionName.MissionLoki16):
			return "Reach <color=#990000>4000m</color> in depth.";
			
			case(MissionName.MissionLoki17):
			return "Do not kill more than 4 hand or eye robots before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionLoki18):
			return "Combo chain 4 dash boosts before reaching <color=#990000>2000m</color>.";
			
			case(MissionName.MissionLoki19):
			return "Lure 2 enemies into the black hole portals before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionLoki20):
			return "Collect 250 star stuff before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionLoki21):
			return "Move left or right every 3 seconds before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionLoki22):
			return "Kill 20 enemies before reaching <color=#990000>3500m</color>.";
			
			// MissionLoki23's bronze goal is a pure depth target, which fits the Survive and
			// Endless texts the right-hand labels give it.
			case(MissionName.MissionLoki23):
			return "Reach <color=#990000>5000m</color> in depth.";
			
			case(MissionName.MissionLoki24):
			return "Beat the boss, Lord Loki.";
			
			case(MissionName.MissionLoki25):
			return "Reach <color=#990000>6000m</color> in depth.";
			
		}
	}
	/// <summary>
	/// Silver objective sentences, matched case for case with the bronze method and usually with
	/// higher counts at the same depth. Example: MissionCentauri1 asks for 8 bats by 3500m here
	/// against 5 in bronze and 12 in gold. The default again covers every unlisted value, such as
	/// MissionCentauri3.
	/// </summary>
	public static string ReturnSilverChallengeText(MissionName name)
	{
		switch(name)
		{
			// Same 2000m limit as the bronze default with the star stuff count raised from 50 to
			// 150.
			default:
			return "Get 150 star stuff before reaching <color=#990000>2000m</color> in depth.";
			
			case(MissionName.MissionCentauri1):
			return "Kill 8 bats before reaching <color=#990000>3500m</color> in depth.";
			
			case(MissionName.MissionCentauri2):
			return "Brake-evade through 3 hazards before reaching <color=#990000>2500m</color>.";
			
			case(MissionName.MissionCentauri4):
			return "Keep an average speed of 2 before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri5):
			return "Reach at least <color=#990000>5500m</color> in depth.";
		
			case(MissionName.MissionCentauri6):
			return "Hug the wall for 20 seconds at speed x3 before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri7):
			return "Use the Buddy Mod to shoot down 5 bats before reaching <color=#990000>2000m</color>.";
			
			case(MissionName.MissionCentauri8):
			return "Reach <color=#990000>3500m</color> after transitioning into the next biome. ";
			
			case(MissionName.MissionCentauri9):
			return "Only get hit once until you reach <color=#990000>3000m</color>. ";
			
			case(MissionName.MissionCentauri10):
			return "Kill 8 chasing bats before reaching <color=#990000>2000m</color> in depth.";
			
			case(MissionName.MissionCentauri11):
			return "Don’t kill more than 1 bat before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri12):
			return "Combo kill 3 bats in one attack before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri13):
			return "Kill 12 enemies with lava before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri14):
			return "Stay hurt for at least another 20 seconds before reaching <color=#990000>3000m</color>. ";
			
			case(MissionName.MissionCentauri15):
			return "Keep up an average speed of 2x until you reach <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri16):
			return "Reach <color=#990000>5000m</color> after transitioning into the next biome.";
			
			case(MissionName.MissionCentauri17):
			return "Break through the webs 10 times before reaching <color=#990000>2500m</color>.";
			
			case(MissionName.MissionCentauri18):
			return "Destroy at least 14 eggs before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri19):
			return "Kill at least 6 spiders mid jump before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionCentauri20):
			return "Destroy at least 5 falling rocks before reaching <color=#990000>2000m</color>.";
			
			case(MissionName.MissionCentauri21):
			return "Reach at least <color=#990000>5500m</color> in depth.";
			
			case(MissionName.MissionCentauri22):
			return "Have at least 6 close calls by brake evading before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri23):
			return "Collect at least 400 star stuff before reaching <color=#990000>3500m</color>.";
			
			// Boss silver goals add a hit limit to surviving or beating the boss; gold tightens it
			// further.
			case(MissionName.MissionCentauri24):
			return "Only get hit twice while surviving the spider queen.";
			
			case(MissionName.MissionCentauri25):
			return "Reach <color=#990000>8000m</color> in depth.";
			
			case(MissionName.MissionCalypso1):
			return "Collect 350 star stuff before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso2):
			return "Lure 4 seagulls into the chunks of water before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso3):
			return "Kill 9 fish before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionCalypso4):
			return "Only get hit once before reaching <color=#990000>2500m</color>.";
			
			case(MissionName.MissionCalypso5):
			return "Kill at least 4 shrimps mid jump before reaching <color=#990000>2000m</color>.";
			
			case(MissionName.MissionCalypso6):
			return "Hug the wall for 20 seconds at speed x3 before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso7):
			return "Hit 20 enemies with the meteor attack before reaching <color=#990000>4000m</color>.";
			
			case(MissionName.MissionCalypso8):
			return "Reach <color=#990000>5000m</color> in depth.";
			
			case(MissionName.MissionCalypso9):
			return "Kill 8 eels before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso10):
			return "Kill 4 swimming shrimps before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso11):
			return "Reach <color=#990000>6000m</color> in depth.";
			
			case(MissionName.MissionCalypso12):
			return "Combo dash through at least 10 jellies before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso13):
			return "Keep up an average speed of 2 before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionCalypso14):
			return "Only brake two times before reaching <color=#990000>3000m</color>";
			
			case(MissionName.MissionCalypso15):
			return "Don’t deplete to one dash meters before reaching <color=#990000>4500m</color>.";
			
			case(MissionName.MissionCalypso16):
			return "Reach <color=#990000>6000m</color> in depth.";
			
			case(MissionName.MissionCalypso17):
			return "Don’t kill more than 1 enemy before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionCalypso18):
			return "Combo kill at least 4 enemies at once before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso19):
			return "Move left or right every 3 seconds before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso20):
			return "Collect 450 star stuff before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso21):
			return "Don’t get hit more than twice before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso22):
			return "Hug the wall for 20 seconds at speed x3 before reaching <color=#990000>2500m</color>.";
			
			case(MissionName.MissionCalypso23):
			return "Kill 60 enemies before reaching <color=#990000>4500m</color>.";
			
			case(MissionName.MissionCalypso24):
			return "<color=#990000>Beat</color> the archon eel with only getting hit once.";
			
			case(MissionName.MissionCalypso25):
			return "Reach <color=#990000>8000m</color> in depth.";
			
			case(MissionName.MissionLoki1):
			return "Switch gravity 5 times before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionLoki2):
			return "Dive upside down for at least another 35 seconds before reaching <color=#990000>4000m</color>.";
			
			case(MissionName.MissionLoki3):
			return "Kill 4 Gravitazers (green cinnamon rolls) before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionLoki4):
			return "Kill 6 green bomb droppers before reaching <color=#990000>1500m</color>.";
			
			case(MissionName.MissionLoki5):
			return "Bounce off the eggs 10 times before before reaching <color=#990000>4000m</color>.";
			
			case(MissionName.MissionLoki6):
			return "Close call evade moving walls 5 times before reaching <color=#990000>2000m</color>.";
			
			case(MissionName.MissionLoki7):
			return "Kill enemies 10 times with the laser before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionLoki8):
			return "Reach <color=#990000>6000m</color> in depth.";
			
			case(MissionName.MissionLoki9):
			return "Teleport every 5 seconds before reaching <color=#990000>1500m</color>.";
			
			case(MissionName.MissionLoki10):
			return "Only get hit once before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionLoki11):
			return "Destroy 10 small floating rocks before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionLoki12):
			return "Collect 300 star stuff before reaching <color=#990000>2500m</color>.";
			
			case(MissionName.MissionLoki13):
			return "Keep an average speed of 2x before reaching <color=#990000>4000m</color>.";
			
			case(MissionName.MissionLoki14):
			return "Hug the asteroids for 10 seconds at speed x1 before reaching <color=#990000>2500m</color>.";
			
			case(MissionName.MissionLoki15):
			return "Kill 18 enemies with the lasers before reachings<color=#990000> 1500m</color>.";
			
			case(MissionName.MissionLoki16):
			return "Reach <color=#990000>6000m</color> in depth.";
			
			case(MissionName.MissionLoki17):
			return "Do not kill more than 2 hand or eye robots before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionLoki18):
			return "Combo chain 8 dash boosts before reaching <color=#990000>2000m</color>.";
			
			case(MissionName.MissionLoki19):
			return "Lure 4 enemies into the black hole portals before reaching <color=#990000>3000m</color>.";
			
			// Sentence and count are the same as bronze for MissionLoki20; only gold raises the
			// count, to 350.
			case(MissionName.MissionLoki20):
			return "Collect 250 star stuff before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionLoki21):
			return "Move left or right every 2 seconds before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionLoki22):
			return "Kill 35 enemies before reaching <color=#990000>3500m</color>";
			
			case(MissionName.MissionLoki23):
			return "Reach <color=#990000>7000m</color> in depth.";
			
			case(MissionName.MissionLoki24):
			return "Beat the boss, Lord Loki, and only get hit once.";
			
			case(MissionName.MissionLoki25):
			return "Reach <color=#990000>8000m</color> in depth.";
			
			
			
		}
	}
	/// <summary>
	/// Gold objective sentences, the strictest tier, with the same case layout as bronze and
	/// silver. Hit limits drop to zero here, for example MissionCentauri9 allows no hits before
	/// 3000m, and depth targets reach up to 10000m for the special missions. Unlisted values fall
	/// to the default star stuff goal.
	/// </summary>
	public static string ReturnGoldChallengeText(MissionName name)
	{
		switch(name)
		{
			// Gold version of the shared default: 250 star stuff before 2000m, against 50 and 150
			// in the lower tiers.
			default:
			return "Get 250 star stuff before reaching <color=#990000>2000m</color> in depth.";
			
			case(MissionName.MissionCentauri1):
			return "Kill 12 bats before reaching <color=#990000>3500m</color> in depth.";
			
			case(MissionName.MissionCentauri2):
			return "Brake-evade through 6 hazards before reaching <color=#990000>2500m</color>.";
			
			case(MissionName.MissionCentauri4):
			return "Keep an average speed of 3 before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri5):
			return "Reach at least <color=#990000>7000m</color> in depth.";
		
			case(MissionName.MissionCentauri6):
			return "Hug the wall for 30 seconds at speed x3 before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri7):
			return "Use the Buddy Mod to shoot down 8 bats before reaching <color=#990000>2000m</color>.";
			
			case(MissionName.MissionCentauri8):
			return "Reach <color=#990000>5000m</color> after transitioning into the next biome.";
			
			case(MissionName.MissionCentauri9):
			return "Don’t get hit until you reach <color=#990000>3000m</color>. ";
			
			case(MissionName.MissionCentauri10):
			return "Kill 12 chasing bats before reaching <color=#990000>2000m</color> in depth.";
			
			case(MissionName.MissionCentauri11):
			return "Don’t kill any bats before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri12):
			return "Combo kill 4 bats in one attack before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri13):
			return "Kill 18 enemies with lava before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri14):
			return "Stay hurt for at least another 30 seconds before reaching <color=#990000>3000m</color>. ";
			
			case(MissionName.MissionCentauri15):
			return "Keep up an average speed of 3x until you reach <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri16):
			return "Reach <color=#990000>7000m</color> after transitioning into the next biome.";
			
			case(MissionName.MissionCentauri17):
			return "Break through the webs 15 times before reaching <color=#990000>2500m</color>.";
			
			case(MissionName.MissionCentauri18):
			return "Destroy at least 18 eggs before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri19):
			return "Kill at least 8 spiders mid jump before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionCentauri20):
			return "Destroy at least 8 falling rocks before reaching <color=#990000>2000m</color>.";
			
			case(MissionName.MissionCentauri21):
			return "Reach at least <color=#990000>8000m</color> in depth.";
			
			case(MissionName.MissionCentauri22):
			return "Have at least 8 close calls by brake evading before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCentauri23):
			return "Collect at least 500 star stuff before reaching <color=#990000>3500m</color>.";
			
			// Gold boss goals allow at most one hit for the spider queen and none for the other
			// two bosses.
			case(MissionName.MissionCentauri24):
			return "Only get hit once while surviving the spider queen.";
			
			case(MissionName.MissionCentauri25):
			return "Reach <color=#990000>10000m</color> in depth.";
			
			case(MissionName.MissionCalypso1):
			return "Collect 500 star stuff before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso2):
			return "Lure 6 seagulls into the chunks of water before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso3):
			return "Kill 12 fish before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionCalypso4):
			return "Don’t get hit before reaching <color=#990000>2500m</color>.";
			
			case(MissionName.MissionCalypso5):
			return "Kill at least 6 shrimps mid jump before reaching <color=#990000>2000m</color>.";
			
			case(MissionName.MissionCalypso6):
			return "Hug the wall for 30 seconds at speed x3 before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso7):
			return "Hit 35 enemies with the meteor attack before reaching <color=#990000>4000m</color>.";
			
			case(MissionName.MissionCalypso8):
			return "Reach <color=#990000>6000m</color> in depth.";
			
			case(MissionName.MissionCalypso9):
			return "Kill 12 eels before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso10):
			return "Kill 6 swimming shrimps before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso11):
			return "Reach <color=#990000>8000m</color> in depth.";
			
			case(MissionName.MissionCalypso12):
			return "Combo dash through at least 20 jellies before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso13):
			return "Keep up an average speed of 3 before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionCalypso14):
			return "Never slow down or brake before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso15):
			return "Don’t deplete to two dash meters before reaching <color=#990000>4500m</color>.";
			
			case(MissionName.MissionCalypso16):
			return "Reach <color=#990000>8000m</color> in depth.";
			
			case(MissionName.MissionCalypso17):
			return "Don’t kill any enemies before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionCalypso18):
			return "Combo kill at least 6 enemies at once before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso19):
			return "Move left or right every 1 second before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso20):
			return "Collect 600 star stuff before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso21):
			return "Don’t get hit more than once before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionCalypso22):
			return "Hug the wall for 25 seconds at speed x3 before reaching <color=#990000>2500m</color>.";
			
			case(MissionName.MissionCalypso23):
			return "Kill 80 enemies before reaching <color=#990000>4500m</color>.";
			
			case(MissionName.MissionCalypso24):
			return "<color=#990000>Beat</color> the archon eel without getting hit.";
			
			case(MissionName.MissionCalypso25):
			return "Reach <color=#990000>10000m</color> in depth.";
			
			case(MissionName.MissionLoki1):
			return "Switch gravity 8 times before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionLoki2):
			return "Dive upside down for at least another 45 seconds before reaching <color=#990000>4000m</color>.";
			
			case(MissionName.MissionLoki3):
			return "Kill 6 Gravitazers (green cinnamon rolls) before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionLoki4):
			return "Kill 8 green bomb droppers before reaching <color=#990000>1500m</color>.";
			
			case(MissionName.MissionLoki5):
			return "Bounce off the eggs 15 times before before reaching <color=#990000>4000m</color>.";
			
			case(MissionName.MissionLoki6):
			return "Close call evade moving walls 8 times before reaching <color=#990000>2000m</color>.";
			
			case(MissionName.MissionLoki7):
			return "Kill enemies 15 times with the laser before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionLoki8):
			return "Reach <color=#990000>8000m</color> in depth.";
			
			case(MissionName.MissionLoki9):
			return "Teleport every 3 seconds before reaching <color=#990000>1500m</color>.";
			
			case(MissionName.MissionLoki10):
			return "Don’t get hit before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionLoki11):
			return "Destroy 15 small floating rocks before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionLoki12):
			return "Collect 400 star stuff before reaching <color=#990000>2500m</color>.";
			
			case(MissionName.MissionLoki13):
			return "Keep an average speed of 3x before reaching <color=#990000>4000m</color>.";
			
			case(MissionName.MissionLoki14):
			return "Hug the asteroids for 15 seconds at speed x1 before reaching <color=#990000>2500m</color>.";
			
			case(MissionName.MissionLoki15):
			return "Kill 25 enemies with the lasers before reachings <color=#990000>1500m</color>.";
			
			case(MissionName.MissionLoki16):
			return "Reach <color=#990000>8000m</color> in depth.";
			
			case(MissionName.MissionLoki17):
			return "Do not kill any hand or eye robots before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionLoki18):
			return "Combo chain 12 dash boosts before reaching<color=#990000> 2000m</color>.";
			
			case(MissionName.MissionLoki19):
			return "Lure 6 enemies into the black hole portals before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionLoki20):
			return "Collect 350 star stuff before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionLoki21):
			return "Move left or right every 1 second before reaching <color=#990000>3000m</color>.";
			
			case(MissionName.MissionLoki22):
			return "Kill 50 enemies before reaching <color=#990000>3500m</color>.";
			
			case(MissionName.MissionLoki23):
			return "Reach <color=#990000>9000m</color> in depth.";
			
			case(MissionName.MissionLoki24):
			return "Beat the boss, Lord Loki, and don’t get hit.";
			
			// Same 10000m special target as the other planets' mission 25, with the tag opened
			// before the space instead of after it.
			case(MissionName.MissionLoki25):
			return "Reach<color=#990000> 10000m</color> in depth.";
			
			
		}
	}

	
	/// <summary>
	/// Returns which enemy or object picture goes with a mission's objective. Only missions with a
	/// specific target have a case; every other value, including all Survival, Daredevil and most
	/// Shop missions, gets Bat1 through the default shared with MissionCentauri1. Several missions
	/// map to the same target, such as Starstuff for the star stuff collection goals and Teleporter
	/// for MissionLoki9 and MissionLoki19.
	/// </summary>
	public static UIStoryOption.EnemyTarget ReturnMissionTarget(MissionName mission)
	{
		switch(mission)
		{
			
			case(MissionName.MissionCentauri1):
			// Callers cannot tell a real Bat1 mission from an unlisted one by this result, since
			// both return the same value.
			default:
			return UIStoryOption.EnemyTarget.Bat1;
			
			case(MissionName.MissionCentauri2):
			return UIStoryOption.EnemyTarget.Boulder;

			// The Starstuff missions (MissionCentauri3, MissionCalypso1, MissionLoki12,
			// MissionLoki20) are among the values ReturnGUIGoalLeftLabel sends to its default
			// "Collect Star Stuff".
			case(MissionName.MissionCentauri3):
			return UIStoryOption.EnemyTarget.Starstuff;

			case(MissionName.MissionCentauri7):
			return UIStoryOption.EnemyTarget.Bat1;

			case(MissionName.MissionCentauri10):
			return UIStoryOption.EnemyTarget.Bat3;

			case(MissionName.MissionCentauri12):
			return UIStoryOption.EnemyTarget.Bat1;

			case(MissionName.MissionCentauri13):
			return UIStoryOption.EnemyTarget.Lava;

			case(MissionName.MissionCentauri17):
			return UIStoryOption.EnemyTarget.Web;

			case(MissionName.MissionCentauri18):
			return UIStoryOption.EnemyTarget.Eggs;

			case(MissionName.MissionCentauri19):
			return UIStoryOption.EnemyTarget.Spider3;

			case(MissionName.MissionCentauri20):
			return UIStoryOption.EnemyTarget.Boulder;

			// Each planet's boss mission maps to its own boss target; the other two are
			// MissionCalypso24 and MissionLoki24 below.
			case(MissionName.MissionCentauri24):
			return UIStoryOption.EnemyTarget.Queen;

			case(MissionName.MissionCalypso1):
			return UIStoryOption.EnemyTarget.Starstuff;

			case(MissionName.MissionCalypso2):
			return UIStoryOption.EnemyTarget.Seagull2;

			case(MissionName.MissionCalypso3):
			return UIStoryOption.EnemyTarget.Fish1;

			case(MissionName.MissionCalypso5):
			return UIStoryOption.EnemyTarget.Electricty;

			case(MissionName.MissionCalypso6):
			return UIStoryOption.EnemyTarget.Geyser;

			case(MissionName.MissionCalypso9):
			return UIStoryOption.EnemyTarget.Eels;

			case(MissionName.MissionCalypso10):
			return UIStoryOption.EnemyTarget.Shrimp;

			case(MissionName.MissionCalypso12):
			return UIStoryOption.EnemyTarget.Jellyfish;

			case(MissionName.MissionCalypso24):
			return UIStoryOption.EnemyTarget.Archon;

			// MissionLoki1 and MissionLoki2 both map to Gravity, matching their switch-gravity and
			// upside-down objectives.
			case(MissionName.MissionLoki1):
			return UIStoryOption.EnemyTarget.Gravity;

			case(MissionName.MissionLoki2):
			return UIStoryOption.EnemyTarget.Gravity;

			case(MissionName.MissionLoki3):
			return UIStoryOption.EnemyTarget.Gravitazer;

			case(MissionName.MissionLoki4):
			return UIStoryOption.EnemyTarget.Bombazer;

			case(MissionName.MissionLoki5):
			return UIStoryOption.EnemyTarget.BouncyEggs;

			case(MissionName.MissionLoki6):
			return UIStoryOption.EnemyTarget.Crushers;

			case(MissionName.MissionLoki9):
			return UIStoryOption.EnemyTarget.Teleporter;

			case(MissionName.MissionLoki11):
			return UIStoryOption.EnemyTarget.FloatRock;

			case(MissionName.MissionLoki12):
			return UIStoryOption.EnemyTarget.Starstuff;

			case(MissionName.MissionLoki14):
			return UIStoryOption.EnemyTarget.Asteroid;

			// MissionLoki17 and MissionLoki22 share the Brawler target, for the do-not-kill and
			// kill-20 robot goals alike.
			case(MissionName.MissionLoki17):
			return UIStoryOption.EnemyTarget.Brawler;

			case(MissionName.MissionLoki18):
			return UIStoryOption.EnemyTarget.DashPad;

			case(MissionName.MissionLoki19):
			return UIStoryOption.EnemyTarget.Teleporter;

			case(MissionName.MissionLoki20):
			return UIStoryOption.EnemyTarget.Starstuff;

			case(MissionName.MissionLoki22):
			return UIStoryOption.EnemyTarget.Brawler;

			case(MissionName.MissionLoki24):
			return UIStoryOption.EnemyTarget.Lord;

			
			
			
		}
	}
}

// The master menu scene (MasterMenuConsole) and the prefabs it loads, in their plainest form: the
// objects SurfaceButtons and the menus reach, wired as the scene wires them. A menu's title text is its
// prefab's name, so that the screen shows which variant opened.
using System;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Play
{
	public static partial class MasterMenu
	{
		/// <summary>
		/// Register hands this name to Engine.AddScene together with Build, so the scene's objects
		/// are made by Build when the scene is asked for.
		/// </summary>
		public const string Scene = "MasterMenuConsole";

		/// <summary>
		/// Only these three planets get story and arcade menus; the Black Hole has no story menu
		/// and gets its arcade menus from the second loop in Register.
		/// </summary>
		static readonly string[] Planets = { "Centauri", "Calypso", "Loki" };

		/// <summary>
		/// Every prefab path is mapped to a builder delegate: 5 per planet (2 story, 3 arcade), so
		/// 15; then 3 for each of the 2 Black Hole variants, so 6; and 6 single ones, for 27
		/// prefabs and the one scene.
		/// </summary>
		public static void Register()
		{
			Engine.AddScene(Scene, Build);
			Engine.AddPrefab("PlanetSurface/1 Title Screen", TitleScreen);
			foreach (string planet in Planets) {
				// Each delegate captures this local rather than the loop variable, so each builds
				// its own planet's menu; menu, arcade, shop and settings below are copied into
				// locals for the same reason.
				string p = planet;
				// The CONSOLE path sits under the CONSOLE folder, the other does not; each menu's
				// title is its own prefab name. For Loki: "Master Menus/CONSOLE/Master Story Menu
				// - Loki CONSOLE", titled "Master Story Menu - Loki CONSOLE".
				Engine.AddPrefab("Master Menus/CONSOLE/Master Story Menu - " + p + " CONSOLE", delegate { return StoryMenu("Master Story Menu - " + p + " CONSOLE", p); });
				Engine.AddPrefab("Master Menus/Master Story Menu - " + p, delegate { return StoryMenu("Master Story Menu - " + p, p); });
				// The three arcade variants per planet are built the same way and differ only in
				// their names, e.g. "Master Arcade Menu - Calypso CONSOLE STEAM LINUX".
				foreach (string variant in new string[] { " CONSOLE", " CONSOLE STEAM", " CONSOLE STEAM LINUX" }) {
					string menu = "Master Arcade Menu - " + p + variant;
					Engine.AddPrefab("Master Menus/CONSOLE/" + menu, delegate { return ArcadeMenu(menu); });
				}
			}
			// The empty variant gives the base names and " LINUX" the Linux ones, e.g. "Black
			// Hole/Master Arcade Menu - Black Hole CONSOLE LINUX"; the Black Hole arcade menus
			// live under the "Black Hole/" folder, the shop and settings under "Master
			// Menus/CONSOLE/".
			foreach (string variant in new string[] { "", " LINUX" }) {
				string arcade = "Master Arcade Menu - Black Hole CONSOLE" + variant;
				Engine.AddPrefab("Black Hole/" + arcade, delegate { return BlackHoleMenu(arcade); });
				string shop = "Master Shop Menu CONSOLE" + variant;
				Engine.AddPrefab("Master Menus/CONSOLE/" + shop, delegate { return ShopMenu(shop); });
				string settings = "Settings Menu CONSOLE" + variant;
				// Every settings menu, console or not, is passed through ComicReplays after
				// SettingsMenu builds it; the shop and stash menus are not.
				Engine.AddPrefab("Master Menus/CONSOLE/" + settings, delegate { return ComicReplays(SettingsMenu(settings)); });
			}
			Engine.AddPrefab("Master Menus/Master Shop Menu", delegate { return ShopMenu("Master Shop Menu"); });
			Engine.AddPrefab("Master Menus/Master Settings Menu", delegate { return ComicReplays(SettingsMenu("Master Settings Menu")); });
			Engine.AddPrefab("Master Menus/CONSOLE/Master Stash Menu CONSOLE", delegate { return StashMenu("Master Stash Menu CONSOLE"); });
			Engine.AddPrefab("Master Menus/Master Stash Menu", delegate { return StashMenu("Master Stash Menu"); });
			Engine.AddPrefab("Master Menus/Master Menu BuyMore", BuyMoreMenu);
		}

		/// <summary>
		/// The SurfaceButtons on the main camera is the hub: most objects made here are stored in
		/// its fields, and the toggles and buttons call its methods. The canvas must exist before
		/// the menus wrapper, groups and texts that hang under it.
		/// </summary>
		static void Build()
		{
			GameObject cam = Play.Build.Object("Main Camera", null, typeof(Camera), typeof(SurfaceButtons), typeof(MissionManager), typeof(MasterMenuCamera),
				typeof(CC_AnalogTV), typeof(CC_PhotoFilter), typeof(CC_FastVignette), typeof(CC_BrightnessContrastGamma), typeof(CC_Blend));
			cam.tag = "MainCamera";
			SurfaceButtons surface = cam.GetComponent<SurfaceButtons>();
			// The console camera is a separate root object, not a child of the main camera.
			surface.console_camera = Play.Build.Add<Camera>("Console Camera", null);
			Play.Build.Object("EventSystem", null, typeof(EventSystem), typeof(StandaloneInputModule), typeof(EventSystemPlatformOverride), typeof(InputUtility));
			surface.marketplace = Play.Build.Add<MarketplaceScript>("Marketplace", null);

			GameObject canvas = Play.Build.Object("Menu Canvas", null, typeof(Canvas));
			surface.menusWrapper = Play.Build.Object("Menus", canvas);
			// The menus go under the canvas, while the surface wrapper is a root object of its
			// own.
			surface.surfaceWrapper = Play.Build.Add<Transform>("Surface", null);

			// The planets: one on at a time; those whose maps are not owned are locked
			ToggleGroup planets = Play.Build.Add<ToggleGroup>("Planets", canvas);
			// Each planet toggle is given the surface, the name of its handler and the planets
			// group; handlers are named by strings, so renaming them on SurfaceButtons is not
			// caught by the compiler.
			surface.toggleCentauri = Play.Build.Toggle("Centauri", planets.gameObject, surface, "SetCentauri", planets);
			surface.toggleCalypso = Play.Build.Toggle("Calypso", planets.gameObject, surface, "SetCalypso", planets);
			surface.toggleLoki = Play.Build.Toggle("Loki", planets.gameObject, surface, "SetLoki", planets);
			surface.toggleBlackHole = Play.Build.Toggle("Black Hole", planets.gameObject, surface, "SetBlackHole", planets);
			// Calypso and Loki start not interactable and carry lock animators as children;
			// Centauri and the Black Hole are left as built.
			surface.toggleCalypso.interactable = false;
			surface.toggleLoki.interactable = false;
			surface.calypsoLock = Play.Build.Add<Animator>("Calypso Lock", surface.toggleCalypso.gameObject);
			surface.lokiLock = Play.Build.Add<Animator>("Loki Lock", surface.toggleLoki.gameObject);
			surface.centauriButtonHighlight = Play.Build.Object("Centauri Highlight", surface.toggleCentauri.gameObject);
			surface.calypsoButtonHighlight = Play.Build.Object("Calypso Highlight", surface.toggleCalypso.gameObject);
			surface.lokiButtonHighlight = Play.Build.Object("Loki Highlight", surface.toggleLoki.gameObject);
			surface.blackholeButtonHighlight = Play.Build.Object("Black Hole Highlight", surface.toggleBlackHole.gameObject);

			// The menu tabs, in the order the triggers step through them
			ToggleGroup tabs = Play.Build.Add<ToggleGroup>("Tabs", canvas);
			// With switch-off allowed, the tabs group may have no tab on at all.
			tabs.allowSwitchOff = true;
			surface.toggleMenuMid_exit = Play.Build.Toggle("Exit", tabs.gameObject, surface, "ExitButton", tabs);
			surface.toggleMenuMid_story = Play.Build.Toggle("Story", tabs.gameObject, surface, "TriggerMenu_Story", tabs);
			surface.toggleMenuMid_arcade = Play.Build.Toggle("Arcade", tabs.gameObject, surface, "TriggerMenu_Arcade", tabs);
			surface.toggleMenuMid_stash = Play.Build.Toggle("Stash", tabs.gameObject, surface, "TriggerMenu_Stash", tabs);
			surface.toggleMenuMid_shop = Play.Build.Toggle("Shop", tabs.gameObject, surface, "TriggerMenu_Shop", tabs);
			surface.toggleMenuMid_prefs = Play.Build.Toggle("Settings", tabs.gameObject, surface, "TriggerMenu_Prefs", tabs);
			// The chain starts at Exit, while the console button list below puts Exit last; a new
			// tab must be added to both.
			Play.Build.Chain(surface.toggleMenuMid_exit, surface.toggleMenuMid_story, surface.toggleMenuMid_arcade, surface.toggleMenuMid_stash, surface.toggleMenuMid_shop, surface.toggleMenuMid_prefs);
			surface.console_mainMenuButtons = new Selectable[] { surface.toggleMenuMid_story, surface.toggleMenuMid_arcade, surface.toggleMenuMid_stash, surface.toggleMenuMid_shop, surface.toggleMenuMid_prefs, surface.toggleMenuMid_exit };
			surface.storyTabImage = Play.Build.Add<Image>("Story Planet", surface.toggleMenuMid_story.gameObject);
			surface.arcadeTabImage = Play.Build.Add<Image>("Arcade Planet", surface.toggleMenuMid_arcade.gameObject);
			// The stash animator sits on the stash toggle's own object, not on a child.
			surface.animatorMenuMid_stash = surface.toggleMenuMid_stash.gameObject.AddComponent<Animator>();

			// The Buy More toggle joins the tabs group but is parented to the canvas, starts not
			// interactable, and is in neither the chain nor the console button list.
			surface.buyMore_toggle = Play.Build.Toggle("Buy More", canvas, surface, "TriggerMenu_BuyMore", tabs);
			surface.buyMore_toggle.interactable = false;
			surface.animatorBuyMore = surface.buyMore_toggle.gameObject.AddComponent<Animator>();
			surface.buyMore_imagePrompt = Play.Build.Inactive("Buy More Prompt", canvas);
			surface.ExitButtonPC = Play.Build.Button("Exit Button", canvas, surface, "ExitButton").gameObject;

			// All four star stuff texts start empty: a 2D and a 3D one for the main display and
			// for the ore window.
			surface.currentStarStuff = Play.Build.Text("Star Stuff", canvas, "");
			surface.currentStarStuff3D = Play.Build.Text("Star Stuff 3D", canvas, "");
			surface.currentStarStuff2 = Play.Build.Text("Star Stuff Ore Window", canvas, "");
			surface.currentStarStuff3D2 = Play.Build.Text("Star Stuff Ore Window 3D", canvas, "");

			// The planet unlock popups share one window, closed by its button
			GameObject window = Play.Build.Inactive("Popup Window", canvas);
			// All six popups are children of the one window, as is the closer added after them.
			surface.popUp_planet1Completed = Popup("Planet 1 Completed", window, "CALYPSO UNLOCKED");
			surface.popUp_planet2Completed = Popup("Planet 2 Completed", window, "LOKI UNLOCKED");
			surface.popUp_gameCompleted = Popup("Game Completed", window, "GAME COMPLETED");
			surface.popUp_planet1Suit = Popup("Planet 1 Suit", window, "CENTAURI SUIT UNLOCKED");
			surface.popUp_planet2Suit = Popup("Planet 2 Suit", window, "CALYPSO SUIT UNLOCKED");
			surface.popUp_planet3Suit = Popup("Planet 3 Suit", window, "LOKI SUIT UNLOCKED");
			Play.Build.Closer("Close Popup", window);
			surface.planetLock = Play.Build.Object("Planet Lock", canvas, typeof(Animator));
			surface.planetLockAnim = surface.planetLock.GetComponent<Animator>();
			surface.planetLockText = Play.Build.Text("Planet Lock Text", surface.planetLock, "");
			surface.planetLockText3D = Play.Build.Text("Planet Lock Text 3D", surface.planetLock, "");

			// The radio plays the menu's clips and the bought songs
			GameObject radio = Play.Build.Object("Radio", canvas, typeof(AudioSource), typeof(Animator), typeof(Button));
			// The click handler is named by a string, like the toggles' handlers.
			radio.GetComponent<Button>().onClick.AddPersistentCall(surface, "ToggleRadio2");
			surface.radioAudio = radio.GetComponent<AudioSource>();
			surface.radio = radio.GetComponent<Animator>();
			// These fields are private, so Set reaches them by reflection; the default radio clip
			// is an array of two clips.
			Set(surface, "defaultRadioClip", new AudioClip[] { Play.Build.Asset<AudioClip>("Menu Radio 1"), Play.Build.Asset<AudioClip>("Menu Radio 2") });
			Set(surface, "clip_red", Play.Build.Asset<AudioClip>("Red1"));
			Set(surface, "clip_twwp", Play.Build.Asset<AudioClip>("TWWP1"));
			Set(surface, "clip_cc", Play.Build.Asset<AudioClip>("CC1"));
			Set(surface, "clip_song1", Play.Build.Asset<AudioClip>("Planet1Song"));
			Set(surface, "clip_song2", Play.Build.Asset<AudioClip>("Planet2Song"));
			Set(surface, "clip_song3", Play.Build.Asset<AudioClip>("Planet3Song"));

			GameObject diver = Play.Build.Object("Diver", canvas, typeof(Animator), typeof(SkeletonAnimation));
			surface.diverAnim = diver.GetComponent<Animator>();
			GameObject buddy = Play.Build.Object("Buddy", canvas, typeof(SpriteRenderer), typeof(ReSkin), typeof(Text), typeof(BuddyTextGenerator));
			surface.buddySkin = buddy.GetComponent<ReSkin>();
			// The buddy's button calls Click on its BuddyTextGenerator, which holds these four
			// lines.
			buddy.GetComponent<BuddyTextGenerator>().BuddyText = new string[] { "Hello?", "Whoa!", "Phew", "Good job" };
			surface.buddyButton = Play.Build.Button("Buddy Button", buddy, buddy.GetComponent<BuddyTextGenerator>(), "Click");

			// The menu music and the keys shown on the tabs
			Play.Build.Object("Music", null, typeof(BaseManager), typeof(MenuSceneManager)).GetComponent<BaseManager>().menuMusic = Play.Build.Asset<AudioClip>("Menu Music");
			// The two top keys are put on the Story and Arcade tabs, the two bottom keys under the
			// planets group.
			MenuTabbing tabbing = Play.Build.Add<MenuTabbing>("Tab Keys", canvas);
			tabbing.TopLeft = Play.Build.Text("Key Story", surface.toggleMenuMid_story.gameObject, "");
			tabbing.TopRight = Play.Build.Text("Key Arcade", surface.toggleMenuMid_arcade.gameObject, "");
			tabbing.BottomLeft = Play.Build.Text("Key Previous Planet", planets.gameObject, "");
			tabbing.BottomRight = Play.Build.Text("Key Next Planet", planets.gameObject, "");

			// The settings applied at the start; the scene's copy goes once applied
			surface.settingsMenu = Play.Build.Object("Settings Start", canvas);
			// The SettingButtons made here are not kept; the surface holds only their parent
			// object.
			SettingsButtons(surface.settingsMenu);
		}

		/// <summary>
		/// Each popup is a child of the shared window, with one text child named after it, e.g.
		/// "Planet 1 Completed Text".
		/// </summary>
		static GameObject Popup(string name, GameObject window, string text)
		{
			GameObject popup = Play.Build.Inactive(name, window);
			Play.Build.Text(name + " Text", popup, text);
			return popup;
		}

		// A private serialized field, as the inspector sets it.
		static void Set(object target, string field, object value)
		{
			// GetField with NonPublic does not return private fields declared on base classes, so
			// each type from the runtime type up to object is searched with DeclaredOnly; for
			// Set(surface, "clip_red", ...) SurfaceButtons is searched first, then its bases.
			// Public fields are never matched.
			for (Type t = target.GetType(); t != null; t = t.BaseType) {
				System.Reflection.FieldInfo f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
				if (f != null) {
					f.SetValue(target, value);
					return;
				}
			}
			// A misspelt or public field name fails here, when the scene is built, with the
			// field's name as the message.
			throw new ArgumentException(field);
		}

		static GameObject TitleScreen()
		{
			// global:: is needed because inside MasterMenu the name TitleScreen means this method,
			// not the component type.
			GameObject title = Play.Build.Object("1 Title Screen", null, typeof(Canvas), typeof(global::TitleScreen));
			Play.Build.Text("Title", title, "TOUCH TO START");
			return title;
		}

		// A menu: its window (the animator the menus close with), a title, and where the selection starts.
		static GameObject Menu(string name)
		{
			// StoryMenu, ArcadeMenu and SettingsMenu look the window up by the name "Window";
			// renaming it makes Transform.Find return null and their .gameObject calls throw.
			GameObject menu = Play.Build.Object(name, null, typeof(Canvas));
			GameObject window = Play.Build.Object("Window", menu, typeof(Animator));
			Play.Build.Text("Menu Title", window, name);
			return menu;
		}

		static GameObject StoryMenu(string name, string planet)
		{
			GameObject menu = Menu(name);
			GameObject window = menu.transform.Find("Window").gameObject;
			UIStoryOptionWrapper wrapper = window.AddComponent<UIStoryOptionWrapper>();
			wrapper.missionName3D = Play.Build.Text3D("Mission Name", window);
			wrapper.missionType3D = Play.Build.Text3D("Mission Type", window);
			wrapper.bronzeReward3D = Play.Build.Text3D("Bronze Reward", window);
			wrapper.silverReward3D = Play.Build.Text3D("Silver Reward", window);
			wrapper.goldenReward3D = Play.Build.Text3D("Gold Reward", window);
			// Story options 1 to 25 each get the planet and their number and join the Missions
			// group under one Content object.
			ToggleGroup missions = Play.Build.Add<ToggleGroup>("Missions", window);
			GameObject content = Play.Build.Object("Content", missions.gameObject, typeof(RectTransform));
			for (int i = 1; i <= 25; i++)
				StoryOption(content, missions, planet, i);
			// Time attack toggles on its own, outside any group, and calls the wrapper's handler.
			wrapper.timeAttackToggle = Play.Build.Toggle("Time Attack", window, wrapper, "ToggleTimeAttack", null);
			// Story dives are not endless; arcade dives are, and only the arcade dive button
			// carries the marker for where the selection starts.
			DiveButton(window, false);
			return menu;
		}

		static GameObject ArcadeMenu(string name)
		{
			GameObject menu = Menu(name);
			GameObject window = menu.transform.Find("Window").gameObject;
			// The arcade menu's scroll content is a RectTransform child named Content, beside the
			// leaderboard.
			ScrollRect scroll = window.AddComponent<ScrollRect>();
			scroll.content = Play.Build.Add<RectTransform>("Content", window);
			Leaderboard(window);
			DiveButton(window, true).gameObject.AddComponent<Console_MenuSelectionStart>();
			return menu;
		}

		static GameObject SettingsMenu(string name)
		{
			GameObject menu = Menu(name);
			GameObject window = menu.transform.Find("Window").gameObject;
			// In settings menus the selection starts on the VFX toggle.
			SettingsButtons(window).vfxToggle.gameObject.AddComponent<Console_MenuSelectionStart>();
			MasterMenuSettings settings = window.AddComponent<MasterMenuSettings>();
			settings.antiAliasing = Play.Build.Toggle("Anti-Aliasing", window, settings, "SetAntiAliasing", null);
			// The comic buttons are built with no target and no handler.
			settings.worldComic1 = Play.Build.Button("Comic Centauri", window, null, null);
			settings.worldComic2 = Play.Build.Button("Comic Calypso", window, null, null);
			settings.worldComic3 = Play.Build.Button("Comic Loki", window, null, null);
			ControlDialogueToggle controls = Play.Build.Add<ControlDialogueToggle>("Controls", window);
			controls.phoneControls = Play.Build.Object("Phone Controls", controls.gameObject);
			controls.pcControls = Play.Build.Object("PC Controls", controls.gameObject);
			Play.Build.Object("Button 1", controls.pcControls, typeof(ConsoleButton1), typeof(Image));
			Play.Build.Object("Button 2", controls.pcControls, typeof(ConsoleButton2), typeof(Image));
			Play.Build.Object("Button 3", controls.pcControls, typeof(ConsoleButton3), typeof(Image));
			Play.Build.Object("Button 4", controls.pcControls, typeof(ConsoleButton4), typeof(Image));
			return menu;
		}

		/// <summary>
		/// Used both for the scene's start settings and inside every settings menu; the three
		/// controls are laid out as a column in this order: VFX, dialog, music volume.
		/// </summary>
		static SettingButtons SettingsButtons(GameObject parent)
		{
			SettingButtons buttons = Play.Build.Add<SettingButtons>("Setting Buttons", parent);
			buttons.vfxToggle = Play.Build.Toggle("VFX", buttons.gameObject, buttons, "SetVFX", null);
			buttons.dialogToggle = Play.Build.Toggle("Dialog", buttons.gameObject, buttons, "SetDialog", null);
			buttons.musicVolume = Play.Build.Add<Scrollbar>("Music Volume", buttons.gameObject);
			buttons.musicVolume.onValueChanged.AddPersistentCall(buttons, "SetMusicVolume");
			Play.Build.Column(buttons.vfxToggle, buttons.dialogToggle, buttons.musicVolume);
			return buttons;
		}

		/// <summary>
		/// The button's click calls TriggerMission on the same object that holds the endless flag;
		/// the dive button is returned so callers can add components to it.
		/// </summary>
		static MasterMenuDiveButton DiveButton(GameObject window, bool endless)
		{
			MasterMenuDiveButton dive = Play.Build.Add<MasterMenuDiveButton>("Dive Button", window);
			dive.endlessMode = endless;
			dive.gameObject.AddComponent<Button>().onClick.AddPersistentCall(dive, "TriggerMission");
			return dive;
		}
	}
}

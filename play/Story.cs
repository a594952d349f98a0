// The story side in its plainest form: the story menu's missions, the black hole setup, the comic replays,
// the level 1 dive panels, the tutorial and the chapter comics. A comic's title text is its name, so that
// the screen shows which one plays.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Play
{
	public static partial class MasterMenu
	{
		// A mission of the story menu: its toggle, lock, checkmark and medals. Its prerequisite is the
		// previous mission of its planet; mission 1 has none.
		static void StoryOption(GameObject content, ToggleGroup missions, string planet, int i)
		{
			// The option is named Mission i. For planet Calypso and i = 3 it gets MissionCalypso3
			// with the prerequisite MissionCalypso2; Enum.Parse throws ArgumentException if such a
			// name is not in MissionName.
			UIStoryOption option = Play.Build.Add<UIStoryOption>("Mission " + i, content);
			option.missionName = (MissionName)Enum.Parse(typeof(MissionName), "Mission" + planet + i);
			option.prereqMissionName = i == 1 ? MissionName.NULL : (MissionName)Enum.Parse(typeof(MissionName), "Mission" + planet + (i - 1));
			// The toggle joins the shared missions group and calls SetText when it changes.
			Toggle toggle = option.gameObject.AddComponent<Toggle>();
			toggle.group = missions;
			toggle.onValueChanged.AddPersistentCall(option, "SetText");
			// Only mission 1 gets Console_MenuSelectionStart.
			if (i == 1)
				option.gameObject.AddComponent<Console_MenuSelectionStart>();
			option.lockBackground = Play.Build.Add<Image>("Mission " + i + " Lock", option.gameObject);
			// The lock icon is a child of the lock background.
			option.lockImage = Play.Build.Add<Image>("Mission " + i + " Lock Icon", option.lockBackground.gameObject);
			// Mission 1 has lock images but no UiLevelUnlock; each later mission passes its
			// prerequisite to its UiLevelUnlock through Set.
			if (i > 1)
				Set(option.lockBackground.gameObject.AddComponent<UiLevelUnlock>(), "prereqMission", option.prereqMissionName);
			// There is one checkmark and five medal images: bronze, silver, gold, gold shine and
			// super star.
			option.checkmark = Play.Build.Add<Image>("Mission " + i + " Checkmark", option.gameObject);
			option.bronzeStar = Play.Build.Add<Image>("Mission " + i + " Bronze", option.gameObject);
			option.silverStar = Play.Build.Add<Image>("Mission " + i + " Silver", option.gameObject);
			option.goldenStar = Play.Build.Add<Image>("Mission " + i + " Gold", option.gameObject);
			option.goldenStarShine = Play.Build.Add<Image>("Mission " + i + " Gold Shine", option.gameObject);
			option.superStar = Play.Build.Add<Image>("Mission " + i + " Super Star", option.gameObject);
		}

		// The black hole arcade menu holds the dive's setup: a toggle per biome, boss and song, and the
		// five generation sliders.
		static GameObject BlackHoleMenu(string name)
		{
			// ArcadeMenu supplies the menu and its Window child; the setup object under the window
			// holds every selection.
			GameObject menu = ArcadeMenu(name);
			GameObject window = menu.transform.Find("Window").gameObject;
			BlackholeSelectionsWrapper setup = Play.Build.Add<BlackholeSelectionsWrapper>("Setup", window);
			// Each planet has three biomes, kept as one array per planet in argument order.
			setup.centBiomeToggles = Biomes(setup, BiomeType.Centauri_Crag, BiomeType.Centauri_Lava, BiomeType.Centauri_Spider);
			setup.calBiomeToggles = Biomes(setup, BiomeType.Calypso_Reef, BiomeType.Calypso_Sand, BiomeType.Calypso_Deep);
			setup.lokiBiomeToggles = Biomes(setup, BiomeType.Loki_Crater, BiomeType.Loki_Station, BiomeType.Loki_Space);
			// The boss toggles have no group, so any number of them may be on together.
			setup.bossToggles = new BlackholeSelection[3];
			ShopItem_Map[] bosses = { ShopItem_Map.CentaruiMap, ShopItem_Map.CalypsoMap, ShopItem_Map.LokiMap };
			for (int i = 0; i < 3; i++) {
				setup.bossToggles[i] = Selection("Boss " + bosses[i], setup, "ToggleBoss", null);
				setup.bossToggles[i].bossType = bosses[i];
			}
			// The songs share a group, so at most one song toggle is on at a time, unlike the
			// bosses and biomes.
			ToggleGroup songs = Play.Build.Add<ToggleGroup>("Songs", setup.gameObject);
			setup.musicToggles = new BlackholeSelection[3];
			ShopItem_Song[] music = { ShopItem_Song.Planet1Song, ShopItem_Song.Planet2Song, ShopItem_Song.Planet3Song };
			for (int i = 0; i < 3; i++) {
				setup.musicToggles[i] = Selection("Song " + music[i], setup, "ToggleMusic", songs);
				setup.musicToggles[i].songType = music[i];
			}
			// Each slider calls its setup method when it changes and hands back its value text
			// through the out parameter.
			setup.enemyGenSlider = Slider("Enemies", setup, "AdjustGeneration_Enemy", out setup.enemyGenText);
			setup.hazardGenSlider = Slider("Hazards", setup, "AdjustGeneration_Hazard", out setup.hazardGenText);
			setup.eventGenSlider = Slider("Events", setup, "AdjustGeneration_Event", out setup.eventGenText);
			setup.biomeGenSlider = Slider("Biomes", setup, "AdjustGeneration_Biome", out setup.biomeGenText);
			setup.bossGenSlider = Slider("Bosses", setup, "AdjustGeneration_Boss", out setup.bossGenText);
			// Build.Column gets every Selectable under the setup, in hierarchy order.
			Play.Build.Column(setup.GetComponentsInChildren<Selectable>());
			return menu;
		}

		/// <summary>
		/// Each biome toggle calls ToggleBiome on its selection and, as a second listener,
		/// LockLastBiomeToggle on the setup.
		/// </summary>
		static BlackholeSelection[] Biomes(BlackholeSelectionsWrapper setup, params BiomeType[] types)
		{
			BlackholeSelection[] biomes = new BlackholeSelection[types.Length];
			for (int i = 0; i < types.Length; i++) {
				biomes[i] = Selection("Biome " + types[i], setup, "ToggleBiome", null);
				biomes[i].biomeType = types[i];
				biomes[i].toggle.onValueChanged.AddPersistentCall(setup, "LockLastBiomeToggle");
			}
			return biomes;
		}

		/// <summary>
		/// The BlackholeSelection sits on a child of setup, and its toggle, one level further down,
		/// calls method on it.
		/// </summary>
		static BlackholeSelection Selection(string name, BlackholeSelectionsWrapper setup, string method, ToggleGroup group)
		{
			BlackholeSelection selection = Play.Build.Add<BlackholeSelection>(name, setup.gameObject);
			selection.toggle = Play.Build.Toggle(name + " Toggle", selection.gameObject, selection, method, group);
			return selection;
		}

		/// <summary>
		/// The Scrollbar calls method on setup when its value changes; the value text is a child of
		/// the scrollbar.
		/// </summary>
		static Scrollbar Slider(string name, BlackholeSelectionsWrapper setup, string method, out Text value)
		{
			Scrollbar slider = Play.Build.Add<Scrollbar>(name, setup.gameObject);
			slider.onValueChanged.AddPersistentCall(setup, method);
			value = Play.Build.Text(name + " Value", slider.gameObject, "");
			return slider;
		}

		// The settings' comic replays load a chapter's comic scene through Loading.
		static GameObject ComicReplays(GameObject menu)
		{
			// GetComponentInChildren returns null when the menu has no MasterMenuSettings, and
			// settings.gameObject then throws NullReferenceException. The MissionManager is added
			// beside the settings.
			MasterMenuSettings settings = menu.GetComponentInChildren<MasterMenuSettings>();
			MissionManager missions = settings.gameObject.AddComponent<MissionManager>();
			Button[] buttons = { settings.worldComic1, settings.worldComic2, settings.worldComic3 };
			for (int i = 0; i < 3; i++) {
				// Each replay button passes its chapter's scene name: worldComic2 loads
				// Ch2toCh3_Comic.
				PersistentCall call = buttons[i].onClick.AddPersistentCall(missions, "LoadMission");
				call.hasArgument = true;
				call.stringArgument = Story.Comics[i];
			}
			return menu;
		}

		/// <summary>
		/// Gives Story, a separate class, access to the private Set.
		/// </summary>
		internal static void SetField(object target, string field, object value)
		{
			Set(target, field, value);
		}
	}

	public static class Story
	{
		/// <summary>
		/// These names serve both as the scene names that Register adds and as the arguments the
		/// comic replay buttons send.
		/// </summary>
		public static readonly string[] Comics = { "Ch1toCh2_Comic", "Ch2toCh3_Comic", "Ch3toEnd_Comic" };

		public static void Register()
		{
			foreach (string planet in new string[] { "Centauri", "Calypso", "Loki" }) {
				string panel = "Level1 Dive Panel - " + planet;
				// panel is declared inside the loop, so each delegate keeps its own name, such as
				// Comics/Level1 Dive Panel - Loki.
				Engine.AddPrefab("Comics/" + panel, delegate { return DivePanel(panel); });
			}
			Engine.AddScene("TutorialScene", Tutorial);
			// Each comic scene gets its own component type.
			Engine.AddScene(Comics[0], delegate { Comic(Comics[0], typeof(Ch1toCh2_Comic)); });
			Engine.AddScene(Comics[1], delegate { Comic(Comics[1], typeof(Ch2toCh3_Comic)); });
			Engine.AddScene(Comics[2], delegate { Comic(Comics[2], typeof(Ch3toEnd_Comic)); });
		}

		// The comic panel shown over the master menu before a planet's first mission.
		static GameObject DivePanel(string name)
		{
			// The panel is a root object with a Canvas and a Level1DiveComic, and its title is its
			// full name.
			GameObject panel = Build.Object(name, null, typeof(Canvas), typeof(Level1DiveComic));
			Build.Text("Comic Title", panel, name);
			return panel;
		}

		// The tutorial types its lines; its button goes on to the chosen mission.
		static void Tutorial()
		{
			GameObject canvas = Build.Object("Tutorial", null, typeof(Canvas));
			GameObject text = Build.Object("Tutorial Text", canvas, typeof(Text), typeof(AudioSource), typeof(LevelDialogue));
			LevelDialogue.TextWHighlight move = new LevelDialogue.TextWHighlight();
			move.text = "Move left and right between the lanes. ";
			LevelDialogue.TextWHighlight ore = new LevelDialogue.TextWHighlight();
			ore.text = "Collect star stuff!";
			ore.highlight = true;
			ore.color = "yellow";
			ore.bold = true;
			// The two fragments are stored in the LevelDialogue's texts field; only the second is
			// highlighted, in yellow and bold.
			MasterMenu.SetField(text.GetComponent<LevelDialogue>(), "texts", new LevelDialogue.TextWHighlight[] { move, ore });
			// Continue calls LoadCachedMission on a MissionManager added to the canvas.
			Build.Button("Continue", canvas, canvas.AddComponent<MissionManager>(), "LoadCachedMission");
		}

		// A chapter's comic; its button ends it.
		static void Comic(string name, Type comic)
		{
			GameObject canvas = Build.Object("Comic", null, typeof(Canvas), comic);
			Build.Text("Comic Title", canvas, name);
			// Continue calls GoToSurface on the comic component that was added to the canvas.
			Build.Button("Continue", canvas, canvas.GetComponent(comic), "GoToSurface");
		}
	}
}

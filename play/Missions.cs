// The story missions' scenes, one a MissionName: the planet's dive with the mission's StoryGoals and its
// dialog. Each mission's goal counters are scene data the game's files do not hold; Goals sets them out
// as the mission's texts (UIStoryText) describe them, and a mission they leave out has the default text's:
// 50, 150 and 250 star stuff before 2000m. Only a planet's mission 24 meets its boss: the boss killed ends
// the dive and wins bronze, and few enough hits win silver and gold.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
	public static class Missions
	{
		/// <summary>
		/// The index of a name here is the planet index that Dive.Planet and BossHits take. A
		/// mission belongs to the planet whose name follows "Mission" at the start of its enum
		/// name.
		/// </summary>
		static readonly string[] Planets = { "Centauri", "Calypso", "Loki" };
		/// <summary>
		/// These are the hit limits of each planet's boss mission, silver first and then gold. On
		/// Centauri (index 0), two hits or fewer win silver and one or fewer win gold. On Calypso
		/// and Loki, one hit or fewer wins silver and none wins gold.
		/// </summary>
		static readonly int[][] BossHits = { new int[] { 2, 1 }, new int[] { 1, 0 }, new int[] { 1, 0 } };
		/// <summary>
		/// Each medal's goal object name begins with one of these words, in the same bronze,
		/// silver, gold order as the target columns of Goals.
		/// </summary>
		static readonly string[] Medals = { "Bronze", "Silver", "Gold" };
		// The "Shop:" missions and the mod each lends for its dive, as its dialog names it.
		static readonly string[] Lent = { "Centauri7 Gunslinger", "Centauri15 Speedster", "Centauri23 MagneticPersonality", "Calypso7 MeteorDive",
			"Calypso15 NoManualPlease", "Calypso23 Overdrive", "Loki7 Devil", "Loki15 Contra", "Loki23 GoldenHeart" };

		// Mission, the depth that ends it (0: a survival mission, which ends at death), the counter, how it
		// compares, its target's field, the targets of bronze, silver and gold, then its other fields.
		static readonly string[] Goals = {
			"Default 2000 StarStuff >= desiredAmount 50 150 250",
			"Centauri1 3500 EnemyKills >= desiredNumber 5 8 12 enemySpecific=True targetEnemyTypes=Bat1",
			"Centauri2 2500 CloseCallEvasion >= desiredAmount 1 3 6",
			"Centauri4 3000 AverageSpeed >= desiredSpeedLevel 1 2 3",
			"Centauri5 0 Distance <= distance 4000 5500 7000",
			"Centauri6 3000 CloseCallWallProximity >= proximityDuration 10 20 30 requiredSpeedLevel=Speed3",
			"Centauri7 2000 EnemyBuddyKills >= desiredNumber 3 5 8",
			"Centauri8 0 Distance <= distance 2500 3500 5000",
			"Centauri9 3000 Hits <= hitLimit 2 1 0",
			"Centauri10 2000 EnemyKills >= desiredNumber 4 8 12 enemySpecific=True targetEnemyTypes=Bat3",
			"Centauri11 3000 EnemyKills <= desiredNumber 2 1 0 enemySpecific=True targetEnemyTypes=Bat1",
			"Centauri12 3000 EnemyComboKillsImproved >= comboHitMin 2 3 4 desiredNumber=1 enemySpecific=True targetEnemyTypes=Bat1",
			"Centauri13 3000 EnemyTargetLavaKills >= desiredNumber 5 12 18",
			"Centauri14 3000 HealingTimer >= healingDuration 10 20 30",
			"Centauri15 3000 AverageSpeed >= desiredSpeedLevel 1.5 2 3",
			"Centauri16 0 Distance <= distance 3500 5000 7000",
			"Centauri17 2500 BreakableHitsImproved >= desiredAmount 5 10 15",
			"Centauri18 3000 BreakableHitsImproved >= desiredAmount 10 14 18 targetObstacles=Egg",
			"Centauri19 3500 EnemyTargetBehaviorKills >= desiredNumber 3 6 8 enemySpecific=True targetEnemyTypes=Spider3",
			"Centauri20 2000 BreakableHitsImproved >= desiredAmount 2 5 8",
			"Centauri21 0 Distance <= distance 4000 5500 8000",
			"Centauri22 3000 CloseCallEvasion >= desiredAmount 2 6 8",
			"Centauri23 3500 StarStuff >= desiredAmount 300 400 500",
			"Centauri25 0 Distance <= distance 6000 8000 10000",
			"Calypso1 3000 StarStuff >= desiredAmount 200 350 500",
			"Calypso2 3000 EnemyWaterKills >= desiredNumber 2 4 6",
			"Calypso3 3500 EnemyKills >= desiredNumber 6 9 12 enemySpecific=True targetEnemyTypes=Fish1",
			"Calypso4 2500 Hits <= hitLimit 2 1 0",
			"Calypso5 2000 EnemyTargetBehaviorKills >= desiredNumber 2 4 6 enemySpecific=True targetEnemyTypes=Shrimp1",
			"Calypso6 3000 CloseCallWallProximity >= proximityDuration 10 20 30 requiredSpeedLevel=Speed3",
			"Calypso7 4000 EnemyKills >= desiredNumber 15 20 35 attackSpecific=True attackTag=Meteor",
			"Calypso8 0 Distance <= distance 4000 5000 6000",
			"Calypso9 3000 EnemyKills >= desiredNumber 4 8 12 enemySpecific=True targetEnemyTypes=Eel",
			"Calypso10 3000 EnemyKills >= desiredNumber 2 4 6 enemySpecific=True targetEnemyTypes=Shrimp2",
			"Calypso11 0 Distance <= distance 4000 6000 8000",
			"Calypso12 3000 EnemyComboKillsImproved >= desiredNumber 5 10 20 enemySpecific=True targetEnemyTypes=Jellyfish",
			"Calypso13 3500 AverageSpeed >= desiredSpeedLevel 1 2 3",
			"Calypso14 3000 BrakeNum <= brakeLimit 4 2 0",
			"Calypso15 4500 VitalMeterNum >= vitalThreshold 1 2 3 meterType=Boost",
			"Calypso16 0 Distance <= distance 3000 6000 8000",
			"Calypso17 3500 EnemyKills <= desiredNumber 3 1 0",
			"Calypso18 3000 EnemyComboKillsImproved >= comboHitMin 2 4 6 desiredNumber=1",
			"Calypso19 3000 LaneCounter <= laneDuration 5 3 1",
			"Calypso20 3000 StarStuff >= desiredAmount 250 450 600",
			"Calypso21 3000 Hits <= hitLimit 3 2 1",
			"Calypso22 2500 CloseCallWallProximity >= proximityDuration 15 20 25 requiredSpeedLevel=Speed3",
			"Calypso23 4500 EnemyKills >= desiredNumber 40 60 80",
			"Calypso25 0 Distance <= distance 6000 8000 10000",
			"Loki1 3000 GravityFlipTracker >= flipNumber 3 5 8",
			"Loki2 4000 GravityFlipTimer >= timerTarget 25 35 45 cumulative=True",
			"Loki3 3500 EnemyKills >= desiredNumber 2 4 6 enemySpecific=True targetEnemyTypes=Gravitazer",
			"Loki4 1500 EnemyKills >= desiredNumber 4 6 8 enemySpecific=True targetEnemyTypes=Bombazer",
			"Loki5 4000 BouncyBallHitTracker >= bounceNumber 5 10 15",
			"Loki6 2000 CloseCallEvasion >= desiredAmount 3 5 8",
			"Loki7 3500 EnemyKills >= desiredNumber 5 10 15 attackSpecific=True attackTag=Laser",
			"Loki8 0 Distance <= distance 4000 6000 8000",
			"Loki9 1500 TeleportTimerCounter <= laneDuration 7 5 3",
			"Loki10 3500 Hits <= hitLimit 2 1 0",
			"Loki11 3000 BreakableHitsImproved >= desiredAmount 5 10 15",
			"Loki12 2500 StarStuff >= desiredAmount 150 300 400",
			"Loki13 4000 AverageSpeed >= desiredSpeedLevel 1 2 3",
			"Loki14 2500 CloseCallWallProximity >= proximityDuration 5 10 15 requiredSpeedLevel=Speed1",
			"Loki15 1500 EnemyKills >= desiredNumber 10 18 25 attackSpecific=True attackTag=Laser",
			"Loki16 0 Distance <= distance 4000 6000 8000",
			"Loki17 3000 EnemyKills <= desiredNumber 4 2 0 enemySpecific=True targetEnemyTypes=LaserBrawler",
			"Loki18 2000 BoostPadCombo >= targetValue 4 8 12",
			"Loki19 3000 TeleportCounter >= desiredNumber 2 4 6",
			"Loki20 3000 StarStuff >= desiredAmount 250 250 350",
			"Loki21 3000 LaneCounter <= laneDuration 3 2 1",
			"Loki22 3500 EnemyKills >= desiredNumber 20 35 50",
			"Loki23 0 Distance <= distance 5000 7000 9000",
			"Loki25 0 Distance <= distance 6000 8000 10000"
		};

		public static void Register()
		{
			// Every MissionName value whose name starts with "Mission" and a planet gets a scene
			// of the same name, and the rest are skipped. For example, MissionLoki9 gives planet
			// 2.
			foreach (MissionName mission in Enum.GetValues(typeof(MissionName))) {
				int planet = Array.FindIndex(Planets, delegate(string p) { return mission.ToString().StartsWith("Mission" + p); });
				if (planet < 0)
					continue;
				// A copy made inside the loop body, so each scene's delegate builds the mission of
				// its own iteration.
				MissionName name = mission;
				// The scene's objects are made only when the engine loads the scene by that name.
				Engine.AddScene(mission.ToString(), delegate { Build(planet, name); });
			}
		}

		static void Build(int planet, MissionName mission)
		{
			// The level manager returned for the planet index; its goal and event manager are set
			// below.
			BaseLevelManager level = Dive.Planet(planet);
			StoryGoals goals = Play.Build.Add<StoryGoals>("Story Goals", null);
			goals.missionName = mission;
			GameObject g = goals.gameObject;
			// key is the enum name without "Mission", plus a space, which is how rows of Goals and
			// Lent begin. MissionCentauri1 gives "Centauri1 ", which matches the Centauri1 row and
			// not Centauri10 to Centauri19.
			string key = mission.ToString().Substring("Mission".Length) + " ";
			// The boss mission has no row in Goals, so its counters are set here rather than read
			// from a row.
			if (mission.ToString().EndsWith("24")) {
				// the results show the depth reached, as a survival mission's do, not the kill that ends it
				goals.survival = true;
				// No target field is passed, so the boss-kill counters keep whatever target their
				// type already holds.
				goals.endingCriteria = new _LevelGoalComparisonComponent[] { Goal(typeof(LevelGoal_BossKills), g, "Boss Killed", ComparisonType.GreaterThanOrEquals, null, null) };
				goals.bronzeGoal = new _LevelGoalComparisonComponent[] { Goal(typeof(LevelGoal_BossKills), g, "Bronze Boss Killed", ComparisonType.GreaterThanOrEquals, null, null) };
				// BossHits[planet][0] is the silver limit and BossHits[planet][1] the gold one. On
				// Calypso (planet 1), silver allows one hit and gold none.
				goals.silverGoal = new _LevelGoalComparisonComponent[] { Goal(typeof(LevelGoal_Hits), g, "Silver Hits", ComparisonType.LessThanOrEquals, "hitLimit", BossHits[planet][0]) };
				goals.goldenGoal = new _LevelGoalComparisonComponent[] { Goal(typeof(LevelGoal_Hits), g, "Gold Hits", ComparisonType.LessThanOrEquals, "hitLimit", BossHits[planet][1]) };
			} else {
				// Missions other than 24 clear the event manager's bossEvent field, so only the
				// boss mission keeps it.
				Dive.Set(level.eventManager, "bossEvent", null);
				// A mission without its own row takes the Default row. Split on spaces, the row
				// gives: 0 name, 1 depth, 2 counter, 3 comparison, 4 target field, 5 to 7 the
				// medal targets, and 8 onward extra fields.
				string[] row = (Array.Find(Goals, delegate(string r) { return r.StartsWith(key); }) ?? Goals[0]).Split(' ');
				// A depth of "0" marks a survival mission. Its dive ends at a death, with no
				// target set, instead of at a depth compared with <=.
				goals.survival = row[1] == "0";
				goals.endingCriteria = new _LevelGoalComparisonComponent[] { goals.survival ? Goal(typeof(LevelGoal_Deaths), g, "Ending Death", ComparisonType.GreaterThanOrEquals, null, null) : Goal(typeof(LevelGoal_Distance), g, "Ending Depth", ComparisonType.LessThanOrEquals, "distance", row[1]) };
				_LevelGoalComparisonComponent[][] medals = new _LevelGoalComparisonComponent[3][];
				for (int i = 0; i < 3; i++) {
					// The counter's type is found by name in the game's assembly, such as
					// LevelGoal_EnemyKills for Centauri1. Each medal gets its own counter object,
					// named like "Silver EnemyKills", whose target is that medal's column passed
					// as text: 5, 8 and 12 for Centauri1.
					_LevelGoalComparisonComponent goal = Goal(typeof(StoryGoals).Assembly.GetType("LevelGoal_" + row[2]), g, Medals[i] + " " + row[2], row[3] == ">=" ? ComparisonType.GreaterThanOrEquals : ComparisonType.LessThanOrEquals, row[4], row[5 + i]);
					// Each name=value pair from column 8 on is set on each of the three counters.
					// For example, every Centauri1 counter gets enemySpecific True and
					// targetEnemyTypes Bat1.
					for (int j = 8; j < row.Length; j++)
						Dive.Set(goal, row[j].Split('=')[0], row[j].Split('=')[1]);
					medals[i] = new _LevelGoalComparisonComponent[] { goal };
				}
				goals.bronzeGoal = medals[0];
				goals.silverGoal = medals[1];
				goals.goldenGoal = medals[2];
			}
			// Lent rows begin the same way Goals rows do, so the same key finds the mission's lent
			// mod, if it has one.
			string lent = Array.Find(Lent, delegate(string l) { return l.StartsWith(key); });
			if (lent != null) {
				goals.overrideMods = true;
				// The mod is the row's second word parsed as a Stash_ModName, and the spritesheet
				// is "Mod_" plus that name. Centauri7 gives Gunslinger and Mod_Gunslinger, and a
				// word not in the enum makes Enum.Parse throw.
				goals.overridingMod = (Stash_ModName)Enum.Parse(typeof(Stash_ModName), lent.Split(' ')[1]);
				goals.overridingSpritesheet = "Mod_" + goals.overridingMod;
			}
			goals.tutorialObject = Engine.None<GameObject>();
			// The level takes the goals only once all their counters and overrides are in place.
			level.goal = goals;
			// Each mission scene builds its own dialog canvas after its goals.
			Dialog();
		}

		// A goal counter of the given kind, compared to its target as given; field names the target when the kind has one.
		static _LevelGoalComparisonComponent Goal(Type kind, GameObject goals, string name, ComparisonType comparison, string field, object target)
		{
			// The counter is a component on a new child of the goals object, fetched back by the
			// same type. The cast throws if kind does not derive from
			// _LevelGoalComparisonComponent.
			_LevelGoalComparisonComponent goal = (_LevelGoalComparisonComponent)Play.Build.Object(name, goals, kind).GetComponent(kind);
			// Dive.Set writes a field by its name. The comparison is always written, but a target
			// is written only when a field name is given.
			Dive.Set(goal, "comparison", comparison);
			if (field != null)
				Dive.Set(goal, field, target);
			return goal;
		}

		// The dialog window, a cutscene: a click on it goes on to the next line; the dive starts after the last.
		static void Dialog()
		{
			// The dialog and CutsceneTime sit on the canvas object itself.
			GameObject canvas = Play.Build.Object("Story Dialog", null, typeof(Canvas), typeof(StoryDialog), typeof(CutsceneTime));
			StoryDialog dialog = canvas.GetComponent<StoryDialog>();
			dialog.gameStartAnimation = Engine.None<GameObject>();
			// The whole window is the button, and a click on it calls the dialog's ContinueClick.
			dialog.windowButton = Play.Build.Button("Dialog Window", canvas, dialog, "ContinueClick");
			// The speaker and line texts, flat and 3D, all start empty under the window button for
			// the dialog to fill.
			dialog.name = Play.Build.Text("Speaker", dialog.windowButton.gameObject, "");
			dialog.name3D = Play.Build.Text("Speaker 3D", dialog.windowButton.gameObject, "");
			dialog.text = Play.Build.Text("Line", dialog.windowButton.gameObject, "");
			dialog.text3D = Play.Build.Text("Line 3D", dialog.windowButton.gameObject, "");
			// The dialog's music source is its own child of the canvas.
			dialog.dialogMusic = Play.Build.Add<AudioSource>("Dialog Music", canvas);
		}
	}
}

// The story missions' scenes, one a MissionName: the planet's dive with the mission's StoryGoals and its
// dialog. The goal counters of each mission are scene data the game's files do not hold, so all the
// missions share one plainest set: the dive ends at 500m, and 5, 10 and 20 star stuff win bronze, silver
// and gold. A planet's mission 24 is its boss, as its texts say: the boss killed ends the dive and wins
// bronze, and few enough hits win silver and gold.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
	public static class Missions
	{
		static readonly string[] Planets = { "Centauri", "Calypso", "Loki" };
		static readonly int[][] BossHits = { new int[] { 2, 1 }, new int[] { 1, 0 }, new int[] { 1, 0 } };

		public static void Register()
		{
			foreach (MissionName mission in Enum.GetValues(typeof(MissionName))) {
				int planet = Array.FindIndex(Planets, delegate(string p) { return mission.ToString().StartsWith("Mission" + p); });
				if (planet < 0)
					continue;
				MissionName name = mission;
				Engine.AddScene(mission.ToString(), delegate { Build(planet, name); });
			}
		}

		static void Build(int planet, MissionName mission)
		{
			BaseLevelManager level = Dive.Planet(planet);
			StoryGoals goals = Play.Build.Add<StoryGoals>("Story Goals", null);
			goals.missionName = mission;
			GameObject g = goals.gameObject;
			if (mission.ToString().EndsWith("24")) {
				goals.endingCriteria = new _LevelGoalComparisonComponent[] { Goal<LevelGoal_BossKills>(g, "Boss Killed", ComparisonType.GreaterThanOrEquals, null, null) };
				goals.bronzeGoal = new _LevelGoalComparisonComponent[] { Goal<LevelGoal_BossKills>(g, "Bronze Boss Killed", ComparisonType.GreaterThanOrEquals, null, null) };
				goals.silverGoal = new _LevelGoalComparisonComponent[] { Goal<LevelGoal_Hits>(g, "Silver Hits", ComparisonType.LessThanOrEquals, "hitLimit", BossHits[planet][0]) };
				goals.goldenGoal = new _LevelGoalComparisonComponent[] { Goal<LevelGoal_Hits>(g, "Gold Hits", ComparisonType.LessThanOrEquals, "hitLimit", BossHits[planet][1]) };
			} else {
				goals.endingCriteria = new _LevelGoalComparisonComponent[] { Goal<LevelGoal_Distance>(g, "Ending Depth", ComparisonType.LessThanOrEquals, "distance", 500f) };
				goals.bronzeGoal = new _LevelGoalComparisonComponent[] { Goal<LevelGoal_StarStuff>(g, "Bronze Star Stuff", ComparisonType.GreaterThanOrEquals, "desiredAmount", 5) };
				goals.silverGoal = new _LevelGoalComparisonComponent[] { Goal<LevelGoal_StarStuff>(g, "Silver Star Stuff", ComparisonType.GreaterThanOrEquals, "desiredAmount", 10) };
				goals.goldenGoal = new _LevelGoalComparisonComponent[] { Goal<LevelGoal_StarStuff>(g, "Gold Star Stuff", ComparisonType.GreaterThanOrEquals, "desiredAmount", 20) };
			}
			goals.tutorialObject = Engine.None<GameObject>();
			level.goal = goals;
			Dialog();
		}

		// A goal counter of the kind T, compared to its target as given; field names the target when T has one.
		static T Goal<T>(GameObject goals, string name, ComparisonType comparison, string field, object target) where T : _LevelGoalComparisonComponent
		{
			T goal = Play.Build.Add<T>(name, goals);
			Dive.Set(goal, "comparison", comparison);
			if (field != null)
				Dive.Set(goal, field, target);
			return goal;
		}

		// The dialog window, a cutscene: a click on it goes on to the next line; the dive starts after the last.
		static void Dialog()
		{
			GameObject canvas = Play.Build.Object("Story Dialog", null, typeof(Canvas), typeof(StoryDialog), typeof(CutsceneTime));
			StoryDialog dialog = canvas.GetComponent<StoryDialog>();
			dialog.gameStartAnimation = Engine.None<GameObject>();
			dialog.windowButton = Play.Build.Button("Dialog Window", canvas, dialog, "ContinueClick");
			dialog.name = Play.Build.Text("Speaker", dialog.windowButton.gameObject, "");
			dialog.name3D = Play.Build.Text("Speaker 3D", dialog.windowButton.gameObject, "");
			dialog.text = Play.Build.Text("Line", dialog.windowButton.gameObject, "");
			dialog.text3D = Play.Build.Text("Line 3D", dialog.windowButton.gameObject, "");
			dialog.dialogMusic = Play.Build.Add<AudioSource>("Dialog Music", canvas);
		}
	}
}

// The story missions' scenes, one a MissionName: the planet's dive with the mission's StoryGoals and its
// dialog. The goal counters of each mission are scene data the game's files do not hold, so all the
// missions share one plainest set: the dive ends at 500m, and 5, 10 and 20 star stuff win bronze, silver
// and gold.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
	public static class Missions
	{
		static readonly string[] Planets = { "Centauri", "Calypso", "Loki" };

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
			goals.endingCriteria = new _LevelGoalComparisonComponent[] { Distance(goals.gameObject, 500f) };
			goals.bronzeGoal = new _LevelGoalComparisonComponent[] { StarStuff(goals.gameObject, "Bronze", 5) };
			goals.silverGoal = new _LevelGoalComparisonComponent[] { StarStuff(goals.gameObject, "Silver", 10) };
			goals.goldenGoal = new _LevelGoalComparisonComponent[] { StarStuff(goals.gameObject, "Gold", 20) };
			goals.tutorialObject = Engine.None<GameObject>();
			level.goal = goals;
			Dialog();
		}

		static LevelGoal_Distance Distance(GameObject goals, float depth)
		{
			LevelGoal_Distance goal = Play.Build.Add<LevelGoal_Distance>("Ending Depth", goals);
			Dive.Set(goal, "distance", depth);
			Dive.Set(goal, "comparison", ComparisonType.LessThanOrEquals);
			return goal;
		}

		static LevelGoal_StarStuff StarStuff(GameObject goals, string medal, int amount)
		{
			LevelGoal_StarStuff goal = Play.Build.Add<LevelGoal_StarStuff>(medal + " Star Stuff", goals);
			Dive.Set(goal, "desiredAmount", amount);
			Dive.Set(goal, "comparison", ComparisonType.GreaterThanOrEquals);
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

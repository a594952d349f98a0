/*
 * A goal that measures the player's average speed against desiredSpeedLevel.
 */
using UnityEngine;
using UnityEngine.UI;
using LevelGoalSettings = LevelGoalManager.LevelGoalSettings;

public class LevelGoal_AverageSpeed : _LevelGoalComparisonComponent{
	[Range(1,3)]
	[SerializeField]
	private float			desiredSpeedLevel;
	public override	float	TargetValue{get{return desiredSpeedLevel;}}


	/// <summary>
	/// curValue is refreshed from the player's AverageSpeed on each check, just before the
	/// inherited check runs.
	/// </summary>
	public override bool CheckSuccess(){
		curValue = UtilityManager.GetPlayer().AverageSpeed;

		return base.CheckSuccess();
	}
}

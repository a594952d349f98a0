/*
 * Compares the player's current score against desiredAmount. Each check copies the score into
 * curValue before the base comparison.
 */
using UnityEngine;

public class LevelGoal_StarStuff : _LevelGoalComparisonComponent
{
	[SerializeField] int desiredAmount;
	
	#region Getters / Setters
	public override float TargetValue
	{
		get
		{
			return desiredAmount;
		}
	}
	#endregion
	
	#region Control Functions
	public override bool CheckSuccess()
	{
		curValue = UtilityManager.GetPlayer().CurrentScore;
		return base.CheckSuccess();
	}
	#endregion
}

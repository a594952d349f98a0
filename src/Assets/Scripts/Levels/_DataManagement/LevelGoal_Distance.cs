/*
 * Tracks how far the player has fallen against a negative distance target, and shows both values
 * without their sign.
 */
using UnityEngine;

public class LevelGoal_Distance : _LevelGoalComparisonComponent
{
	[Tooltip("Should be negative")][SerializeField] float distance;
	
	Player player;
	
	#region Getters / Setters
	public override float TargetValue
	{
		get
		{
			return distance;
		}
	}
	
	public override string CurDisplayValue
	{
		get
		{
			return Mathf.Abs(curValue).ToString();
		}
	}
	
	public override string TargetDisplayValue
	{
		get
		{
			return Mathf.Abs(TargetValue).ToString();
		}
	}
	#endregion
	
	#region Control Functions
	public override void Init()
	{
		base.Init();
		player = UtilityManager.GetPlayer();
		// A positive inspector value is flipped so the target is negative; for example, 50 becomes
		// -50.
		if(distance > 0)
		{
			distance *= -1;
		}
	}
	
	public override bool CheckSuccess()
	{
		// The value is cast to int before the base comparison, so only whole units count.
		curValue = (int)player.DistanceFallen;
		return base.CheckSuccess();
	}
	#endregion
}

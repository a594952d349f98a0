/*
 * Counts down duration seconds from Init. curValue is the time left, and it goes negative after
 * the timer passes.
 */
using UnityEngine;

public class LevelGoal_Timed : _LevelGoalComparisonComponent
{
	[SerializeField] float duration;
	
	float timer;

	#region Getters / Setters
	public override float TargetValue
	{
		get
		{
			return duration;
		}
	}
	#endregion
	
	#region Control Functions
	public override void Init()
	{
		base.Init();
		
		timer = Time.time + duration;
	}
	
	public override bool CheckSuccess()
	{
		bool result = false;
		
		// Example: duration 30 and Init at t=5 give timer 35, so at t=20 curValue is 15, and
		// success comes after t=35.
		curValue = timer - Time.time;
		if(timer < Time.time)
		{
			result = true;
		}
		
		return result;
	}
	#endregion
}

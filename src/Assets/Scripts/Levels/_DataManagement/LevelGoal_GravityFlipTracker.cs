/*
 * Counts gravity flips from GravitySwitchTrait.OnGravityFlip toward flipNumber. It subscribes in
 * Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class LevelGoal_GravityFlipTracker : _LevelGoalComparisonComponent
{
	[SerializeField] int flipNumber;
	
	#region Getters / Setters
	public override float TargetValue
	{
		get{ return flipNumber; }
	}
	#endregion
	
	#region Unity Functions
	void Start() 
	{
		GravitySwitchTrait.OnGravityFlip += LogGravityFlip;
	}

	void OnDestroy() 
	{
		GravitySwitchTrait.OnGravityFlip -= LogGravityFlip;
	}
	#endregion
	
	#region Custom Functions
	void LogGravityFlip()
	{
		curValue += 1;
	}
	#endregion
}

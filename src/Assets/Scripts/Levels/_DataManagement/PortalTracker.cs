using UnityEngine;

public class LevelGoal_PortalTracker : _LevelGoalComparisonComponent
{
	[SerializeField] int portNumber;

	#region Getters / Setters
	public override float TargetValue
	{
		get{ return portNumber; }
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

/*
 * Counts portal switches from PortalTrait.OnPortalSwitch toward portNumber. It subscribes in Start
 * and unsubscribes in OnDestroy.
 */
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
		PortalTrait.OnPortalSwitch += LogPortalSwitch;
	}

	void OnDestroy() 
	{
		PortalTrait.OnPortalSwitch -= LogPortalSwitch;
	}
	#endregion
	
	#region Custom Functions
	void LogPortalSwitch()
	{
		curValue += 1;
	}
	#endregion
}

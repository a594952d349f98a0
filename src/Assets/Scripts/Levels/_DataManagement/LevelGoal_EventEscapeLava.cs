/*
 * Counts lava escapes from CavernEvent_Lava.OnLavaEscape toward escapeTarget. It subscribes in
 * Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class LevelGoal_EventEscapeLava : _LevelGoalComparisonComponent
{
	[SerializeField] float escapeTarget;
	
	#region Getters / Setters
	public override float TargetValue
	{
		get{ return escapeTarget; }
	}
	#endregion
	
	#region Unity Functions
	void Start() 
	{
		CavernEvent_Lava.OnLavaEscape += LogLavaEscape;
	}

	void OnDestroy() 
	{
		CavernEvent_Lava.OnLavaEscape -= LogLavaEscape;
	}
	#endregion
	
	#region Custom Functions
	protected virtual void LogLavaEscape()
	{
		curValue += 1;
	}
	#endregion
}

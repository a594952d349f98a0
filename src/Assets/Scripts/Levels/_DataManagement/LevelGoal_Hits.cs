/*
 * Counts the times the player is damaged, from Player.OnDamaged, against hitLimit. It subscribes
 * in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class LevelGoal_Hits : _LevelGoalComparisonComponent
{
	[SerializeField] int hitLimit;
	
	#region Getters / Setters
	public override float TargetValue
	{
		get{ return hitLimit; }
	}
	#endregion
	
	#region Unity Functions
	void Start() 
	{
		Player.OnDamaged += LogPlayerHit;
	}

	void OnDestroy() 
	{
		Player.OnDamaged -= LogPlayerHit;
	}
	#endregion
	
	#region Custom Functions
	void LogPlayerHit()
	{
		curValue += 1;
	}
	#endregion
}

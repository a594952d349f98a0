/*
 * Counts player deaths against a target of 1, both from Player.OnDeath and from CheckSuccess.
 */
using UnityEngine;

public class LevelGoal_Deaths : _LevelGoalComparisonComponent
{
	#region Getters / Setters
	public override float TargetValue
	{
		get{ return 1; }
	}
	#endregion
	
	#region Control Functions
	/// <summary>
	/// Success is reported whenever the player object is inactive or not alive, and each such call
	/// also adds one to curValue.
	/// </summary>
	public override bool CheckSuccess()
	{
		bool result = false;
		
		if(!UtilityManager.GetPlayer().gameObject.activeSelf || !UtilityManager.GetPlayer().IsAlive)
		{
			curValue += 1;
			result = true;
		}
		
		return result;
	}
	#endregion
	
	#region Unity Functions
	void Start() 
	{
		Player.OnDeath += LogPlayerDeath;
	}
	void OnDestroy() 
	{
		Player.OnDeath -= LogPlayerDeath;
	}
	#endregion
	
	#region Custom Functions
	void LogPlayerDeath()
	{
		curValue += 1;
	}
	#endregion
}

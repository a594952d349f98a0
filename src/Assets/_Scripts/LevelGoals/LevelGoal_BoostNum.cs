/*
 * A goal that counts player boosts into curValue, with TargetValue reporting boostLimit.
 */
using UnityEngine;
using UnityEngine.UI;
using LevelGoalSettings = LevelGoalManager.LevelGoalSettings;

public class LevelGoal_BoostNum : _LevelGoalComparisonComponent{
	[SerializeField]
	private int				boostLimit;			//Player must boost this amount of times
	
	public override	float	TargetValue{get{return boostLimit;}}
	
	/// <summary>
	/// The handler is attached in Start and removed in OnDestroy, so the static Player event keeps
	/// no reference to a destroyed goal.
	/// </summary>
	private void Start(){
		Player.OnBoost += LogPlayerBoost;
	}
	private void OnDestroy(){
		Player.OnBoost -= LogPlayerBoost;
	}
	
	private void LogPlayerBoost(){
		curValue ++;
		
	}
}

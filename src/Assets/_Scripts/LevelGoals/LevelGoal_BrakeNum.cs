/*
 * A goal that counts Player.OnBrake events into curValue from Start until OnDestroy. TargetValue
 * reports brakeLimit.
 */
using UnityEngine;
using UnityEngine.UI;
using LevelGoalSettings = LevelGoalManager.LevelGoalSettings;

public class LevelGoal_BrakeNum : _LevelGoalComparisonComponent{
	[SerializeField]
	private int			brakeLimit;
	
	public override	float	TargetValue{get{return brakeLimit;}}
	
	private void Start(){
		Player.OnBrake += LogPlayerBrake;
	}
	private void OnDestroy(){
		Player.OnBrake -= LogPlayerBrake;
	}
	
	private void LogPlayerBrake(){
		curValue ++;
			
	}
	
}

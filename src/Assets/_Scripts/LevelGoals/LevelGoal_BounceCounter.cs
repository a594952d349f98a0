/*
 * A goal that counts Player.OnBounceHit events into curValue, subscribing in Start and
 * unsubscribing in OnDestroy. TargetValue reports bounceTarget.
 */
using UnityEngine;
using UnityEngine.UI;
using LevelGoalSettings = LevelGoalManager.LevelGoalSettings;

public class LevelGoal_BounceCounter : _LevelGoalComparisonComponent {
	#region Vars 
	[SerializeField]
	private float		bounceTarget;
	#endregion Vars
	#region PreSetup
	private void Start(){
		Player.OnBounceHit += LogBounce;
	}
	private void OnDestroy(){
		Player.OnBounceHit -= LogBounce;
	}
	#endregion PreSetup
	
	#region Values
	public override float TargetValue{get{return bounceTarget;}}

	#endregion Values

	/// <summary>
	/// Virtual, so a subclass can override how each bounce is counted.
	/// </summary>
	protected virtual void LogBounce(){
		curValue ++;
	}
}

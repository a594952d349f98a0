/*
 * A goal that counts BounceProjectileTrait.OnPushHit events into curValue while the component
 * exists. TargetValue reports bounceNumber.
 */
using UnityEngine;
using UnityEngine.UI;
using LevelGoalSettings = LevelGoalManager.LevelGoalSettings;

public class LevelGoal_BouncyBallHitTracker : _LevelGoalComparisonComponent {
	[SerializeField]
	private int				bounceNumber;

	#region Values
	public override float TargetValue{get{return bounceNumber;}}
	#endregion Values
	private void Start(){
		BounceProjectileTrait.OnPushHit += LogBounceHit;
	}
	private void OnDestroy(){
		BounceProjectileTrait.OnPushHit -= LogBounceHit;
	}
	/// <summary>
	/// Each push hit adds one, with no filter on what was hit.
	/// </summary>
	private void LogBounceHit(){
		curValue ++;
	}
	
	
}

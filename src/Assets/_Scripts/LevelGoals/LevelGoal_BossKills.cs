/*
 * A goal met by killing a boss of targetBossType. It listens to CavernBossGenerator.OnBossKill
 * from Start until OnDestroy.
 */
using UnityEngine;

public class LevelGoal_BossKills : _LevelGoalComparisonComponent {
	#region Vars 
	[SerializeField]
	protected BossTypes			targetBossType;
	#endregion Vars

	#region PreSetup
	private void Start(){
		CavernBossGenerator.OnBossKill += LogBossKill;
	}
	private void OnDestroy(){
		CavernBossGenerator.OnBossKill -= LogBossKill;
	}
	#endregion PreSetup

	#region Values
	public override float TargetValue{get{return 1;}}
	#endregion Values
	/// <summary>
	/// Kills of other boss types are ignored. TargetValue is fixed at 1, so a single matching kill
	/// brings curValue to it.
	/// </summary>
	protected virtual void LogBossKill(BossTypes type){
		if(type == targetBossType)
			curValue ++;
	}
}

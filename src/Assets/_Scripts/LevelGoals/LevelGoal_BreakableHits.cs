/*
 * A goal that counts breakable objects the player breaks. It listens to
 * BreakableProperty.OnObjectBreak from Start until OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using LevelGoalSettings = LevelGoalManager.LevelGoalSettings;

public class LevelGoal_BreakableHits : _LevelGoalComparisonComponent{
	[SerializeField]
	private BreakableObjectName[]				targetObstacles;

	[SerializeField]
	private int			desiredAmount;

	public override	float	TargetValue{get{return desiredAmount;}}

	private void Start(){
		BreakableProperty.OnObjectBreak += LogObstacleHit;
	}
	private void OnDestroy(){
		BreakableProperty.OnObjectBreak -= LogObstacleHit;
	}

	/// <summary>
	/// Breaks not caused by the player are ignored. An empty targetObstacles counts every break.
	/// Otherwise each matching entry adds one, so a name listed twice adds two per break.
	/// </summary>
	protected virtual void LogObstacleHit(BreakableObjectName type, bool _playerHit = false){
		if(!_playerHit)
			return;

		if(targetObstacles.Length > 0){
			for(int i = 0; i < targetObstacles.Length; i++){
				if(type == targetObstacles[i])
					curValue ++;
			}
		}
		else
			curValue ++;
	}
}

/*
 * Scores one for each player kill of an enemy whose attack matches targetAttackType and is active
 * at that moment.
 */
using UnityEngine;

public class LevelGoal_EnemyTargetBehaviorKills : LevelGoal_EnemyKills
{
	[SerializeField] AttackBehaviorType targetAttackType;

	protected override void LogEnemyKill(EnemyTypes type, CavernEnemy enemy, bool playerHit = false, bool suicideHit = false)
	{
		if(!playerHit){
			return;
		}
		
		AttackTrait at = enemy.Attack;

		if(targetAttackType == at.AttackType && at.AttackActive){
			curValue += 1;
		}

		// This call passes playerHit as false, so whether the base also counts depends on its
		// playerKillOnly setting.
		base.LogEnemyKill(type, enemy, false, false);
	}
}

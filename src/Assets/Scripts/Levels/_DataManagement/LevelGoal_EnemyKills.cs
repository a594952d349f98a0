/*
 * Kill counter toward desiredNumber that other goals here extend. Start hooks either enemy deaths
 * or attack-tag hits, depending on attackSpecific, and OnDestroy removes the same one, so
 * attackSpecific must not change in between.
 */
using UnityEngine;

public class LevelGoal_EnemyKills : _LevelGoalComparisonComponent
{
	[SerializeField][Tooltip("Toggle to only count combos including the specified enemy types.")]
	protected bool enemySpecific;
	[SerializeField]
	protected EnemyTypes[] targetEnemyTypes;
	[SerializeField] int desiredNumber;
	[SerializeField] bool attackSpecific;
	[SerializeField] string attackTag;
	[SerializeField] bool playerKillOnly = true;
	
	#region Getters / Setters
	public override float TargetValue
	{
		get{ return desiredNumber; }
	}
	#endregion
	
	#region Unity Functions
	protected virtual void Start() 
	{
		if(!attackSpecific)
		{
			CavernEnemy.OnDeath += LogEnemyKill;
		}
		else
		{
			DamagingTrait.OnAttackTypeHit += LogAttackHit;
		}
	}

	protected virtual void OnDestroy() 
	{
		if(!attackSpecific)
		{
			CavernEnemy.OnDeath -= LogEnemyKill;
		}
		else
		{
			DamagingTrait.OnAttackTypeHit -= LogAttackHit;
		}
	}
	#endregion
	
	#region Custom Functions
	protected virtual void LogEnemyKill(EnemyTypes type, CavernEnemy enemy, bool playerHit = false, bool suicideHit = false)
	{
		// Suicide kills never count, and with playerKillOnly only kills flagged as player hits
		// count.
		if(suicideHit)
		{
			return;
		}
		if(playerKillOnly && !playerHit)
		{
			return;
		}
		// An empty type list counts every kill. The break stops a single kill from counting twice
		// when a type repeats.
		if(enemySpecific && targetEnemyTypes.Length > 0)
		{
			for(int i = 0; i < targetEnemyTypes.Length; ++i)
			{
				if(type == targetEnemyTypes[i])
				{
					curValue += 1;
					break;
				}
			}
		}
		else
		{
			curValue += 1;
		}
	}
	
	protected virtual void LogAttackHit(string tagName)
	{
		// Only hits whose tag equals attackTag count.
		if(tagName.Equals(attackTag))
		{
			curValue += 1;
		}
	}
	#endregion
}

/*
 * Counts enemies entering lava toward desiredNumber, as reported by LavaTrait.OnLavaEnteredEnemy.
 * It subscribes in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class LevelGoal_EnemyTargetLavaKills : _LevelGoalComparisonComponent
{
	[SerializeField][Tooltip("Toggle to only count combos including the specified enemy types.")]
	protected bool enemySpecific;
	[SerializeField]
	protected EnemyTypes[] targetEnemyTypes;
	[SerializeField] int desiredNumber;
	
	#region Getters / Setters
	public override float TargetValue
	{
		get{ return desiredNumber; }
	}
	#endregion
	
	#region Unity Functions
	void Start() 
	{
		LavaTrait.OnLavaEnteredEnemy += LogLavaKill;
	}

	void OnDestroy() 
	{
		LavaTrait.OnLavaEnteredEnemy -= LogLavaKill;
	}
	#endregion
	
	#region Custom Functions
	protected void LogLavaKill(CavernEnemy enemy)
	{
		// With enemySpecific off or no types listed, every enemy counts. Otherwise the first
		// matching type adds one and the loop stops, so a repeated type cannot count the same
		// enemy twice.
		if(enemySpecific && targetEnemyTypes.Length > 0)
		{
			for(int i = 0; i < targetEnemyTypes.Length; ++i)
			{
				if(enemy.EnemyType == targetEnemyTypes[i])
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
	#endregion
}

/*
 * Counts teleports toward desiredNumber: the player's through Player.OnPort or enemies' through
 * CavernEnemy.OnPort, as countPlayerOnly selects. OnDestroy removes the same handler, so the flag
 * must not change in between.
 */
using UnityEngine;

public class LevelGoal_TeleportCounter : _LevelGoalComparisonComponent
{
	[SerializeField][Tooltip("Toggle to only count combos including the specified enemy types.")]
	protected bool enemySpecific;
	[SerializeField] protected bool countPlayerOnly;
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
	protected virtual void Start() 
	{
		if(countPlayerOnly)
		{
			Player.OnPort += PlayerTeleport;
		}
		else
		{
			CavernEnemy.OnPort += LogTeleport;
		}
	}

	protected virtual void OnDestroy() 
	{
		if(countPlayerOnly)
		{
			Player.OnPort -= PlayerTeleport;
		}
		else
		{
			CavernEnemy.OnPort -= LogTeleport;
		}
	}
	#endregion
	
	#region Custom Functions
	void PlayerTeleport()
	{
		curValue += 1;
	}

	protected virtual void LogTeleport(EnemyTypes type)
	{
		// With enemySpecific off or an empty type list, every enemy teleport counts. Otherwise a
		// match adds one, and the break stops a repeated type from counting twice.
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
	#endregion
}

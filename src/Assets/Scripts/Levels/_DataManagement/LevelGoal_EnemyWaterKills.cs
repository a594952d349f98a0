/*
 * Counts enemy water deaths from CavernEnemy.OnEnemyWaterDeath toward desiredNumber. It subscribes
 * in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class LevelGoal_EnemyWaterKills : _LevelGoalComparisonComponent
{
	[SerializeField][Tooltip("Toggle to only count combos including the specified enemy types.")]
	protected bool enemySpecific;
	[SerializeField]
	protected EnemyTypes[] targetEnemyTypes;
	[SerializeField] int desiredNumber;
	[SerializeField] bool playerKillOnly = true;
	
	#region Getters / Setters
	public override float TargetValue
	{
		get{ return desiredNumber; }
	}
	#endregion
	
	#region Unity Functions
	void Start() 
	{
		CavernEnemy.OnEnemyWaterDeath += LogEnemyKill;
	}

	void OnDestroy() 
	{
		CavernEnemy.OnEnemyWaterDeath -= LogEnemyKill;
	}
	#endregion
	
	#region Custom Functions
	/// <summary>
	/// The event carries no arguments, and each call adds one.
	/// </summary>
	protected virtual void LogEnemyKill()
	{
		curValue += 1;
	}
	#endregion
}

/*
 * Counts object breaks caused by the player toward desiredAmount. It listens to
 * BreakableProperty.OnBetterObjectBreak from Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class LevelGoal_BreakableHitsImproved : _LevelGoalComparisonComponent
{
	[SerializeField] string[] targetObstacles;
	[SerializeField] int desiredAmount;
	
	#region Getters / Setters
	public override float TargetValue
	{
		get
		{
			return desiredAmount;
		}
	}
	#endregion
	
	#region Unity Functions
	void Start() 
	{
		BreakableProperty.OnBetterObjectBreak += LogObstacleHit;
	}
	void OnDestroy() 
	{
		BreakableProperty.OnBetterObjectBreak -= LogObstacleHit;
	}
	#endregion
	
	#region Custom Functions
	/// <summary>
	/// Breaks not flagged as player hits are ignored. An empty targetObstacles list counts every
	/// player break; otherwise each list entry equal to the name adds one.
	/// </summary>
	protected virtual void LogObstacleHit(string _name, bool _playerHit = false)
	{
		if(!_playerHit)
		{
			return;
		}
		if(targetObstacles.Length > 0)
		{
			for(int i = 0; i < targetObstacles.Length; ++i)
			{
				if(_name.Equals(targetObstacles[i]))
				{
					curValue += 1;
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

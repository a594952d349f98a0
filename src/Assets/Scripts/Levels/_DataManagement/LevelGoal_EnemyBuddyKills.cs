/*
 * Counts hits reported by DamagingTrait.OnBuddyHit. When includePlayerKills is set, the inherited
 * enemy kill counting also runs.
 */
using UnityEngine;

public class LevelGoal_EnemyBuddyKills : LevelGoal_EnemyKills
{
	public bool includePlayerKills = false;
	
	#region Unity Functions
	void Start() 
	{
		if(includePlayerKills)
		{
			base.Start();
		}
		DamagingTrait.OnBuddyHit += LogBuddyHit;
	}
	
	void OnDestroy() 
	{
		// Mirrors Start, so only the base subscriptions made there are removed.
		if(includePlayerKills)
		{
			base.OnDestroy();
		}
		DamagingTrait.OnBuddyHit -= LogBuddyHit;
	}
	#endregion
	
	#region Custom Functions
	protected virtual void LogBuddyHit()
	{
		curValue += 1;
	}
	#endregion
}

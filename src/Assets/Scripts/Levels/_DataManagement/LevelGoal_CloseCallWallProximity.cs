/*
 * Accumulates the seconds the player spends near a wall toward proximityDuration, optionally only
 * while at a chosen acceleration multiplier. Init must run before Update, because Update reads the
 * player that Init fetches.
 */
using UnityEngine;

public class LevelGoal_CloseCallWallProximity : _LevelGoalComparisonComponent
{
	[SerializeField] float proximityDuration;
	[SerializeField] RequiredSpeedLevel requiredSpeedLevel;
	[SerializeField] bool cumulativeCounter = true;
	
	Player player;
	float curProximityCounter;
	float storedProximityCounter;
	bool inProximity;
	
	enum RequiredSpeedLevel { None, Speed1, Speed2, Speed3 };
	
	#region Getters / Setters
	public override float TargetValue
	{
		get
		{
			return proximityDuration;
		}
	}
	#endregion
	
	#region Control Functions
	public override void Init()
	{
		base.Init();
		
		player = UtilityManager.GetPlayer();
	}
	#endregion
	
	#region Unity Functions
	void Update() 
	{
		if(player.WallProximity)
		{
			if(!inProximity)
			{
				// curProximityCounter holds the start of the current stretch; for example,
				// entering at t=10 with nothing stored gives curValue 2 at t=12.
				curProximityCounter = Time.time;
				inProximity = true;
			}
			
			if(requiredSpeedLevel == RequiredSpeedLevel.Speed1 && player.AccelerationMultiplier == 1)
			{
				curValue = storedProximityCounter + (Time.time - curProximityCounter);
			}
			else if (requiredSpeedLevel == RequiredSpeedLevel.Speed2 && player.AccelerationMultiplier == 2)
			{
				curValue = storedProximityCounter + (Time.time - curProximityCounter);
			}
			else if (requiredSpeedLevel == RequiredSpeedLevel.Speed3 && player.AccelerationMultiplier == 3)
			{
				curValue = storedProximityCounter + (Time.time - curProximityCounter);
			}
			else if (requiredSpeedLevel == RequiredSpeedLevel.None)
			{
				curValue = storedProximityCounter + (Time.time - curProximityCounter);
			}
			else
			{
				// At the wrong speed, the start time moves forward by the frame time, so those
				// frames are left out of the total.
				curProximityCounter += Time.deltaTime;
			}
		}
		else if(inProximity)
		{
			inProximity = false;
			// Keeping curValue lets the next stretch add to it (2 stored plus 1 s more gives 3).
			// Otherwise the stored amount stays at its default of zero and each stretch starts
			// over.
			if(cumulativeCounter)
			{
				storedProximityCounter = curValue;
			}
		}
	}
	#endregion
}

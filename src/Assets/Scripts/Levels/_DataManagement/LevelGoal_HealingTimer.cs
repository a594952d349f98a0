/*
 * Measures the seconds the player spends healing toward healingDuration and shows them with two
 * decimals. Init must run before Update, because Update reads the player that Init fetches.
 */
using UnityEngine;

public class LevelGoal_HealingTimer : _LevelGoalComparisonComponent
{
	[SerializeField] float healingDuration;
	[SerializeField] bool cumulativeCounter = true;

	Player player;
	float curHealingCounter;
	float storedHealingCounter;
	bool isHealing;

	#region Getters / Setters
	public override float TargetValue
	{
		get
		{
			return healingDuration;
		}
	}

	public override string CurDisplayValue
	{
		get
		{
			return curValue.ToString("F2");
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
		if(player.IsHealing)
		{
			if(!isHealing)
			{
				curHealingCounter = Time.time;
				isHealing = true;
			}

			// Example: healing from t=4 to t=7 with 1 stored gives curValue 4. With
			// cumulativeCounter the 4 is kept for the next stretch; otherwise each stretch starts
			// from zero.
			curValue = storedHealingCounter + (Time.time - curHealingCounter);
		}
		else if(isHealing)
		{
			isHealing = false;
			if(cumulativeCounter)
			{
				storedHealingCounter = curValue;
			}
		}
	}
	#endregion
}

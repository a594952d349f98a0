/*
 * Counts combos: the first qualifying kill opens a window of comboTimeMin seconds, and a coroutine
 * waits for the window to close. The combo scores one if enough kills landed inside it. startTime
 * is the window end, with 0 meaning no window is open.
 */
using UnityEngine;
using System.Collections;

public class LevelGoal_EnemyComboKills : LevelGoal_EnemyKills
{
	[Tooltip("Dictates how many hits must be made before it counts as a successful combo.")]
	[SerializeField] int comboHitMin = 1;
	[Tooltip("Dictates how much time can pass before the combo counter resets.")]
	[SerializeField] float comboTimeMin;
	[SerializeField][Tooltip("Toggle to reset the combo timer for each hit (used for longer duration combos rather than single attack ones).")]
	bool resetTimeOnHit;
	
	public bool specialDisplay;
	
	float startTime;
	int currentComboAmout;
	
	#region Getters / Setters
	public override string CurDisplayValue
	{
		get
		{
			return curValue.ToString();
		}
	}
	
	public override string TargetDisplayValue
	{
		get
		{
			if(specialDisplay)
			{
				return comboHitMin.ToString();
			}
			return TargetValue.ToString();
		}
	}
	#endregion
	
	#region Control Functions
	protected override void LogEnemyKill(EnemyTypes type, CavernEnemy enemy, bool playerHit = false, bool suicideHit = false)
	{
		if(suicideHit)
		{
			return;
		}
		// StartCoroutine runs TallyComboScore up to its first yield at once, so the counter is
		// zeroed before this kill is counted below.
		if(startTime == 0)
		{
			startTime = Time.time + comboTimeMin;
			StartCoroutine(TallyComboScore());
		}
		// A kill that arrives after the window end but before the coroutine finishes clears the
		// window and is not counted.
		if(startTime < Time.time)
		{
			startTime = 0;
		}
		else
		{
			if(resetTimeOnHit)
			{
				startTime = Time.time + comboTimeMin;
			}
			if(enemySpecific)
			{
				for(int i = 0; i < targetEnemyTypes.Length; ++i)
				{
					if(type == targetEnemyTypes[i])
					{
						currentComboAmout += 1;
					}
				}
			}
			else
			{
				currentComboAmout += 1;
			}
		}
	}
	#endregion
	
	#region Custom Functions
	IEnumerator TallyComboScore()
	{
		currentComboAmout = 0;
		while(Time.time < startTime)
		{
			yield return null;
		}
		// Example with comboHitMin 3 and comboTimeMin 2: kills at t=10, 10.5 and 11 all fall
		// before t=12, so curValue rises by one.
		if(currentComboAmout >= comboHitMin)
		{
			curValue += 1;
		}
		startTime = 0;
	}
	#endregion
}

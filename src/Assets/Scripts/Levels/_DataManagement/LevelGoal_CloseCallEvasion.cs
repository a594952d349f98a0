/*
 * Counts player evasions from Player.OnEvasion toward desiredAmount, optionally only those whose
 * damaging or stunning trait name appears in evadeTargetTagNames.
 */
using UnityEngine;

public class LevelGoal_CloseCallEvasion : _LevelGoalComparisonComponent
{
	[SerializeField] int desiredAmount;
	[SerializeField][Tooltip("")] bool evadeTargetRequired;
	[SerializeField] string[] evadeTargetTagNames;
	
	#region Getters / Setters
	public override float TargetValue
	{
		get{ return desiredAmount; }
	}
	#endregion
	
	#region Unity Functions
	void Start() 
	{
		Player.OnEvasion += LogEvasion;
	}
	void OnDestroy() 
	{
		Player.OnEvasion -= LogEvasion;
	}
	#endregion
	
	#region Custom Functions
	protected virtual void LogEvasion(DamagingTrait damager = null, StunningProperty stunner = null)
	{
		// With the filter on, the damager and stunner are checked separately, so one evasion
		// carrying both with listed names adds two. With it off, every evasion adds one.
		if(evadeTargetRequired)
		{
			if(damager != null)
			{
				foreach(string _name in evadeTargetTagNames)
				{
					if(damager.damageTraitName == _name)
					{
						curValue += 1;
					}
				}
			}
			if(stunner != null)
			{
				foreach(string _name in evadeTargetTagNames)
				{
					if(stunner.stunningTraitName == _name)
					{
						curValue += 1;
					}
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

/*
 * Tracks a vital meter, either boost or health, and records readings that fall below
 * vitalThreshold. Start hooks the boost drain, damage and meter restore events and fetches the
 * player. Each event samples the meter at once, and a coroutine applies the reading after delayVal
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class LevelGoal_VitalMeterNum : _LevelGoalComparisonComponent
{
	[SerializeField] int vitalThreshold;
	
	Player player;

	[SerializeField] Player_GUI.VitalsSet.VitalsType meterType;
	[SerializeField] bool eitherVital;
	
	bool prevSuccess;
	int cachedVal;

	[SerializeField] float delayVal = 0.75f;
	
	#region Getters / Setters
	public override float TargetValue
	{
		get
		{
			return vitalThreshold;
		}
	}
	#endregion
	
	#region Unity Functions
	void Start() 
	{
		Player.OnBoostDrain += LogBoostUse;
		Player.OnDamaged += LogHealthUse;
		Player_GUI.VitalMeter.OnVitalRestored += LogMeterUse;
		player = UtilityManager.GetPlayer();
	}
	void OnDestroy() 
	{
		Player.OnBoostDrain -= LogBoostUse;
		Player.OnDamaged -= LogHealthUse;	
		Player_GUI.VitalMeter.OnVitalRestored -= LogMeterUse;
	}
	#endregion
	
	#region Control Functions
	public override void Init()
	{
		base.Init();
		
		// Boost starts from its current value, while any other meter type starts from MaxHealth
		// rather than current health.
		if(meterType == Player_GUI.VitalsSet.VitalsType.Boost)
		{
			curValue = UtilityManager.GetPlayer().CurrentBoost;
		}
		else
		{
			curValue = UtilityManager.GetPlayer().MaxHealth;
		}
	}

	#endregion
	
	#region Custom Functions
	void LogBoostUse()
	{
		LogMeterUse(Player_GUI.VitalsSet.VitalsType.Boost);
	}

	void LogHealthUse()
	{
		LogMeterUse(Player_GUI.VitalsSet.VitalsType.Health);
	}

	void LogMeterUse(Player_GUI.VitalsSet.VitalsType barType)
	{
		// With eitherVital every event passes. Any bar type other than Boost reads health.
		if(eitherVital || barType == meterType)
		{
			int checkVal = player.Health;
			if(barType == Player_GUI.VitalsSet.VitalsType.Boost)
			{
				checkVal = player.CurrentBoost;
			}
			StartCoroutine(RegisterChange(barType, checkVal));
		}
	}
	
	/// <summary>
	/// _val is the reading from when the event fired, not from after the delay. With threshold 3, a
	/// health reading of 2 sets curValue to 2 after 0.75 s, while a reading of 3 or more leaves it
	/// unchanged.
	/// </summary>
	IEnumerator RegisterChange(Player_GUI.VitalsSet.VitalsType barType, int _val)
	{
		yield return new WaitForSeconds(delayVal);

		if(vitalThreshold > _val)
		{
			curValue = _val;
		}
	}
	
	public override bool CheckSuccess()
	{
		return base.CheckSuccess();
	}
	#endregion
}

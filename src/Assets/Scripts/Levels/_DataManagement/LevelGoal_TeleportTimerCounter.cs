/*
 * Times how long the player goes since the last teleport, driven by CheckSuccess calls.
 * Player.OnPort clears started, so the next check restarts the clock from that moment. Cutscenes,
 * and pauses before timing begins, also reset it.
 */
using UnityEngine;

public class LevelGoal_TeleportTimerCounter : _LevelGoalComparisonComponent
{
	[SerializeField] float laneDuration;
	[SerializeField] bool cumulativeCounter = true;
	[SerializeField] bool endingVal;
	[SerializeField] bool enforceSuccess;
	
	Player player;
	int cachedLaneNum;
	float cachedStartTime;
	bool started;
	bool succeeded;

	#region Getters / Setters
	public override string CurDisplayValue
	{
		get
		{
			return curValue.ToString("F2");
		}
	}

	public override float TargetValue
	{
		get
		{
			return laneDuration;
		}
	}

	public override string TargetDisplayValue
	{
		get
		{
			return laneDuration.ToString();
		}
	}
	#endregion
	
	#region Control Functions
	public override void Init()
	{
		base.Init();
		
		player = UtilityManager.GetPlayer();
		cachedLaneNum = player.CurrentLane;

		if(endingVal)
		{
			succeeded = false;
		}
		else
		{
			succeeded = true;
		}

		started = false;
	}
	#endregion
	
	#region Unity Functions
	void OnEnable()
	{
		Player.OnPort += OnTeleport;
	}
	
	void OnDisable()
	{
		Player.OnPort -= OnTeleport;
	}
	
	void OnTeleport()
	{
		started = false;
	}
	#endregion
	
	#region Custom Functions
	public override bool CheckSuccess()
	{
		// This result is computed before curValue changes below, so it compares the value from the
		// previous check.
		bool result = base.CheckSuccess();
		if(UtilityManager.cutsceneActive || (CrashMenu2.Paused && !started))
		{
			started = false;
			return false;
		}
		
		if(!started)
		{
			started = true;
			cachedStartTime = Time.time;
		}
		else
		{
			// Example: timing started at t=3, so a check at t=5.5 sets curValue to 2.5, shown as
			// 2.50.
			curValue = Time.time - cachedStartTime;
		}
		
		if(!result)
		{
			succeeded = false;
		}
		// Because succeeded can only turn false, enforceSuccess makes one failed comparison stick.
		if(enforceSuccess && !succeeded)
		{
			return false;
		}
		
		return result;
	}
	#endregion
}

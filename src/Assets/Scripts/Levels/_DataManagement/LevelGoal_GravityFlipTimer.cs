/*
 * Times how long the camera stays flipped toward timerTarget, skipping paused and cutscene frames.
 */
using UnityEngine;

public class LevelGoal_GravityFlipTimer : _LevelGoalComparisonComponent
{
	[SerializeField] float timerTarget;
	[SerializeField] bool cumulative;
	
	#region Getters / Setters
	public override float TargetValue
	{
		get{ return timerTarget; }
	}
	#endregion
	
	#region Unity Functions
	void Update() 
	{
		if(CrashMenu2.Paused || UtilityManager.cutsceneActive)
		{
			return;
		}

		if(UtilityManager.GetCamera().IsFlipped)
		{
			curValue += Time.deltaTime;
		}
		else if(!cumulative)
		{
			curValue = 0;
		}
	}
	#endregion
}

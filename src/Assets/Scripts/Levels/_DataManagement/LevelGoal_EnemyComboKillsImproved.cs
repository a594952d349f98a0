/*
 * Counts kills that land during a boost combo once the running count reaches comboHitMin, and
 * records the highest combo reached. Player.OnBoost opens a combo, and Player.OnComboBreak closes
 * it and zeros the count. Both are hooked after the base kill subscriptions.
 */
using UnityEngine;

public class LevelGoal_EnemyComboKillsImproved : LevelGoal_EnemyKills
{

	[Tooltip("Dictates how many hits must be made before it counts as a successful combo.")]
	[SerializeField] int comboHitMin = 1;

	bool comboActive;

	public bool specialDisplay;

	int highestCombo;
	int currentComboAmout;
	
	#region Getters / Setters
	public override string CurDisplayValue
	{
		get
		{
			if(specialDisplay)
			{
				return highestCombo.ToString();
			}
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
	
	#region Unity Functions
	protected override void Start()
	{
		base.Start();

		Player.OnBoost += OnBoost;
		Player.OnComboBreak += OnComboBreak;
	}
	
	protected override void OnDestroy() 
	{	
		base.OnDestroy();
		
		Player.OnBoost -= OnBoost;
		Player.OnComboBreak -= OnComboBreak;
	}
	#endregion
	
	#region Control Functions
	void OnBoost()
	{
		comboActive = true;
	}

	void OnComboBreak()
	{
		comboActive = false;
		currentComboAmout = 0;
	}
	
	protected override void LogEnemyKill(EnemyTypes type, CavernEnemy enemy, bool playerHit = false, bool suicideHit = false)
	{
		if(suicideHit)
		{
			return;
		}

		if(enemySpecific)
		{
			for(int i = 0; i < targetEnemyTypes.Length; ++i)
			{
				if(type == targetEnemyTypes[i])
				{
					currentComboAmout += 1;	

					// Kills before a boost still build the count. With comboHitMin 3, the third
					// and fourth kills during a boost each add one, giving two.
					if(comboActive && currentComboAmout >= comboHitMin)
					{
						curValue += 1;
					}
				}
			}
		}
		else
		{
			currentComboAmout += 1;	
			
			if(comboActive && currentComboAmout >= comboHitMin)
			{
				curValue += 1;
			}
		}

		// highestCombo is updated whether or not a combo is active, and it is the value the
		// special display shows.
		if(currentComboAmout > highestCombo)
		{
			highestCombo = currentComboAmout;
		}
	}
	#endregion
}

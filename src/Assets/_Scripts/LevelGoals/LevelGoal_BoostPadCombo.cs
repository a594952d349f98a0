/*
 * A goal that counts boosts made inside a combo. SuperBoostTrait boosts build a combo count, and
 * Player.OnComboBreak resets it. Once the count reaches comboHitMin, each further boost adds one
 * to curValue.
 */
using UnityEngine;

public class LevelGoal_BoostPadCombo : _LevelGoalComparisonComponent {
	#region Vars 
	[Tooltip("Dictates how many hits must be made before it counts as a successful combo.")]
	[SerializeField]
	private int 			comboHitMin = 1;

	private bool 			comboActive;
	public bool				specialDisplay;
	public float 			targetValue;		//Player must boost this amount of times
	private int 			currentComboAmout;
	#endregion Vars
	#region PreSetup
	protected void Start(){
		SuperBoostTrait.OnBoostTriggered += LogBoost;
		Player.OnComboBreak += OnComboBreak;
	}
	protected void OnDestroy(){
		SuperBoostTrait.OnBoostTriggered -= LogBoost;
		Player.OnComboBreak -= OnComboBreak;
	}
	private void OnBoost(){
		comboActive = true;
	}
	private void OnComboBreak(){
		comboActive = false;
		currentComboAmout = 0;
	}
	#endregion PreSetup

	#region Values
	public override float TargetValue{get{return targetValue;}}
	/// <summary>
	/// With specialDisplay set, the UI shows combo progress against comboHitMin instead of curValue
	/// against targetValue.
	/// </summary>
	public override string CurDisplayValue{get{
			if(specialDisplay)
				return currentComboAmout.ToString();
			else
				return curValue.ToString();
		}}
	public override	string TargetDisplayValue{get{
			if(specialDisplay)
				return comboHitMin.ToString();
			else
				return TargetValue.ToString();
		}}
	#endregion Values

	protected void LogBoost(){
		if(!comboActive)
			comboActive = true;
		currentComboAmout ++;
		// comboActive is always true at this point, so only the count matters. With comboHitMin 3,
		// the first two boosts add nothing and the third and fourth each add one.
		if(comboActive && currentComboAmout >= comboHitMin)
			curValue ++;
	}
}

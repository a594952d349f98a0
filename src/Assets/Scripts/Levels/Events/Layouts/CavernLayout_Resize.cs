/*
 * Widens or narrows the cavern while rows are planned. Setup fixes the growth sign (shiftDir),
 * which edge moves (direction) and how many resize steps to allow. Upkeep then counts down skipped
 * rows and calls ReSize, which writes level.totalLanes and level.LaneOffset. Setup must run before
 * Upkeep, because Upkeep reads config and the counters that Setup fills.
 */
using UnityEngine;

public class CavernLayout_Resize : CavernLayout{
	private enum CavernShiftDirection{Left, Right, Center}
	private enum CavernShiftGrowthType{Grow, Shrink}
	public LayoutConfig				config;
	private CavernShiftDirection		direction;
	[Tooltip("Determines how many rows are skipped between each row resize")]
	[SerializeField]
	private BaseCavernGeneratorComponent.ModifieableStat			rowSkipMax;
	private int						rowSkipCur;
	[SerializeField]
	private BaseCavernGeneratorComponent.ModifieableStat			xGrowthMax;
	private int						xGrowthCur;
	private int						xGrowthCurLimit;
	[SerializeField]
	private BaseCavernGeneratorComponent.ModifieableStat			xSizeMin;
	[SerializeField]
	private BaseCavernGeneratorComponent.ModifieableStat			xSizeMax;
	[SerializeField]
	private bool					forceDirection;
	[SerializeField]
	private CavernShiftDirection	forceDirectionOverride;
	[SerializeField]
	private bool					forceResizeType;
	[SerializeField]
	private CavernShiftGrowthType	forceResizeTypeOverride;
	[SerializeField]
	private bool					forceResizeAmount;
	[SerializeField]
	private int						forceResizeAmountOverride;
	private int						shiftDir = 1;

	private int						xGrowthIncrementer = 1;
	/// <summary>
	/// The size and growth bounds are recomputed on every read from the player's current
	/// DistanceFallen and this layout's ActivationDistance, so they can change between rows.
	/// </summary>
	public int XSizeMin{get{return xSizeMin.CalculatedValue(ActivationDistance, level.Player.DistanceFallen);}}
	public int XSizeMax{get{return xSizeMax.CalculatedValue(ActivationDistance, level.Player.DistanceFallen);}}
	public int XGrowthMax{get{return xGrowthMax.CalculatedValue(ActivationDistance, level.Player.DistanceFallen);}}
	public int CaveSize_xGrowthFactor{get{return xGrowthIncrementer;}}
	
	// Setup -sets the core basic of the layoout, prepares the layout to plan based on the editor-assigned parameters.
	public override void Setup(LayoutConfig _config = null) {

		if(_config != null)
			config = _config;
		else if (forceResizeAmount)
			config = new LayoutConfig(forceResizeAmountOverride);
		else
			config = new LayoutConfig();
		
		// A nonzero resizeTarget sets the sign by comparing it with the current lane count. An
		// equal count gives -1, but Upkeep then returns at once.
		if(config.resizeTarget != 0){
			if(config.resizeTarget > level.totalLanes)
				shiftDir = 1;
			else
				shiftDir = -1;
		}
		else if(forceResizeType){
			if(forceResizeTypeOverride == CavernShiftGrowthType.Grow)
				shiftDir = 1;
			else
				shiftDir = -1;
		}
		else if(level.totalLanes <= XSizeMin)
			shiftDir = 1;
		else if(level.totalLanes >= XSizeMax)
			shiftDir = -1;
		else
			shiftDir = (Random.value >= .5f) ? 1 : -1;

		if(forceDirection)
			direction = forceDirectionOverride;
		else
			direction = (CavernShiftDirection)Random.Range(0, 3);

		// Random.Range with ints excludes the upper bound, so the limit is 1 to XGrowthMax - 1.
		xGrowthCurLimit = Random.Range(1, XGrowthMax);
		xGrowthCur = 0;
		rowSkipCur = rowSkipMax.CalculatedValue(ActivationDistance, level.Player.DistanceFallen);
	}
	
	//Upkeep - use this on every planning cycle of the layout - dictates the per-row setup.
	public override void Upkeep(LevelRow row){
		base.Upkeep(row);

		if(config.resizeTarget != 0 && config.resizeTarget == level.totalLanes)
			return;

		// xGrowthCur is compared with <=, so a limit of 2 allows three resizes (at counts 0, 1 and
		// 2). After each resize the skip counter refills.
		if(rowSkipCur <= 0 && xGrowthCur <= xGrowthCurLimit){

			int target = config.resizeTarget;

			ReSize(direction, 0, target);

			rowSkipCur = rowSkipMax.CalculatedValue(ActivationDistance, level.Player.DistanceFallen);
			xGrowthCur ++;
		}
		else
			rowSkipCur --;
	}
	
	private void ReSize(CavernShiftDirection dir, int growthDir = 0, int laneTarget = 0){
		if(growthDir != 0)
			shiftDir = Mathf.Clamp(growthDir, -1, 1);

		// With no target, the default is one step from the current count, clamped. While
		// totalLanes lies inside the size range that is at most one lane away, so Center takes its
		// random branch.
		if(laneTarget == 0)
			laneTarget = Mathf.Clamp(level.totalLanes + (xGrowthIncrementer * shiftDir), XSizeMin, XSizeMax);
		switch(dir){
			case CavernShiftDirection.Right:
				level.totalLanes = Mathf.Clamp(level.totalLanes + (xGrowthIncrementer * shiftDir), XSizeMin, XSizeMax);
				break;
			case CavernShiftDirection.Left:
				level.totalLanes = Mathf.Clamp(level.totalLanes + (xGrowthIncrementer * shiftDir), XSizeMin, XSizeMax);
				break;
			case CavernShiftDirection.Center:
				// With a target more than a lane away, Center changes the count by two steps and
				// moves LaneOffset one step the other way. For example, 6 lanes heading for 10
				// with shiftDir 1 gives 8 lanes and lowers LaneOffset by 1.
				if(Mathf.Abs(laneTarget - level.totalLanes) > 1){
					level.totalLanes = Mathf.Clamp(level.totalLanes + (xGrowthIncrementer * (shiftDir * 2)), XSizeMin, XSizeMax);
					level.LaneOffset += (xGrowthIncrementer * -shiftDir);
				}
				else if(Random.Range(0, 2) == 1){
					level.totalLanes = Mathf.Clamp(level.totalLanes + (xGrowthIncrementer * shiftDir), XSizeMin, XSizeMax);
				}
				else{
					level.LaneOffset += (xGrowthIncrementer * -shiftDir);
				}
				break;
		}
	}
}

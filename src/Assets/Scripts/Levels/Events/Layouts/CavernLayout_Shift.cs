using UnityEngine;

public class CavernLayout_Shift : CavernLayout {//Classic Shift
	#region Vars
	protected bool shiftRight = false;
	[SerializeField]
	private int yShiftCur = 0;
	[SerializeField]
	private int xShiftIncremeneter = 1;
	[SerializeField]
	private int yShiftMin = 3;
	#endregion Vars
	// Setup -sets the core basic of the layoout, prepares the layout to plan based on the editor-assigned parameters.
	public override void Setup(LayoutConfig config = null) {
		// Direction is a coin flip on every setup; the config argument is not read.
		if(Random.Range(0, 2) == 1)
			shiftRight = true;
		else
			shiftRight = false;
	}
	
	//Upkeep - use this on every planning cycle of the layout - dictates the per-row setup.
	public override void Upkeep(LevelRow row){
		base.Upkeep(row);

		int shiftDir = 1;
		if(!shiftRight)
			shiftDir = -1;
		
		// The offset moves every yShiftMin + 1 rows; with yShiftMin 3 it moves by
		// xShiftIncremeneter on every fourth row.
		if(yShiftCur >= yShiftMin){
			level.LaneOffset += (xShiftIncremeneter * shiftDir);
			yShiftCur = 0;
		}
		else
			yShiftCur++;
	}
}

using UnityEngine;

public class CavernLayout_Shift_Snaking : CavernLayout_Shift {//Snaking Shift (shift In X direction constantly)
	#region Vars
	[SerializeField]
	private int reversalLengthMax;
	private int reversalLengthCur = 0;
	#endregion Vars
	// Setup -sets the core basic of the layoout, prepares the layout to plan based on the editor-assigned parameters.
	public override void Setup(LayoutConfig config = null) {
		// base.Setup re-rolls the starting direction before the reversal count restarts.
		base.Setup();
		reversalLengthCur = 0;
	}
	
	//Upkeep - use this on every planning cycle of the layout - dictates the per-row setup.
	public override void Upkeep(LevelRow row){
		base.Upkeep(row);
		// A run lasts reversalLengthMax + 2 rows before flipping; base Upkeep has already shifted
		// in the old direction.
		if(reversalLengthCur > reversalLengthMax){
			reversalLengthCur = 0;
			shiftRight = !shiftRight;
		}
		else
			reversalLengthCur ++;
	}
}

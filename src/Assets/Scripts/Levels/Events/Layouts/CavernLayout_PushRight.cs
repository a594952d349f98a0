using UnityEngine;
[System.Serializable]
public class CavernLayout_PushRight : CavernLayout {
	public CavernLayout_PushRight(){}
	
	// Init - Use this to setup everything in a layoout that needs to be set during runtime rather than pre-set through editor
	public override void Init(BaseLevelManager _level){
		base.Init(_level);
	}
	
	//Upkeep - use this on every planning cycle of the layout - dictates the per-row setup.
	public override void Upkeep(LevelRow row){
		base.Upkeep(row);
		
		int tmpPush = row.RowPush;
		// Mirrors the left fill, running down from ender - 1 to starter - 1; push 3 gives a full
		// block at ender - 1, then a half.
		for(int i = ender - 1; i >= (starter - 1); i--){
			if(tmpPush > 1)
			{
				row.AssignGridSlot(i, row.RowYPos, "right 2", RowBlock.BlockConfigurationType.Full);
				tmpPush -= 2;
			}
			else if(tmpPush > 0)
			{
				row.AssignGridSlot(i, row.RowYPos, "right 1", RowBlock.BlockConfigurationType.HalfRight);
				tmpPush --;
			}
		}
	}

}

/*
 * After the base lane update, fills row slots with full blocks to use up the row's push amount. A
 * coin flip sets the sweep to left-to-right or right-to-left. Rows with no push, or with
 * intensifying off, have their push reset to 0.
 */
using System;
using UnityEngine;

[Serializable()]
public class CavernLayout_Open : CavernLayout {

    bool canIntensify;
    
    int intensifyDistance;

    public override void Init(BaseLevelManager _level) {
        base.Init(_level);
        canIntensify = true;
    }
    
    public override void Upkeep(LevelRow row) {
        
        base.Upkeep(row);

        int pushAmount = row.RowPush;
        
        if (row.RowPush > 0 && canIntensify) {

            // forward led loose push
            if (UnityEngine.Random.Range(0, 2) > 0) {
                // Each slot takes two units of push while two or more remain, then one; a push of
                // 5 fills three slots (2, 2, 1).
                for (int i = starter; i <= ender; i++) {
                    if (pushAmount > 1) {
                        row.AssignGridSlot(i, row.RowYPos, "left 2", RowBlock.BlockConfigurationType.Full);
                        pushAmount-=2;
                    } else if (pushAmount > 0) {
                        row.AssignGridSlot(i, row.RowYPos, "right 1", RowBlock.BlockConfigurationType.Full);
                        pushAmount--;
                    }
                }
            } else { // reverse led loose push
                for (int i = ender - 1; i >= starter - 1; i--) {
                    if (pushAmount > 1) {
                        row.AssignGridSlot(i, row.RowYPos, "right 2", RowBlock.BlockConfigurationType.Full);
                        pushAmount-=2;
                    } else if (pushAmount > 0) {
                        row.AssignGridSlot(i, row.RowYPos, "right 1", RowBlock.BlockConfigurationType.Full);
                        pushAmount--;
                    } else if (Mathf.Abs(rowLaneDiff) > 0) {
                        if (i > row.PreviousRow.RowExtents - 2) {
                            row.AssignGridSlot(i, row.RowYPos, "row block", RowBlock.BlockConfigurationType.Full);
                        }
                    }
                }
            }
        } else {
            row.RowPush = 0;
        }
    }
}

/*
 * Base layout component. Each Upkeep finds the span of lanes to fill from the row's extents and
 * from how far the lane count and lane offset changed since the previous row. It then writes world
 * coordinates for those wall blocks. Subclasses run this first, then place their own blocks using
 * starter, ender and rowLaneDiff.
 */
using System;
using UnityEngine;

public class CavernLayout : BaseCavernGeneratorComponent, ICavernGenerationObject {
    
    [Serializable]
    public class LayoutConfig : ComponentConfig {
        public int resizeTarget;

        public RowBlock row;

        public bool requiresBottomView;

        public LayoutConfig(int _resizeTarget = 0, bool _disableGeneration = false, bool _cleanupOnFinish = true, bool _requiresBottomView = false) : base(_disableGeneration, _cleanupOnFinish) {
            resizeTarget = _resizeTarget;

            requiresBottomView = _requiresBottomView;
        }
    }
    
    [SerializeField]
    protected CavernLayoutType cavernType;
    public CavernLayoutType CavernType {
        get { return cavernType; }
    }
    
    [SerializeField]
    protected bool requiresBottomView;
    
    // variables for updating with previous row
    protected int starter = 0;
    protected int ender = 0;
    protected int rowOffsetDiff = 0;
    protected int rowLaneDiff = 0;

    protected readonly float blockWidth = 2.0f;
    protected readonly float blockHeight = 2.0f;
    
    public override void Init(BaseLevelManager _level) {
        base.Init(_level);
        
    }
    
    public virtual void Setup(LayoutConfig config = null) {
    }
    
    public override bool Available {
        get {
            return base.Available;
        }
    }
    
    public override void Upkeep(LevelRow row) {
        // update vars
        starter = row.LeftLaneExtent;
        ender = row.RightLaneOuterExtent;
        
        rowOffsetDiff = 0;
        rowLaneDiff = 0;

        if (row.RowLanes != row.PreviousRow.RowLanes) {
            rowLaneDiff = row.RowLanes - row.PreviousRow.RowLanes;
        } else {
            rowLaneDiff = 0;
        }

        if (row.LaneOffset != row.PreviousRow.LaneOffset) {
            rowOffsetDiff = row.LaneOffset - row.PreviousRow.LaneOffset;
        } else {
            rowOffsetDiff = 0;
        }

        // If the offset moved right, the span end is pulled in; if it moved left, the start is
        // pushed in. Previous 2, now 4: ender drops by 2. Previous 4, now 2: starter rises by 2.
        if (Mathf.Abs(rowOffsetDiff) > 0) {
            if (rowOffsetDiff > 0) {
                ender -= rowOffsetDiff;
            } else {
                starter -= rowOffsetDiff;
            }
        }

        // Fills lanes from starter up to but not including ender; x is i * 4 + 1, so lane 3 maps
        // to 13.
        for (int i = starter; i < ender; i++) {
            row.RowBlockCors[i] = new Vector3((i * (blockWidth*2)) + 1, row.RowYPos, LevelRow.WallZ);
        }
    }

    /// <summary>
    /// Always true: a layout can be placed on any row.
    /// </summary>
    public override bool CheckPlacement(LevelRow row) {
        return true;
    }
}

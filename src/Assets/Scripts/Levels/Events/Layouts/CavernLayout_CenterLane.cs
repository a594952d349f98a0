/*
 * Lays a single wandering column of full blocks down the cavern while the layout event lasts.
 * Setup picks a start lane and records the latest wall row's Y as the start point. Each Upkeep
 * runs the base lane update, then places the column block for rows inside a buffered window. The
 * column drifts one lane at a time within ColumnIntensity of the start lane. Optional breaks leave
 * gaps and restart the column on a new lane. Init must run before Setup, because Init creates the
 * column list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable()]
public class CavernLayout_CenterLane : CavernLayout {
    
    private int startBuffer = 30;
    private int endBuffer = 30;

    [SerializeField]
    [Tooltip("Determines how many columns a central column can span")]
    private BaseCavernGeneratorComponent.ModifieableStat columnIntensity;
    
    /// <summary>
    /// Both buffers are added to the base cooldown, e.g. 100 becomes 160.
    /// </summary>
    public override int ActivationCooldown {
        get {
            return base.ActivationCooldown + startBuffer + endBuffer;
        }
    }

    public int ColumnIntensity {
        get { return columnIntensity.CalculatedValue(ActivationDistance, level.Player.DistanceFallen); }
    }

    [SerializeField]
    private bool columnBreaks;

    private int columnBreakTimer;

    private int columnBreakLength;

    [SerializeField]
    private BaseCavernGeneratorComponent.ModifieableStat columnBreakFrequency;
    public int ColumnBreakFrequency {
        get { return columnBreakFrequency.CalculatedValue(ActivationDistance, level.Player.DistanceFallen); }
    }
    
    [SerializeField]
    private BaseCavernGeneratorComponent.ModifieableStat columnBreakMin;
    public int ColumnBreakMin {
        get { return columnBreakMin.CalculatedValue(ActivationDistance, level.Player.DistanceFallen); }
    }
    
    [SerializeField]
    private BaseCavernGeneratorComponent.ModifieableStat columnBreakMax;
    public int ColumnBreakMax {
        get { return columnBreakMax.CalculatedValue(ActivationDistance, level.Player.DistanceFallen); }
    }

    List<int> columns;

    int cachedLane;

    public int MaxCenterColumns {
        get { return 1; }
    }

    float timer;
    
    public override void Init(BaseLevelManager _level) {
        base.Init(_level);
        
        columns = new List<int>();
    }

    public override void Setup(LayoutConfig config = null) {
        columns.Clear();

        // The +1 makes the right limit reachable, since integer Random.Range excludes its maximum.
        cachedLane = UnityEngine.Random.Range(limitLeft(level.layoutManager.LatestWall), limitRight(level.layoutManager.LatestWall) + 1);

        columns.Add(cachedLane);

        timer = level.layoutManager.LatestWall.RowYPos;

        if (columnBreaks) {
            columnBreakLength = UnityEngine.Random.Range(ColumnBreakMin, ColumnBreakMax + 1);
            columnBreakTimer = 0;
         }
    }
    
    public override void Upkeep(LevelRow row) {
        
        base.Upkeep(row);

        // Rows are skipped within startBuffer of the start and within endBuffer of the cooldown
        // span's end. Start 0 and cooldown 160 place blocks only for rows with Y from -130 to -30.
        if (row.RowYPos > timer - startBuffer) {
        } else {
            if (row.RowYPos < timer - ActivationCooldown + endBuffer) {
            } else {
                // After ColumnBreakFrequency rows the column is left out. Once the break length
                // has also passed, the counter resets and the column restarts on a random lane.
                if (columnBreaks && columnBreakTimer > ColumnBreakFrequency) {
                if (columnBreakTimer > ColumnBreakFrequency + columnBreakLength) {
                        columnBreakLength = UnityEngine.Random.Range(ColumnBreakMin, ColumnBreakMax + 1);
                        columnBreakTimer = 0;
                        columns[0] = UnityEngine.Random.Range(limitLeft(level.layoutManager.LatestWall), limitRight(level.layoutManager.LatestWall) + 1);

                    }
                } else {
                    bool shiftLeft = columns[0] < limitLeft(row);
                    bool shiftRight = columns[0] > limitRight(row);
                    // Rolls 9 to 11 (3 of 12) step right, and 0 to 1 (2 of 12) step left; a column
                    // outside the row's limits is always stepped back toward them.
                    int shift = UnityEngine.Random.Range(0, 12);
                    
                    if (shiftLeft || shift > 8) {
                        columns[0] = Mathf.Clamp(columns[0] + 1, cachedLane - ColumnIntensity, cachedLane + ColumnIntensity);
                    } else if (shiftRight || shift < 2) {
                        columns[0] = Mathf.Clamp(columns[0] - 1, cachedLane - ColumnIntensity, cachedLane + ColumnIntensity);
                    }
                    
                    // After the drift clamp around cachedLane, a second clamp keeps the lane
                    // inside the current row.
                    columns[0] = Mathf.Clamp(columns[0], limitLeft(row), limitRight(row));
                    
                    row.RowBlocks[columns[0]] = level.layoutManager.SpawnRowBlock();
                    row.RowBlocks[columns[0]].name = "center-default : " + columns[0];

                    row.RowBlocks[columns[0]].UpdateBlock(new Vector3((columns[0] * (blockWidth*2)), row.RowYPos, LevelRow.WallZ), RowBlock.BlockConfigurationType.Full);
                    // When the column moved since the previous row, a block is also placed on the
                    // old lane so the two rows stay joined.
                    if (row.PreviousRow.ActiveCenterColumns.Count > 0 && row.PreviousRow.ActiveCenterColumns[0] != columns[0] && row.PreviousRow.ActiveCenterColumns[0] >= limitLeft(row) && row.PreviousRow.ActiveCenterColumns[0] <= limitRight(row)) {
                        row.RowBlocks[row.PreviousRow.ActiveCenterColumns[0]] = level.layoutManager.SpawnRowBlock();
                        row.RowBlocks[row.PreviousRow.ActiveCenterColumns[0]].name = "center-swerve";
                        row.RowBlocks[row.PreviousRow.ActiveCenterColumns[0]].UpdateBlock(new Vector3((row.PreviousRow.ActiveCenterColumns[0] * (blockWidth*2)), row.RowYPos, LevelRow.WallZ), RowBlock.BlockConfigurationType.Full);
                    }
                    
                    row.ActiveCenterColumns.Add(columns[0]);
                }
            }
        }
        
        if (columnBreaks) {
            columnBreakTimer++;
        }
    }

    private int limitLeft(LevelRow row) {
        return row.LeftLaneExtentAdjusted + 1;
    }

    private int limitRight(LevelRow row) {
        return row.RightLaneExtentAdjusted - 1;
    }
}

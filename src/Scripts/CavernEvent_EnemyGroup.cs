/*
 * Runs a horde event that spawns enemies through its own generator onto newly generated rows until
 * a computed group size is reached. The coroutine announces the horde, sets the level's
 * DisableEnemies flag for the whole run, and clears it again when it finishes. Each frame it
 * compares the layout manager's latest wall with the row it last took, and uses curRowSkip to
 * space placements out. Group size and per-row occupancy are recalculated on every read from the
 * activation distance and the player's scaled fall distance, so the target can move while the
 * event runs.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class CavernEvent_EnemyGroup : CavernEvent
{

    [SerializeField][Header("Battalion Properties")]
    private CavernEnemyGenerator groupGenerator;

    //This is the max number of rows that will be skipped between enemy waves.
    [SerializeField]
    private int rowSkipMax = 2;

    //The counter used
    private int curRowSkip = 0;

    /// <summary>
    /// Read through GroupSize on every loop check, so its value is reevaluated each frame rather
    /// than fixed at the start.
    /// </summary>
    [SerializeField]
    private BaseCavernGeneratorComponent.ModifieableStat groupSize;

    [SerializeField]
    private BaseCavernGeneratorComponent.ModifieableStat rowOccupancy;

    private float cachedPos = 0;

    /// <summary>
    /// Instance-owned System.Random used only for lane picks, kept apart from UnityEngine.Random.
    /// </summary>
    private System.Random rng = new System.Random();

    //The amount of distance allowed between object and player before despawn.
    private float disappearDistance = 10;

    private int GroupSize
    {
        get
        {
            return groupSize.CalculatedValue(ActivationDistance, level.Player.DistanceFallen * level.blackHoleEventFreq);
        }
    }

    private int RowOccupancy
    {
        get
        {
            return rowOccupancy.CalculatedValue(ActivationDistance, level.Player.DistanceFallen * level.blackHoleEventFreq);
        }
    }

    public override void Init(BaseLevelManager _level)
    {
        base.Init(_level);
        eventType = CavernEventType.EnemyGroup;
        // The generator is initialised here with the level, so Init must run before the event
        // behaviour places enemies through it.
        groupGenerator.Init(level);
    }

    protected override IEnumerator EventBehaviour()
    {
        RaiseNotificationStart(Player_GUI.NotificationType.Horde);
        cachedPos = 0;
        level.DisableEnemies = true;
        // Starting from the latest wall means no enemies are placed until a newer wall appears.
        LevelRow row = level.layoutManager.LatestWall;
        cachedPos = row.RowYPos;
        int curGroupSize = 0;

        List<CavernEnemy> enemyList = new List<CavernEnemy>();


        LevelRow cachedRow = null;
        List<int> slots = null;
        while (GroupSize > curGroupSize)
        {

            //Check to see if there are any enemies left alive near the player.
            if(enemyList.Count > 0)
            {
                bool breakOut = true;
                foreach(CavernEnemy enemy in enemyList)
                {
                    //We use a distance of 2 screens as an overestimate since we don't expect the player to fall that quickly, and don't want to enter an infinite loop.
                    if(enemy.transform.position.y < level.Player.DistanceFallen * level.blackHoleEventFreq + 200)
                    {
                        breakOut = false;
                    }
                }
                if(breakOut)
                {
                    break;
                }
            }

            //Determine an appropriate row for generation.
            if (level.layoutManager.LatestWall.RowYPos != row.RowYPos)
            {
                // Placement happens only when the skip counter is zero. With rowSkipMax 2 and a
                // start at W0, the arrival of W1 places on W0 and sets the counter to 2. The next
                // frame moves row to W1 (counter 1), W2 moves row to W2 (counter 0), and W3 places
                // on W2, so enemies land on every third row.
                if (curRowSkip > 0)
                {
                    if (level.layoutManager.LatestWall.RowYPos != row.RowYPos)
                    {
                        curRowSkip--;
                        row = level.layoutManager.LatestWall;
                    }
                }
                else
                {
                    curRowSkip = rowSkipMax;
                    // Slots are rebuilt only when the latest wall differs from the one they were
                    // last built for. They are taken from row, which at this point is still the
                    // previous row, not the latest wall.
                    if(cachedRow != level.layoutManager.LatestWall)
                    {
                        slots = new List<int>(groupGenerator.PlacementOptions(row,groupGenerator));
                        cachedRow = level.layoutManager.LatestWall;
                    }
                    if (slots != null && slots.Count > 0)
                    {
                        // Each placement puts at least one enemy and at most a third of the lanes,
                        // e.g. 9 lanes allow up to 3. Each pick removes its lane, so a row never
                        // gets two enemies in the same lane.
                        int counter = Mathf.Clamp(RowOccupancy, 1, level.totalLanes / 3);
                        for (int i = counter; i > 0; i--)
                        {
                            int sel = 0;
                            if (slots.Count > 1)
                            {
                                // Next(Count + 1) returns 0..Count and the clamp folds the top
                                // value onto the last index, so with 4 slots indices 0 to 2 each
                                // have a 1 in 5 chance and index 3 has 2 in 5.
                                sel = Mathf.Clamp(rng.Next(slots.Count + 1), 0, (slots.Count - 1));
                            }
                            if (sel >= 0 && sel < slots.Count)
                            {
                                int[] lane = { slots[sel] };
                                slots.RemoveAt(sel);
                                // The count rises per enemy inside the row loop, so one row can
                                // carry the total past GroupSize; the while condition is only
                                // checked between frames.
                                curGroupSize++;
                                groupGenerator.PlaceEnemy(row, lane,true);
                            }
                        }
                    }
                }
            }
            yield return null;
        }
        // Reached when the group-size condition fails or the loop breaks, restoring the flag set
        // at the start.
        level.DisableEnemies = false;
        RaiseNotificationEnd(Player_GUI.NotificationType.Horde);
    }

}

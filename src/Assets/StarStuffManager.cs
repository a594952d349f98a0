/*
 * Spawns and recycles collectible ore along the rows of a generated level. UpdateOre is called row
 * by row: it deactivates ore far above the player and counts down a timer. When the timer runs
 * out, it lays out ore in the pattern chosen at the previous spawn, then rolls the next pattern
 * with DetermineOreType's weighted draw. Except for Field, a pattern is placed only at lane keys
 * where CheckPlacement finds no wall in any row the pattern covers. All ore comes from one pool
 * through SpawnOre. ChangeOre, subscribed to Player.OnAccelerationChange, sets the animator
 * trigger used for active and newly spawned ore.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class StarStuffManager : MonoBehaviour {
    /// <summary>
    /// Set by Init; gives UpdateOre, CleanupOre, CheckPlacement and SpawnOre the player, the wall
    /// layer and the ore parent, so Init must run before any of them.
    /// </summary>
    private BaseLevelManager level;

    [SerializeField]
    private StarStuffWeight[] weights;

    /// <summary>
    /// Ore patterns. Normal, Left, Right and the two Double types span five rows, the four Swerve
    /// types span eight, and Field scatters ore over several rows without wall checks.
    /// </summary>
    enum OreLaneType {
        Normal,
        DoubleLeft,
        DoubleRight,
        Left,
        Right,
        SwerveFarLeft,
        SwerveFarRight,
        SwerveBackLeft,
        SwerveBackRight,
        Field
    };

    [Serializable]
    class StarStuffWeight {
        public OreLaneType laneType;
        public BaseCavernGeneratorComponent.ModifieableStat weight;
        public int minLength;
        /// <summary>
        /// Weight at the given fall distance, taken from ModifieableStat.CalculatedValue with 0 as
        /// its first argument; DetermineOreType passes the player's DistanceFallen.
        /// </summary>
        public int CurWeight(float dist) {
            return weight.CalculatedValue(0, dist);
        }

        public override string ToString() {
            return laneType.ToString();
        }
    }

    //Diff sections
    [SerializeField]
    private int[] oreAmounts = new int[3] {3, 5, 9 };

    /// <summary>
    /// Bounds for the random draws of how many ore a Field spawn places in all and how many it puts
    /// in one row before stepping to the previous row.
    /// </summary>
    [SerializeField]
    private int oreFieldMin = 5;
    [SerializeField]
    private int oreFieldMax = 15;
    [SerializeField]
    private int oreFieldRowMin = 2;
    [SerializeField]
    private int oreFieldRowMax = 4;


    /// <summary>
    /// Ticks between spawns. UpdateOre takes 1 off oreTimer per qualifying call, so with 15 the
    /// spawn happens on the 16th call after a reset.
    /// </summary>
    [SerializeField]
    private float oreReset = 15;

    public float OreReset {
        get {
            return oreReset;
        }
        set {
            oreReset = value;
        }
    }
    /// <summary>
    /// While oreOverride is true, oreOverrideAmount replaces oreReset as the next countdown.
    /// </summary>
    public float oreOverrideAmount { get; set; }
    public bool oreOverride = false;

    private int oreLength;
    private int cachedOreLane;
    private int cachedOreAmount;
    private float oreTimer;
    /// <summary>
    /// Every ore created by SpawnOre; inactive entries are free for reuse. Entries leave only when
    /// the whole list is cleared.
    /// </summary>
    private List<Transform> orePool;
    [SerializeField]
    private Transform orePrefab;

    /// <summary>
    /// Ore more than this far above the player's y is deactivated. For example, with the player at
    /// y = -400, anything above y = -250 is recycled.
    /// </summary>
    public float recycleDist = 150.0f;

    /// <summary>
    /// Pattern used at the next spawn. It is rolled one spawn ahead and starts at Normal, so the
    /// first spawn is always Normal.
    /// </summary>
    private OreLaneType currentLaneType;

    /// <summary>
    /// Animator trigger applied to ore when it is spawned or reused; ChangeOre updates it.
    /// </summary>
    private string currentOreTrigger = "ToOre1";

    public List<Transform> OrePool {
        get {
            return orePool;
        }
    }
    // Use this for initialization
    void Awake() {
        // Starting the countdown full makes the first spawn wait oreReset ticks.
        oreTimer = oreReset;
        oreLength = 5;
        cachedOreLane = 3;//Determined by middle lane
        cachedOreAmount = oreLength;
        currentLaneType = OreLaneType.Normal;
        // Each += here and in Init adds one more handler, and each -= in OnDestroy, OnDisable or
        // ResetEvents removes one. ChangeOre runs once per subscription still held.
        Player.OnAccelerationChange += ChangeOre;
        orePool = new List<Transform>();
    }


    private void OnDestroy() {
        Player.OnAccelerationChange -= ChangeOre;
    }

    /// <summary>
    /// Removing a handler that is not subscribed has no effect, so this is harmless after
    /// ResetEvents or OnDestroy.
    /// </summary>
    void OnDisable() {
        Player.OnAccelerationChange -= ChangeOre;
    }

    /// <summary>
    /// Drops the acceleration subscription and forgets the pooled ore; the ore GameObjects
    /// themselves are not destroyed here.
    /// </summary>
    public void ResetEvents() {
        Player.OnAccelerationChange -= ChangeOre;
        if (orePool != null) {
            orePool.Clear();
        }
    }

    /// <summary>
    /// Binds the level, starts a fresh empty pool and subscribes ChangeOre. Ore created before this
    /// call is no longer tracked for reuse or recycling.
    /// </summary>
    public void Init(BaseLevelManager _level) {
        level = _level;

        if (orePool != null) {
            orePool.Clear();
        }

        orePool = new List<Transform>();
        Player.OnAccelerationChange += ChangeOre;
    }

    /// <summary>
    /// Deactivates active ore lying more than recycleDist above the player, which returns it to the
    /// pool.
    /// </summary>
    public void CleanupOre() {
        for (int i = 0; i < orePool.Count; i++) {
            if (orePool[i].gameObject.activeInHierarchy) {
                if (orePool[i].transform.position.y > recycleDist + level.Player.transform.position.y) {
                    orePool[i].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Weighted draw over weights at the player's current fall distance. Example: weights Normal 4,
    /// Left 1, Right 1 give a total of 6; a roll of 5 passes the running sums 4 and then 5, so Left
    /// is chosen. If no running sum reaches the roll, Normal is returned.
    /// </summary>
    private OreLaneType DetermineOreType() {
        //Calculation is as follows: Calculate the sum of the weights. Then roll a die from 1 to the sum.
        //   Weights:   4 1 1 0
        //   Roll:      1 2 3 4
        //Therefore, 4 is most likely to be rolled.

        //Calculage sum of weights
        int totalVal = 0;
        float dist = UtilityManager.GetPlayer().DistanceFallen;
        OreLaneType retVal = OreLaneType.Normal;
        foreach (StarStuffWeight weight in weights) {
            totalVal += weight.CurWeight(dist);
        }
        //Roll a die
        int rand = UtilityManager.rand.Next(1, totalVal + 1);

        //Get OreLaneType that has been rolled.
        totalVal = 0;
        // The second pass uses the same dist as the first, so its running sums match the total the
        // roll was drawn from.
        foreach (StarStuffWeight weight in weights) {
            totalVal += weight.CurWeight(dist);
            if (totalVal >= rand) {
                retVal = weight.laneType;
                break;
            }
        }


        return retVal;
    }

    /// <summary>
    /// Called once per level row. While the row's y is above -50 it returns at once, which also
    /// pauses the countdown and recycling.
    /// </summary>
    public void UpdateOre(LevelRow curRow) {
        //Literally no point adding ore if the player isn't near it
        if (curRow.RowYPos > -50f) return;
        // Same recycling pass as CleanupOre.
        for (int i = 0; i < orePool.Count; i++) {
            if (orePool[i].gameObject.activeInHierarchy) {
                if (orePool[i].transform.position.y > recycleDist + level.Player.transform.position.y) {
                    orePool[i].gameObject.SetActive(false);
                }
            }
        }

        // Spawn once the countdown reaches zero; otherwise one tick is taken off below.
        if (oreTimer <= 0) {
            List<int> validRows = new List<int>();

            // Rolled now but used at the next spawn; this spawn uses currentLaneType.
            OreLaneType nextLaneType = DetermineOreType();
            int laneRow = 0;

            if (currentLaneType == OreLaneType.Field) {//If we are in an ore field, spawn a bunch of ore in a somewhat even spread
                Transform oreTrans;
                Vector3 orePos = Vector3.zero;
                // Total ore in the field, and the quota for one row before stepping to the
                // previous row.
                int oreAmount = UtilityManager.rand.Next(oreFieldMin, oreFieldMax);
                int oreRows = UtilityManager.rand.Next(oreFieldRowMin, oreFieldRowMax);
                int curRowCount = 0;
                LevelRow row = curRow;
                // Candidates are the current row's block coordinates. Each used position is
                // removed, so no two ore in a row share a spot.
                List<Vector3> blockList = new List<Vector3>(row.RowBlockCors.Values);
                for (int i = 0; i < oreAmount; i++) {
                    // Step back one row once this row's quota is filled or it has no positions
                    // left; the quota is re-rolled for each new row.
                    if (curRowCount >= oreRows || blockList.Count == 0) {
                        curRowCount = 0;
                        oreRows = UtilityManager.rand.Next(oreFieldRowMin, oreFieldRowMax);
                        row = row.PreviousRow;
                        blockList.Clear();
                        blockList.AddRange(row.RowBlockCors.Values);
                    }

                    // Field ore keeps the stored block coordinate, including its z, while the lane
                    // patterns set z to 2.
                    orePos = blockList[UtilityManager.rand.Next(blockList.Count)];
                    oreTrans = SpawnOre();
                    oreTrans.transform.position = orePos;
                    blockList.Remove(orePos);//Lul...I remove a Vector3 from a list of Vector3's. This is definitely not a hack.
                    curRowCount++;
                }
            }
            else {
                // Collect every lane key of this row where the whole pattern fits.
                foreach (int pos in curRow.RowBlockCors.Keys) {
                    if (CheckPlacement(curRow, currentLaneType, pos)) {
                        validRows.Add(pos);
                    }
                }

                // If no key fits, nothing spawns, but the timer still resets and the next pattern
                // still takes over.
                if (validRows.Count > 0) {//If there is at least one spot to place a possible ore lane
                    Transform oreTrans;
                    Vector3 orePos = Vector3.zero;
                    // One fitting key chosen at random; every row of the pattern uses this key.
                    laneRow = validRows[UtilityManager.rand.Next(0, validRows.Count)];
                    LevelRow curBlockRow;
                    // This local length is raised to 8 by the Swerve cases and is separate from
                    // the oreLength field.
                    int oreLength = 5;
                    switch (currentLaneType) {
                        case OreLaneType.Normal:
                        default:
                            for (int i = 0; i < oreLength; i++) {
                                // Row i is reached from the current row through GetRowAncestor,
                                // and z is fixed at 2.
                                curBlockRow = BaseLevelManager.GetRowAncestor(curRow, i);
                                orePos = new Vector3(curBlockRow.RowBlockCors[laneRow].x, curBlockRow.RowBlockCors[laneRow].y, 2);

                                oreTrans = SpawnOre();
                                oreTrans.transform.position = orePos;
                            }
                            break;
                        case OreLaneType.DoubleLeft:
                        case OreLaneType.DoubleRight:
                            // DoubleLeft pairs the lane with key laneRow - 1, DoubleRight with
                            // laneRow + 1. For example, laneRow 3 with DoubleLeft fills keys 3 and
                            // 2 in each of five rows, ten ore in all.
                            int dubDir = 1;
                            if (currentLaneType == OreLaneType.DoubleLeft) {
                                dubDir = -1;
                            }
                            Vector3 orePos2 = Vector3.zero;


                            for (int i = 0; i < oreLength; i++) {
                                curBlockRow = BaseLevelManager.GetRowAncestor(curRow, i);
                                orePos = new Vector3(curBlockRow.RowBlockCors[laneRow].x, curBlockRow.RowBlockCors[laneRow].y, 2);
                                orePos2 = new Vector3(curBlockRow.RowBlockCors[laneRow + dubDir].x, curBlockRow.RowBlockCors[laneRow + dubDir].y, 2);

                                oreTrans = SpawnOre();
                                oreTrans.transform.position = orePos;

                                oreTrans = SpawnOre();
                                oreTrans.transform.position = orePos2;

                            }
                            break;
                        case OreLaneType.Left:
                        case OreLaneType.Right:
                            for (int i = 0; i < oreLength; i++) {
                                curBlockRow = BaseLevelManager.GetRowAncestor(curRow, i);
                                orePos = new Vector3(curBlockRow.RowBlockCors[laneRow].x, curBlockRow.RowBlockCors[laneRow].y, 2);


                                // Offset by row index: rows 0 and 1 stay in the lane, row 2 shifts
                                // 2 units and rows 3 and 4 shift 4 units; Left is negative, Right
                                // positive.
                                if (currentLaneType == OreLaneType.Left) {
                                    if (i > 2) {
                                        orePos.x -= 4;
                                    }
                                    else if (i > 1) {
                                        orePos.x -= 2;
                                    }
                                }
                                else {
                                    if (i > 2) {
                                        orePos.x += 4;
                                    }
                                    else if (i > 1) {
                                        orePos.x += 2;
                                    }
                                }


                                oreTrans = SpawnOre();
                                oreTrans.transform.position = orePos;



                            }
                            break;
                        case OreLaneType.SwerveFarLeft:
                        case OreLaneType.SwerveFarRight:
                            // Eight rows with offsets 0, 0, 2, 4, 4, 2, 0, 0 for i = 0 to 7,
                            // negative for the Left variant. The first test catches i = 2 and 5,
                            // and the second then catches i = 3 and 4.
                            oreLength = 8;

                            for (int i = 0; i < oreLength; i++) {
                                curBlockRow = BaseLevelManager.GetRowAncestor(curRow, i);
                                orePos = new Vector3(curBlockRow.RowBlockCors[laneRow].x, curBlockRow.RowBlockCors[laneRow].y, 2);


                                if (currentLaneType == OreLaneType.SwerveFarLeft) {
                                    if ((i > 1 && i < 3) || (i > 4 && i < 6)) {
                                        orePos.x -= 2;
                                    }
                                    else if (i > 2 && i < 6) {
                                        orePos.x -= 4;
                                    }
                                }
                                else {
                                    if ((i > 1 && i < 3) || (i > 4 && i < 6)) {
                                        orePos.x += 2;
                                    }
                                    else if (i > 2 && i < 6) {
                                        orePos.x += 4;
                                    }
                                }


                                oreTrans = SpawnOre();
                                oreTrans.transform.position = orePos;



                            }
                            break;
                        case OreLaneType.SwerveBackLeft:
                        case OreLaneType.SwerveBackRight:
                            // Same eight-row offset profile as the SwerveFar cases.
                            oreLength = 8;

                            for (int i = 0; i < oreLength; i++) {
                                curBlockRow = BaseLevelManager.GetRowAncestor(curRow, i);
                                orePos = new Vector3(curBlockRow.RowBlockCors[laneRow].x, curBlockRow.RowBlockCors[laneRow].y, 2);


                                if (currentLaneType == OreLaneType.SwerveBackLeft) {
                                    if ((i > 1 && i < 3) || (i > 4 && i < 6)) {
                                        orePos.x -= 2;
                                    }
                                    else if (i > 2 && i < 6) {
                                        orePos.x -= 4;
                                    }
                                }
                                else {
                                    if ((i > 1 && i < 3) || (i > 4 && i < 6)) {
                                        orePos.x += 2;
                                    }
                                    else if (i > 2 && i < 6) {
                                        orePos.x += 4;
                                    }
                                }


                                oreTrans = SpawnOre();
                                oreTrans.transform.position = orePos;



                            }
                            break;
                    }

                }
            }
            // The countdown resets after every spawn attempt, whether or not any ore was placed.
            if (oreOverride) {
                oreTimer = oreOverrideAmount;
            }
            else {
                oreTimer = oreReset;
            }


            // The pattern rolled above becomes the one for the next spawn.
            currentLaneType = nextLaneType;


        }
        else {
            // One tick per qualifying UpdateOre call, not per unit of time.
            oreTimer -= 1;
        }
    }

    /// <summary>
    /// Returns true only if the start key exists in every row the pattern covers and a box of
    /// half-extent 1 around each ore position overlaps nothing on level.WallLayer. The first
    /// failing row ends the check. UtilityManager.DrawSquare marks the failing position in red and
    /// each passing one in green, with 10 as its last argument.
    /// </summary>
    private bool CheckPlacement(LevelRow _curRow, OreLaneType _type, int _startPos) {
        Transform oreTrans;
        LevelRow curBlockRow;
        Vector3 orePos = Vector3.zero;
        Vector3 boxSize = new Vector3(1, 1, 0);
        List<int> validRows = new List<int>();
        int oreLength = 5;
        bool canPlace = true;
        switch (_type) {
            case OreLaneType.Normal:
            default:

                for (int i = 0; i < oreLength; i++) {
                    curBlockRow = BaseLevelManager.GetRowAncestor(_curRow, i);
                    if (!curBlockRow.RowBlockCors.ContainsKey(_startPos)) {
                        canPlace = false;
                        break;
                    }
                    else {
                        orePos = new Vector3(curBlockRow.RowBlockCors[_startPos].x, curBlockRow.RowBlockCors[_startPos].y, 2);
                        if (Physics2D.OverlapArea(orePos + boxSize, orePos - boxSize, level.WallLayer)) {
                            canPlace = false;
                            UtilityManager.DrawSquare(orePos + boxSize, orePos - boxSize, Color.red, 10f);
                            break;
                        }
                        else {
                            UtilityManager.DrawSquare(orePos + boxSize, orePos - boxSize, Color.green, 10f);
                        }
                    }
                }
                break;
            case OreLaneType.DoubleLeft:
            case OreLaneType.DoubleRight:
                int dubDir = 1;
                if (_type == OreLaneType.DoubleLeft) {
                    dubDir = -1;
                }
                Vector3 orePos2 = Vector3.zero;
                Vector3 boxSize2 = new Vector3(1, 1, 0);

                for (int i = 0; i < oreLength; i++) {
                    curBlockRow = BaseLevelManager.GetRowAncestor(_curRow, i);
                    // Both keys must exist and both positions are tested for walls, but only the
                    // first position's square is drawn.
                    if (!curBlockRow.RowBlockCors.ContainsKey(_startPos) || !curBlockRow.RowBlockCors.ContainsKey(_startPos + dubDir)) {
                        canPlace = false;
                        break;
                    }
                    else {
                        orePos = new Vector3(curBlockRow.RowBlockCors[_startPos].x, curBlockRow.RowBlockCors[_startPos].y, 2);
                        orePos2 = new Vector3(curBlockRow.RowBlockCors[_startPos + dubDir].x, curBlockRow.RowBlockCors[_startPos + dubDir].y, 2);
                        if (Physics2D.OverlapArea(orePos + boxSize, orePos - boxSize, level.WallLayer) ||
                            Physics2D.OverlapArea(orePos2 + boxSize2, orePos2 - boxSize2, level.WallLayer)) {
                            canPlace = false;
                            UtilityManager.DrawSquare(orePos + boxSize, orePos - boxSize, Color.red, 10f);
                            break;
                        }
                        else {
                            UtilityManager.DrawSquare(orePos + boxSize, orePos - boxSize, Color.green, 10f);
                        }

                    }
                }
                break;
            case OreLaneType.Left:
            case OreLaneType.Right:
                for (int i = 0; i < oreLength; i++) {
                    curBlockRow = BaseLevelManager.GetRowAncestor(_curRow, i);
                    if (!curBlockRow.RowBlockCors.ContainsKey(_startPos)) {
                        canPlace = false;
                        break;
                    }
                    else {
                        orePos = new Vector3(curBlockRow.RowBlockCors[_startPos].x, curBlockRow.RowBlockCors[_startPos].y, 2);


                        // These offsets match the spawn code, so the positions tested are the ones
                        // that will be filled.
                        if (_type == OreLaneType.Left) {
                            if (i > 2) {
                                orePos.x -= 4;
                            }
                            else if (i > 1) {
                                orePos.x -= 2;
                            }
                        }
                        else {
                            if (i > 2) {
                                orePos.x += 4;
                            }
                            else if (i > 1) {
                                orePos.x += 2;
                            }
                        }

                        if (Physics2D.OverlapArea(orePos + boxSize, orePos - boxSize, level.WallLayer)) {
                            canPlace = false;
                            UtilityManager.DrawSquare(orePos + boxSize, orePos - boxSize, Color.red, 10f);
                            break;
                        }
                        else {
                            UtilityManager.DrawSquare(orePos + boxSize, orePos - boxSize, Color.green, 10f);
                        }

                    }
                }
                break;
            case OreLaneType.SwerveFarLeft:
            case OreLaneType.SwerveFarRight:
                oreLength = 8;

                for (int i = 0; i < oreLength; i++) {
                    curBlockRow = BaseLevelManager.GetRowAncestor(_curRow, i);
                    if (!curBlockRow.RowBlockCors.ContainsKey(_startPos)) {
                        canPlace = false;
                        break;
                    }
                    else {
                        orePos = new Vector3(curBlockRow.RowBlockCors[_startPos].x, curBlockRow.RowBlockCors[_startPos].y, 2);


                        // The direction comes from currentLaneType. UpdateOre passes
                        // currentLaneType as _type, so it matches the direction used when
                        // spawning.
                        if (currentLaneType == OreLaneType.SwerveFarLeft) {
                            if ((i > 1 && i < 3) || (i > 4 && i < 6)) {
                                orePos.x -= 2;
                            }
                            else if (i > 2 && i < 6) {
                                orePos.x -= 4;
                            }
                        }
                        else {
                            if ((i > 1 && i < 3) || (i > 4 && i < 6)) {
                                orePos.x += 2;
                            }
                            else if (i > 2 && i < 6) {
                                orePos.x += 4;
                            }
                        }

                        if (Physics2D.OverlapArea(orePos + boxSize, orePos - boxSize, level.WallLayer)) {
                            canPlace = false;
                            UtilityManager.DrawSquare(orePos + boxSize, orePos - boxSize, Color.red, 10f);
                            break;
                        }
                        else {
                            UtilityManager.DrawSquare(orePos + boxSize, orePos - boxSize, Color.green, 10f);
                        }

                    }
                }
                break;
            case OreLaneType.SwerveBackLeft:
            case OreLaneType.SwerveBackRight:
                oreLength = 8;

                for (int i = 0; i < oreLength; i++) {
                    curBlockRow = BaseLevelManager.GetRowAncestor(_curRow, i);
                    if (!curBlockRow.RowBlockCors.ContainsKey(_startPos)) {
                        canPlace = false;
                        break;
                    }
                    else {
                        orePos = new Vector3(curBlockRow.RowBlockCors[_startPos].x, curBlockRow.RowBlockCors[_startPos].y, 2);


                        if (currentLaneType == OreLaneType.SwerveBackLeft) {
                            if ((i > 1 && i < 3) || (i > 4 && i < 6)) {
                                orePos.x -= 2;
                            }
                            else if (i > 2 && i < 6) {
                                orePos.x -= 4;
                            }
                        }
                        else {
                            if ((i > 1 && i < 3) || (i > 4 && i < 6)) {
                                orePos.x += 2;
                            }
                            else if (i > 2 && i < 6) {
                                orePos.x += 4;
                            }
                        }

                        if (Physics2D.OverlapArea(orePos + boxSize, orePos - boxSize, level.WallLayer)) {
                            canPlace = false;
                            UtilityManager.DrawSquare(orePos + boxSize, orePos - boxSize, Color.red, 10f);
                            break;
                        }
                        else {
                            UtilityManager.DrawSquare(orePos + boxSize, orePos - boxSize, Color.green, 10f);
                        }

                    }
                }
                break;
            case OreLaneType.Field:
                canPlace = true;//Nothing to check here really
                break;
        }


        return canPlace;
    }


    /// <summary>
    /// Returns the first inactive pooled ore, reactivated and given the current trigger. If every
    /// entry is active, it instantiates a new ore under level.levelOreParent and adds it to the
    /// pool. The caller sets the position.
    /// </summary>
    Transform SpawnOre() {
        for (int i = 0; i < orePool.Count; i++) {
            if (!orePool[i].gameObject.activeInHierarchy) {
                orePool[i].gameObject.SetActive(true);
                orePool[i].GetComponent<Animator>().SetTrigger(currentOreTrigger);
                return orePool[i];
            }
        }

        Transform ore = (Transform)Instantiate(orePrefab);
        ore.parent = level.levelOreParent.transform;
        ore.GetComponent<Animator>().SetTrigger(currentOreTrigger);


        orePool.Add(ore);

		// iTween.Init runs only for newly instantiated ore, and only if MagneticPersonality is
		// equipped at that moment; reused ore does not pass through here.
		if(level.Player.EquippedMod == Stash_ModName.MagneticPersonality){
			
			iTween.Init(ore.gameObject);
		}

        return ore;
    }
    /// <summary>
    /// Maps intensity 1 to ToOre1, 2 to ToOre2, and any other value, including 0 or negatives, to
    /// ToOre3. Active ore switches at once; inactive ore gets the new trigger when SpawnOre reuses
    /// it.
    /// </summary>
    public void ChangeOre(int oreIntensity) {
        if (oreIntensity == 1) {
            currentOreTrigger = "ToOre1";
        }
        else if (oreIntensity == 2) {
            currentOreTrigger = "ToOre2";
        }
        else {
            currentOreTrigger = "ToOre3";
        }

        foreach (Transform ore in orePool) {
            if (ore.gameObject.activeInHierarchy) {
                Animator an = ore.GetComponent<Animator>();
                if (an != null) {
                    an.SetTrigger(currentOreTrigger);
                }
            }
        }
    }
}

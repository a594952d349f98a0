/*
 * Places one kind of enemy from its prefab into level rows. Availability combines the base check,
 * a water requirement, a distance cooldown, a cap on active instances and an optional camera
 * position. EnemyManager calls GenerateEnemy, which gets slot indexes from the function chosen in
 * Init and passes them to PlaceEnemy. PlaceEnemy takes enemies from the pool, positions them and
 * resets the cooldown.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CavernEnemyGenerator : BaseCavernGeneratorComponent {

    private enum EnemyPlacementType {
        Wall,
        Flying,
        FlyingWallBuffer
    }

    protected CavernEnemySquad squad;

    [SerializeField] private float scaleX;
    [SerializeField] private float scaleY;

    [SerializeField] private CavernEnemy enemyPrefab;
    [SerializeField] private EnemyPlacementType placementType;
    [SerializeField] protected int maxPerRow;
    [SerializeField] protected ModifieableStat maxPlaceable;
    [SerializeField] protected ModifieableStat maxActive;

    [SerializeField] protected float enemyWrapperRotation = 0f;
    [SerializeField] protected float enemyBodyRotation = 0f;
    [SerializeField] private float initialFacing = 0f;
    [SerializeField] private float wallXAdjust;

    [SerializeField] private bool screenPositionPrereq;
    [SerializeField] private LevelCameraScript.TargetY requiredScreenPosition;

    public bool overrideFacing = false;
    public bool overrideFacingValue = false;

    private float cooldownTimer;

    public CavernEnemy EnemyPrefab { get { return enemyPrefab; } }
    public CavernEnemySquad Squad { get { return squad; } }
    public float ScaleX { get { return scaleX; } }
    public float ScaleY { get { return scaleY; } }
    public float InitialFacing { get { return initialFacing; } }
    public float EnemyWrapperRotation { get { return enemyWrapperRotation; } }
    public float WallXAdjust { get { return wallXAdjust; } }

    /// <summary>
    /// Yaw is initialFacing and roll the wrapper rotation; ground enemies facing right turn 180
    /// degrees further, so a facing of 0 becomes 180.
    /// </summary>
    public Quaternion InitialRotation(bool facingRight) {
        Quaternion final = Quaternion.Euler(0f, initialFacing, enemyWrapperRotation);

        if (facingRight && enemyPrefab.EnemyMovementType == EnemyMovementType.Ground)
            final = Quaternion.Euler(0f, initialFacing + 180f, enemyWrapperRotation);

        return final;
    }

    public int MaxActive {
        get {
            return maxActive.CalculatedValue(ActivationDistance, level.Player.DistanceFallen * level.blackHoleEnemyFreq);
        }
    }

    /// <summary>
    /// Random on every read, from 1 up to the stat's value, so two reads may differ.
    /// </summary>
    public int MaxPlaceable {
        get {
            return UnityEngine.Random.Range(1, maxPlaceable.CalculatedValue(ActivationDistance, level.Player.DistanceFallen * level.blackHoleEnemyFreq) + 1);
        }
    }

    /// <summary>
    /// A water spawner is refused when the biome has a current hazard that is not water and a
    /// permanent hazard that is not water; with no current hazard it passes. The cooldown must also
    /// have passed, fewer than MaxActive be active, and, if required, the camera be at the set
    /// position.
    /// </summary>
    public override bool Available {
        get {
            bool result = base.Available;

            if (enemyPrefab.waterSpawner && level.CurrentBiome.CurBiomeHazard != null && level.CurrentBiome.CurBiomeHazard.hazardType != BiomeHazardType.Water&& level.CurrentBiome.PermanentHazardType != BiomeHazardType.Water)
                result = false;

            if (result)
                if (cooldownTimer > level.Player.DistanceFallen * level.blackHoleEnemyFreq && level.enemyManager.ActiveEnemies(enemyPrefab.name) < MaxActive)
                    result = true;
                else
                    result = false;

            if (screenPositionPrereq && requiredScreenPosition != UtilityManager.GetCamera().CurY)
                result = false;

            return result;
        }
    }

    public void Awake() {
        squad = new CavernEnemySquad();
    }

    /// <summary>
    /// Chooses the slot function by placement type; it must be set before GenerateEnemy runs.
    /// </summary>
    public void Init(BaseLevelManager level) {
        base.Init(level);

        if (placementType == EnemyPlacementType.Flying)
            PlacementOptions = FlightPlacementOptions;
        else if (placementType == EnemyPlacementType.FlyingWallBuffer)
            PlacementOptions = FlightPlacementOptions_NoWall;
        else
            PlacementOptions = WallPlacementOptions;
    }

    public System.Func<LevelRow, CavernEnemyGenerator, int[]> PlacementOptions;

    /// <summary>
    /// True only when the row offers slots and at least one enemy was spawned.
    /// </summary>
    public bool GenerateEnemy(LevelRow row) {
        bool result = false;

        int[] options = PlacementOptions(row, this);

        if (options.Length > 0)
            if (PlaceEnemy(row, options).Length > 0)
                result = true;        

        return result;
    }   

    public CavernEnemy[] PlaceEnemy(LevelRow curRow, int[] slots, bool single = false) {
        CavernEnemy[] victims = new CavernEnemy[0];

        if (single) {
            victims = new CavernEnemy[1] { EnemyManager.SpawnEnemy(this) };
        }
        else
            victims = EnemyManager.SpawnEnemies(this);

        if (victims.Length == 0)
            return victims;

        Player player = level.Player;        
                
        Vector3 pos = Vector3.zero;
        int curOpt = 0;
        int curOffset = 0;

        int placeableInRow = maxPerRow;

        List<int> availableSlots = new List<int>(slots);

        for(int i = 0; i < victims.Length; i++) {
            // Each row takes at most maxPerRow enemies. The check runs before the decrement, so
            // with 2 the third enemy moves to the previous row and fetches fresh slots.
            if (placeableInRow-- <= 0 || slots.Length <= 0) {
                curRow = curRow.PreviousRow;
                placeableInRow = maxPerRow;
                slots = PlacementOptions(curRow, this);
                availableSlots = new List<int>(slots);
            }

            // Used slots leave availableSlots but the roll still spans slots.Length. So a roll
            // past the remaining count, or a row with no slots, leaves that enemy deactivated:
            // with 3 slots and 1 left, only a roll of 0 places it.
            int index = UtilityManager.rand.Next(0, slots.Length);
            index = Mathf.Clamp(index, 0, slots.Length - 1);

            if(index < availableSlots.Count && index >= 0) {
                curOpt = availableSlots[index];
                availableSlots.RemoveAt(index);
            


                bool dir = true;
                // A ground enemy on the right lane extent goes to the right edge plus wallXAdjust,
                // facing left; any other slot puts it at the left edge minus wallXAdjust, facing
                // right. Other movers sit at the slot's block coordinate.
                if (enemyPrefab.EnemyMovementType == EnemyMovementType.Ground) {
                    if (curOpt == curRow.RightLaneExtent) {
                        pos = curRow.GetRightEdge2() + new Vector3(wallXAdjust, 0f, 0f);
                        dir = false;
                    }
                    else {
                        pos = curRow.GetLeftEdge2() - new Vector3(wallXAdjust, 0f, 0f);
                        dir = true;
                    }
                }
                else {
                    pos = new Vector3(curRow.RowBlockCors[curOpt].x + curOffset, curRow.RowBlockCors[curOpt].y, 0f);
                }

                if (overrideFacing)
                    dir = overrideFacingValue;

                victims[i].Init(pos, this, InitialRotation(dir), dir);
            }
            else {
                victims[i].gameObject.SetActive(false);      
            }
        }

        // The next ready point is the scaled distance minus ActivationCooldown plus a random
        // variance: at -200 with cooldown 50 and no variance it is -250.
        cooldownTimer = player.DistanceFallen * level.blackHoleEnemyFreq - ActivationCooldown
            + UnityEngine.Random.Range(-ActivationVariance, ActivationVariance + 1);

        return victims;
    }

    /// <summary>
    /// The pursuit factor is added to the player's pursuers only on the enemy's first addition.
    /// </summary>
    public void AddToSquad(IMovingEntity enemy, Player.PlayerPursuitFactor pursuitIntensity) {
        if (!squad.Squadron.Contains(enemy)) {
            squad.Squadron.Add(enemy);     
                   
            level.Player.Pursuers.Add(pursuitIntensity);
        }
    }

    /// <summary>
    /// Removes the enemy and its pursuit factor independently; either may be absent.
    /// </summary>
    public void RemoveFromSquad(IMovingEntity enemy, Player.PlayerPursuitFactor pursuitIntensity) {
        if (squad.Squadron.Contains(enemy))
            squad.Squadron.Remove(enemy);

        if (level.Player.Pursuers.Contains(pursuitIntensity))
            level.Player.Pursuers.Remove(pursuitIntensity);
    }
}

/*
 * Runs a staged boss fight in a falling cavern level through five BossPhase objects: an intro, two
 * chase phases, a close encounter and a dying phase. Init wires each phase to the callbacks below.
 * Each phase's exit method names the next one, and the dying phase's exit returns null. In the
 * intro and chase phases, a background body fixed to the camera fires lasers into lanes of the
 * nearest row. In the close phase, a foreground body follows the player by way of pursuitOffset
 * and runs one tentacle or eye-laser attack at a time, guarded by attackInProgress and
 * attackState. Hits and gravity switches both go through OnGravityFlip, which cancels attacks and
 * re-arms them after startupDelay.
 */
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// Base EventBehaviour drives currentPhase. This class only picks the starting phase and supplies
/// the callbacks each phase calls.
/// </summary>
public class CavernBoss_LordLoki : CavernBossGenerator
{

    /// <summary>
    /// Instantiated by SetLokiBG and parented to the main camera, so it stays fixed on screen
    /// during the intro and chase phases.
    /// </summary>
    public Transform lokiPrefabBG;
    /// <summary>
    /// Instantiated by SetLokiFG when the close phase begins. It is also parented to the camera,
    /// and its local y is moved by PhaseClose_Update.
    /// </summary>
    public Transform lokiPrefabFG;
    [Header("General")]
    public int maxHealth = 6;
    /// <summary>
    /// Laser cooldowns are in seconds against Time.time. Obstacle cooldowns are in units of
    /// DistanceFallen times blackHoleHazardFreq.
    /// </summary>
    public float chase1LaserCooldown = 5;
    public float chase1ObstacleCooldown = 75;
    public float chase2LaserCooldown = 3;
    public float chase2ObstacleCooldown = 50;

    /// <summary>
    /// Lane count handed to the layout manager when the close phase begins.
    /// </summary>
    public int closeEncounterLanes = 14;
    /// <summary>
    /// Seconds before UnlockAttackFollowup clears attackInProgress and invincible, after a flip or
    /// at the start of the close phase.
    /// </summary>
    public float startupDelay = 1.0f;

    /// <summary>
    /// Set to 30 on each hit and to 0 when the close phase starts. Each frame PhaseClose_Update
    /// moves it toward +200 or -200, and it drives both the camera's y override and the foreground
    /// body's height.
    /// </summary>
    public float pursuitOffset = -10;
    /// <summary>
    /// Base pursuit rate from CurPursuitFactor. It is tripled while the player's acceleration
    /// multiplier is High.
    /// </summary>
    public float pursuiteFactor = 0.5f;
    public float boostFactor = 1.0f;
    public float superBoostFactor = 1.0f;
    public float brakeFactor = 3.0f;

    public float offsetAdjustRate = 0.5f;
    [Header("Random Bullet Pattern Values")]
    public float randomBulletsDuration = 3.0f;
    public float randomBulletsFireRate = 0.3f;
    public float randomBulletsCooldown = 2.0f;
    [Header("Alternating Bullet Pattern Values")]
    public float alternatingBulletsDuration = 3.0f;
    public float alternatingBulletsFireRate = 0.4f;
    public float alternatingBulletsCooldown = 2.0f;
    [Header("Fan Bullet Pattern Values")]
    public float fanningBulletsDuration = 3.0f;
    public float fanningBulletsFireRate = 0.4f;
    public float fanningBulletsCooldown = 2.0f;
    public float fanningBulletsMidWaveDelay = 1.0f;
    [Header("Arrow Bullet Pattern Values")]
    public float arrowBulletsDuration = 3.0f;
    public float arrowBulletsFireRate = 0.4f;
    public float arrowBulletsCooldown = 2.0f;
    public float arrowBulletsMidWaveDelay = 1.0f;
    [Header("Laser Eye Values")]
    public float laserEyeStartup = 0.2f;
    public float laserEyeCooldown = 2.0f;
    [Header("Camera Panning Values")]

    public float originalLokiPosition = -70;
    /// <summary>
    /// Offset limit used while the camera is flipped. The body only sinks once pursuitOffset
    /// reaches this value plus 20.
    /// </summary>
    public float maxPursuitRangeFlipped = 40;
    /// <summary>
    /// Offset limit used while unflipped. pursuitOffset is also reset to this value during flip
    /// recovery.
    /// </summary>
    public float maxPursuitRangeUnflipped = -30;

    private float lokiFGMoveSpeed = 0.05f;

    /// <summary>
    /// The ToString names of these values become the BossPhase names in Init.
    /// </summary>
    public enum LordLokiBehaviour
    {
        Intro,
        Chase1,
        Chase2,
        Close,
        Dying}

    public enum LordLokiState
    {
        Idle,
        LaserSweep,
        LaserFlurry,
    }

    [SerializeField]
    [Header("Boss Phases")]
    private BossPhase introPhase;
    [SerializeField]
    private BossPhase chasePhase1;
    [SerializeField]
    private BossPhase chasePhase2;
    [SerializeField]
    private BossPhase closePhase;
    [SerializeField]
    private BossPhase dyingPhase;
    //intro Values
    [Header("Intro Phase Variables")]

    public float introLength = 0;

    [Header("Custom Generators")]
    private Transform bodyBG;
    private SkeletonAnimation skeletonBG;
    private Transform bodyFG;
    private SkeletonAnimation skeletonFG;
    private Player player;

    private LordLokiState currentStateFG = LordLokiState.Idle;

    //chase1 Values
    [Header("Chase Laser Values")]
    public Transform laserPrefab;
    /// <summary>
    /// Keyed by lane and recreated empty in SetLokiBG. Entries whose object is no longer active are
    /// dropped in TriggerDistantLaserAttack.
    /// </summary>
    private Dictionary<int, Transform> activeLaserStrikes;

    [Header("Phase 1 Chase Variables")]
    public float initialChaseLength = 0;
    public float initialChasePusherCooldown = 0;
    public float initialChaseLaserCooldown = 0;
    public float initialChasePortalCooldown = 0;

    public List<CavernObstacle> phase1Obstacles;
    /// <summary>
    /// Time.time deadline for the next distant laser. Its starting value of 0 means the first chase
    /// update fires at once.
    /// </summary>
    private float laserCounter;
    /// <summary>
    /// Compared against DistanceFallen times blackHoleHazardFreq; an obstacle spawns when that
    /// product drops below it.
    /// </summary>
    private float obstacleCounter;


    //chase2 Values
    [Header("Phase 2 Chase Variables")]
    public float advancedChaseLength = 0;
    public List<CavernObstacle> phase2Obstacles;
    public List<CavernEnemyGenerator> phase2Enemies;

    private float enemyCounter;
    /// <summary>
    /// Distance mark that ends the current distance-limited phase. Each enter method sets it to
    /// DistanceFallen minus that phase's length.
    /// </summary>
    private float phaseLengthCounter;

    //close Values
    [SerializeField]
    [Header("Close Phase Variables")]
    private Biome closeEncounterBiome;

    /// <summary>
    /// Gravity-switch objects under the foreground body, hidden when the close phase exits.
    /// </summary>
    private GameObject portalWrapper;
    /// <summary>
    /// Holds the tentacle placement points. PhaseClose_Update recentres it on the middle lane every
    /// frame.
    /// </summary>
    private Transform tentacleWrapper;

    //Loki Attack-State Values
    private LokiAttackState attackState = LokiAttackState.Idle;
    private enum LokiAttackState
    {
        Idle,
        Bullet_Random,
        Bullet_Fan,
        Bullet_Alternate,
        Bullet_Arrow,
        Laser_Far,
        Laser_Close,

    }

    public float idleDelay;

    public List<CavernObstacle> phaseCloseObstaclesFlipped;
    public List<CavernObstacle> phaseCloseObstaclesUnflipped;

    public Transform tentacleShooterPrefab;
    /// <summary>
    /// Refilled in SetLokiFG with the children of "Tentacle Options" in hierarchy order. The fan
    /// and arrow patterns depend on that order, and ArrowTentacleLasers reads up to index 10, so it
    /// needs at least 11 entries.
    /// </summary>
    public List<Transform> tentaclePlacementOptions;

    //close-laserSweep Values
    private Transform lokiFGLaser;
    /// <summary>
    /// Its "Prepping" and "Firing" bools drive the close eye laser. RegisterHit,
    /// StopAttackCoroutines and both sweep coroutines set them.
    /// </summary>
    private Animator lokiFGLaserAnim;
    private LaserDir laserDir;
    private enum LaserDir
    {
        Idle,
        Left,
        Right,
    }

    public bool disableOffsetAdj = false;
    private float idleCounter;
    /// <summary>
    /// While true, PhaseClose_Update starts no new attack. It is set by each attack and by
    /// OnGravityFlip, and cleared when an attack ends or by UnlockAttackFollowup.
    /// </summary>
    private bool attackInProgress;
    /// <summary>
    /// Set by OnGravityFlip. The next close-phase update resets pursuitOffset and, when unflipped,
    /// eases the body back to its resting height before clearing the flag.
    /// </summary>
    private bool flipRecovery;
    private Vector3 targetPosition;
    /// <summary>
    /// Lane shift added to the centre lane when placing the tentacle wrapper.
    /// </summary>
    public int adjust;


    /// <summary>
    /// Passed to Spine with ToString, so each name must match an animation in the foreground
    /// skeleton.
    /// </summary>
    public enum LordLokiFGAnimationNames
    {
        Idle,
        Idle_Bottom,
        Idle_Top,
        Hurt,
        Laser_LtoR,
        Laser_MtoL,
        Laser_MtoR,
        Laser_RtoL,
        Bullet_Shoot, }

    /// <summary>
    /// Passed to Spine with ToString, so each name must match an animation in the background
    /// skeleton.
    /// </summary>
    public enum LordLokiBGAnimationNames
    {
        Start,
        Idle,
        Laser_L,
        Laser_M,
        Laser_R, }

    //outtro Values
    [Header("Outro Values")]
    public float phaseDyingLength = 0;
    /// <summary>
    /// Holds the ore reset value that PhaseDying_Enter replaces, so that PhaseDying_Exit can
    /// restore it.
    /// </summary>
    private float standardOreFrequency;

    /// <summary>
    /// Hard-coded clip lengths in seconds. They time the Invoke calls that return the background to
    /// Idle, so they must follow any change to the animations. Names not listed give 0.
    /// </summary>
    private float ReturnAnimationDuration(LordLokiBGAnimationNames _name)
    {
        switch (_name)
        {
            case LordLokiBGAnimationNames.Idle:
                return 4.333f;
            case LordLokiBGAnimationNames.Start:
                return 2.667f;
            case LordLokiBGAnimationNames.Laser_L:
            case LordLokiBGAnimationNames.Laser_M:
            case LordLokiBGAnimationNames.Laser_R:
                return 1.5f;
            default:
                return 0f;
        }
    }
    /// <summary>
    /// Every sweep and idle clip is timed at 3.733 s and Hurt at 0.333 s. Both eye-laser coroutines
    /// size their firing window from these values.
    /// </summary>
    private float ReturnAnimationDuration(LordLokiFGAnimationNames _name)
    {
        switch (_name)
        {
            case LordLokiFGAnimationNames.Bullet_Shoot:
            case LordLokiFGAnimationNames.Idle:
            case LordLokiFGAnimationNames.Idle_Bottom:
            case LordLokiFGAnimationNames.Idle_Top:
            case LordLokiFGAnimationNames.Laser_LtoR:
            case LordLokiFGAnimationNames.Laser_MtoL:
            case LordLokiFGAnimationNames.Laser_MtoR:
            case LordLokiFGAnimationNames.Laser_RtoL:
                return 3.733f;
            case LordLokiFGAnimationNames.Hurt:
                return 0.333f;
            default:
                return 0f;
        }
    }


    public override ShopItem_Map HomePlanet
    {
        get { return ShopItem_Map.LokiMap; }
    }

    /// <summary>
    /// currentHealth is set after base.Awake, so the boss starts each fight with maxHealth.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        currentHealth = maxHealth;
    }
    /// <summary>
    /// Sets the starting phase before handing control to the base phase loop.
    /// </summary>
    protected override IEnumerator EventBehaviour()
    {
        currentPhase = introPhase;
        return base.EventBehaviour();
    }
    protected override void InitialPlacement()
    {
    }

    /// <summary>
    /// Places the background body at the camera origin and plays Start once. After Start's 2.667 s,
    /// LokiBGStartupFollowup switches it to a looping Idle.
    /// </summary>
    private void SetLokiBG()
    {
        bodyBG = Instantiate(lokiPrefabBG) as Transform;
        bodyBG.parent = Camera.main.transform;
        bodyBG.localPosition = Vector3.zero;
        skeletonBG = bodyBG.GetComponent<SkeletonAnimation>();
        SetSkeletonAnimation(LordLokiBGAnimationNames.Start.ToString(), true, false);
        // Created here, before any chase phase can call TriggerDistantLaserAttack, which reads it.
        activeLaserStrikes = new Dictionary<int, Transform>();
        Invoke("LokiBGStartupFollowup", ReturnAnimationDuration(LordLokiBGAnimationNames.Start));
    }
    private void LokiBGStartupFollowup()
    {
        SetSkeletonAnimation(LordLokiBGAnimationNames.Idle.ToString(), true);

    }

    /// <summary>
    /// The local y of -70 matches the default originalLokiPosition, so the body starts at rest.
    /// </summary>
    private void SetLokiFG()
    {
        bodyFG = Instantiate(lokiPrefabFG) as Transform;
        bodyFG.parent = Camera.main.transform;
        bodyFG.localPosition = new Vector3(-4, -70, 0);
        bodyFG.localRotation = Quaternion.identity;
        skeletonFG = bodyFG.GetComponent<SkeletonAnimation>();
        // Links the CavernBoss component on the prefab back to this generator.
        CavernBoss boss = bodyFG.GetComponent<CavernBoss>();
        boss.Init(this);
        // Each child of this object becomes one tentacle firing point, in hierarchy order.
        Transform option = bodyFG.FindChild("Tentacle Options");
        option.localPosition = new Vector3(0, 2.5f, 0);
        if (option != null)
        {
            tentacleWrapper = option;
            tentaclePlacementOptions = new List<Transform>();
            foreach (Transform child in option)
            {
                tentaclePlacementOptions.Add(child);
            }

        }
        // The eye-laser Animator is cached here and used by every later laser call.
        lokiFGLaser = UtilityManager.FindInChildren(bodyFG.gameObject, "Lord Loki Laser Close").transform;
        if (lokiFGLaser != null)
        {
            lokiFGLaserAnim = lokiFGLaser.GetComponent<Animator>();
        }

        portalWrapper = UtilityManager.FindInChildren(bodyFG.gameObject, "Gravity Switches");
    }


    /// <summary>
    /// Sets the animation and loop flag on the chosen skeleton, then calls Reset so the skeleton is
    /// rebuilt with the new settings. RegisterHit relies on the same Reset to apply a new skin.
    /// </summary>
    private void SetSkeletonAnimation(string animationName, bool isBG, bool loop = true)
    {
        if (isBG)
        {
            skeletonBG.AnimationName = animationName;
            skeletonBG.loop = loop;
            skeletonBG.Reset();
        }
        else
        {
            skeletonFG.AnimationName = animationName;
            skeletonFG.loop = loop;
            skeletonFG.Reset();
        }

    }

    /// <summary>
    /// Initialises every child obstacle and enemy generator, including inactive ones because of the
    /// true argument, then wires each phase. The intro and close phases pass a coroutine transition
    /// where the chase and dying phases pass a plain enter method.
    /// </summary>
    public override void Init(BaseLevelManager _level)
    {
        base.Init(_level);
        player = level.Player;
        CavernObstacle[] obstacles = GetComponentsInChildren<CavernObstacle>(true);
        for (int i = 0; i < obstacles.Length; i++)
        {
            obstacles[i].Init(level);
        }
        CavernEnemyGenerator[] enemies = GetComponentsInChildren<CavernEnemyGenerator>(true);
        for (int i = 0; i < enemies.Length; i++)
        {
            enemies[i].Init(level);
        }
        closeEncounterBiome.Init(_level);
        introPhase.Init(LordLokiBehaviour.Intro.ToString(), PhaseIntro_ExitTrigger, null, PhaseIntro_EnterTransition, null, PhaseIntro_Exit, null);

        chasePhase1.Init(
            LordLokiBehaviour.Chase1.ToString(), PhaseChase1_ExitTrigger, PhaseChase1_Enter, null, PhaseChase1_Update,
            PhaseChase1_Exit, null);
        chasePhase2.Init(
            LordLokiBehaviour.Chase2.ToString(), PhaseChase2_ExitTrigger, PhaseChase2_Enter, null, PhaseChase2_Update,
            PhaseChase2_Exit, null);

        closePhase.Init(
            LordLokiBehaviour.Close.ToString(), PhaseClose_ExitTrigger, null, PhaseClose_EnterTransition,
            PhaseClose_Update, PhaseClose_Exit, null);
        dyingPhase.Init(
            LordLokiBehaviour.Dying.ToString(), PhaseDying_ExitTrigger, PhaseDying_Enter, null, null, PhaseDying_Exit,
            null);
    }

    /// <summary>
    /// A hit is ignored while invincible. Invincibility is lifted by UnlockAttackFollowup, which
    /// OnGravityFlip schedules after startupDelay. Example with maxHealth 6: after the third hit
    /// health is 3, giving skin "1 Hit"; at 2 the skin is "3 Hits", and at 1 it is "5 Hits".
    /// </summary>
    public override void RegisterHit()
    {
        if (invincible)
        {
            return;
        }
        invincible = true;
        currentHealth--;
        attackInProgress = false;
        lokiFGLaserAnim.SetBool("Prepping", false);
        lokiFGLaserAnim.SetBool("Firing", false);
        if (currentHealth <= 1)
        {
            skeletonFG.initialSkinName = "5 Hits";
        }
        else if (currentHealth <= 2)
        {
            skeletonFG.initialSkinName = "3 Hits";
        }
        else if (currentHealth <= 3)
        {
            skeletonFG.initialSkinName = "1 Hit";
        }
        else
        {
            skeletonFG.initialSkinName = "0 Hits";
        }
        skeletonFG.Reset();
        // Puts the boss ahead of the player. The camera flip and OnGravityFlip then cancel attacks
        // and give the player a super boost.
        pursuitOffset = 30;
        LevelCameraScript.instance.TriggerCameraFlip(false, true);
        OnGravityFlip();
        hitMeter++;

    }

    /// <summary>
    /// Finds the row nearest the player's fall distance among the active wall's rows, and takes
    /// that row's block keys as candidate lanes.
    /// </summary>
    private void TriggerDistantLaserAttack()
    {
        LevelRow levelRow = UtilityManager.GetNearestRow(level.Player.DistanceFallen, level.layoutManager.ActiveWall.ToArray());
        List<int> rowLanes = new List<int>(levelRow.RowBlockCors.Keys);
        if (activeLaserStrikes.Count > 0)
        {
            foreach (int lane in activeLaserStrikes.Keys)
            {
                if (activeLaserStrikes.ContainsKey(rowLanes[lane]))
                {
                    rowLanes.Remove(lane);

                }

                // If not is still visible, just remove from activelist and dont delete
                if (!activeLaserStrikes[lane].gameObject.activeInHierarchy)
                {
                    activeLaserStrikes.Remove(lane);

                }

            }

        }
        // randomPosition picks both the lane slot and the left, middle or right background clip,
        // so the animation lines up with the strike. Example in chase 1 with randomPosition 1: the
        // lane is LaneOffset + 5, Laser_M plays, and Idle returns after 1.5 s.
        if (rowLanes.Count > 0)
        {
            int[] placementLaneOptions = new int[3];
            int playerPosition;
            int randomPosition = UtilityManager.rand.Next(0, placementLaneOptions.Length);
            if (currentPhase == chasePhase1)
            {
                placementLaneOptions[0] = 2;
                placementLaneOptions[1] = 5;
                placementLaneOptions[2] = 8;
                playerPosition = level.LaneOffset + placementLaneOptions[randomPosition];
            }
            else if (currentPhase == chasePhase2)
            {
                placementLaneOptions[0] = 1;
                placementLaneOptions[1] = 3;
                placementLaneOptions[2] = 5;
                playerPosition = level.LaneOffset + placementLaneOptions[randomPosition];
            }
            else
            {
                // Outside the chase phases the lane comes from the row's own random choice among
                // the candidate lanes.
                playerPosition = level.LaneOffset + levelRow.RandomLane(rowLanes.ToArray());
                
            }
            if (randomPosition == 0)
            {
                SetSkeletonAnimation(LordLokiBGAnimationNames.Laser_L.ToString(), true, false);
                Invoke("DelayedDistantIdle", ReturnAnimationDuration(LordLokiBGAnimationNames.Laser_L));
            }
            else if (randomPosition == 1)
            {
                SetSkeletonAnimation(LordLokiBGAnimationNames.Laser_M.ToString(), true, false);
                Invoke("DelayedDistantIdle", ReturnAnimationDuration(LordLokiBGAnimationNames.Laser_M));
            }
            else
            {
                SetSkeletonAnimation(LordLokiBGAnimationNames.Laser_R.ToString(), true, false);
                Invoke("DelayedDistantIdle", ReturnAnimationDuration(LordLokiBGAnimationNames.Laser_R));
            }
            // No laser spawns when the row has no block at the chosen lane; the animation still
            // plays.
            if (levelRow.RowBlockCors.ContainsKey(playerPosition))
            {
                Transform laser = ObstacleManager.SpawnObstacle("Lokis Kickass Laser!", levelRow.RowBlockCors[playerPosition] , laserPrefab, true);
                // In chase 2 the laser is moved 2 units along x and widened to scale 3 by 2.
                // Otherwise it keeps unit width and depth.
                if (currentPhase == chasePhase2)
                {
                    Vector3 pos = laser.position;
                    pos.x += 2;
                    laser.position = pos;
                    laser.localScale = new Vector3(3, laser.localScale.y, 2);
                }
                else
                {
                    laser.localScale = new Vector3(1, laser.localScale.y, 1);
                }
            }

        }
    }
    private void DelayedDistantIdle()
    {
        SetSkeletonAnimation(LordLokiBGAnimationNames.Idle.ToString(), true);

    }
    /// <summary>
    /// Sets phaseLengthCounter before waiting, so the intro length counts from the start of the
    /// transition. It then shifts to the boss biome with a 7-lane layout. The camera moves to Top
    /// and the background body spawns only once the orthographic size has shrunk to 7.
    /// </summary>
    private IEnumerator PhaseIntro_EnterTransition()
    {
        level.MainCamera.TriggerCameraYSpeedOverride(0.1f);
        level.MainCamera.CurY = LevelCameraScript.TargetY.Mid;
        phaseLengthCounter = level.Player.DistanceFallen - introLength;

        biomeTransitioner.Setup(new CavernEvent_BiomeShift.BiomeShiftConfig(true, BiomeType.NULL, true), level.BossBiome, false);

        level.layoutManager.DetermineLayout(biomeResizer,
               new CavernLayout.LayoutConfig(7, true, false, false));
       
        while (Camera.main.orthographicSize > 7)
        {
            yield return null;

        }
        level.MainCamera.CurY = LevelCameraScript.TargetY.Top;
        SetLokiBG();

    }
    /// <summary>
    /// True once the player has fallen introLength past the mark set in the transition.
    /// </summary>
    private bool PhaseIntro_ExitTrigger()
    {
        if (level.Player.DistanceFallen < phaseLengthCounter)
        {
            return true;
        }
        return false;
    }

    private BossPhase PhaseIntro_Exit()
    {
        return chasePhase1;
    }

    /// <summary>
    /// Starts this phase's distance window and widens the layout to 9 lanes.
    /// </summary>
    private void PhaseChase1_Enter()
    {
        phaseLengthCounter = level.Player.DistanceFallen - initialChaseLength;
        level.layoutManager.DetermineLayout(biomeResizer, new CavernLayout.LayoutConfig(9, true, false, false));
        
    }

    /// <summary>
    /// Fires a distant laser every chase1LaserCooldown seconds. It then spawns an obstacle on the
    /// latest wall whenever the scaled fall distance passes obstacleCounter, and moves the mark
    /// chase1ObstacleCooldown further on.
    /// </summary>
    private void PhaseChase1_Update()
    {

        //Pew Pew pattern
        if (laserCounter < Time.time)
        {
            laserCounter = Time.time + chase1LaserCooldown;


            TriggerDistantLaserAttack();
        }
        if (level.Player.DistanceFallen * level.blackHoleHazardFreq < obstacleCounter) // its negative, could fix this but i cba
        {
            CavernObstacle obstacle = Biome.RandomlyPickCavernElement(phase1Obstacles);
            obstacle.Setup(level.layoutManager.LatestWall, null);
            obstacleCounter = level.Player.DistanceFallen * level.blackHoleHazardFreq - chase1ObstacleCooldown;
        }
    }
    private bool PhaseChase1_ExitTrigger()
    {
        if (level.Player.DistanceFallen < phaseLengthCounter)
        {
            return true;
        }
        return false;
    }

    private BossPhase PhaseChase1_Exit()
    {
        return chasePhase2;
    }
    /// <summary>
    /// Starts the chase 2 distance window and narrows the layout to 6 lanes. Chase 2 then uses its
    /// own shorter laser and obstacle cooldowns.
    /// </summary>
    private void PhaseChase2_Enter()
    {
        phaseLengthCounter = level.Player.DistanceFallen - advancedChaseLength;
        level.layoutManager.DetermineLayout(biomeResizer, new CavernLayout.LayoutConfig(6, true, false, false));

    }
    private void PhaseChase2_Update()
    {
        if (laserCounter < Time.time)
        {
            laserCounter = Time.time + chase2LaserCooldown;


            TriggerDistantLaserAttack();
        }
        if (level.Player.DistanceFallen * level.blackHoleHazardFreq < obstacleCounter) // its negative, could fix this but i cba

        {
            CavernObstacle obstacle = Biome.RandomlyPickCavernElement(phase2Obstacles);
            if (obstacle != null)
            {
                obstacle.Setup(level.layoutManager.LatestWall, null); obstacleCounter = level.Player.DistanceFallen * level.blackHoleHazardFreq - chase2ObstacleCooldown;
            }
        }
        // Enemy spawns use blackHoleEnemyFreq for scaling, and the spawned generator's own
        // ActivationCooldown sets when the next enemy may appear.
        if (level.Player.DistanceFallen *level.blackHoleEnemyFreq < enemyCounter) // its negative, could fix this but i cba
        {
            CavernEnemyGenerator enemyGen = Biome.RandomlyPickCavernElement(phase2Enemies);
            if (enemyGen != null)
            {
                enemyGen.GenerateEnemy(level.layoutManager.LatestWall);
                enemyCounter = level.Player.DistanceFallen * level.blackHoleEnemyFreq - enemyGen.ActivationCooldown;
            }
        }
    }
    private bool PhaseChase2_ExitTrigger()
    {
        if (level.Player.DistanceFallen < phaseLengthCounter)
        {
            return true;
        }
        return false;
    }

    private BossPhase PhaseChase2_Exit()
    {
        return closePhase;
    }

    /// <summary>
    /// Parented to the foreground body so shots move with Loki, with rotation reset to match it.
    /// </summary>
    private void SpawnTentacleLaser(Vector3 pos)
    {
        Transform laser = ObstacleManager.SpawnObstacle("Loki Tentacle", pos, tentacleShooterPrefab, true);
        laser.parent = bodyFG;
        laser.localRotation = Quaternion.identity;

    }

    /// <summary>
    /// Every randomBulletsFireRate seconds, fires from a random slot until the duration runs out or
    /// attackState is changed elsewhere. All four bullet patterns then end the same way: 1 s of
    /// shooting animation, Idle, the pattern's cooldown, and finally the flags are cleared.
    /// </summary>
    private IEnumerator RandomTentacleLasers()
    {
        if (attackInProgress)
        {
            yield break;
        }
        attackInProgress = true;
        attackState = LokiAttackState.Bullet_Random;
        SetSkeletonAnimation(LordLokiFGAnimationNames.Bullet_Shoot.ToString(), false);

        float durTimer = Time.time + randomBulletsDuration;
        float shootTimer = 0;
        int lastTentacleIndex = 0;

        List<Transform> options = new List<Transform>(tentaclePlacementOptions);
        while (durTimer > Time.time && attackState == LokiAttackState.Bullet_Random)
        {
            if (shootTimer < Time.time)
            {
                shootTimer = Time.time + randomBulletsFireRate;
                int selection = UtilityManager.rand.Next(0, options.Count);
                // Just make sure we dont repeat the same projectile too consecutively
                lastTentacleIndex = selection;
                Vector3 placement = options[selection].position;
                // The candidate list is rebuilt from all slots with the entry at the index just
                // chosen left out, so the next random pick skips that index.
                options = new List<Transform>(tentaclePlacementOptions);
                options.RemoveAt(selection);
                SpawnTentacleLaser(placement);
                
                
            }
           
            yield return null;
        }
        yield return new WaitForSeconds(1);
        SetSkeletonAnimation(LordLokiFGAnimationNames.Idle.ToString(), false);
        yield return new WaitForSeconds(randomBulletsCooldown);
        attackInProgress = false;
        attackState = LokiAttackState.Idle;


    }

    /// <summary>
    /// Each volley fires every other slot, and the starting parity flips between volleys: the first
    /// volley uses slots 0, 2, 4 and so on, the next 1, 3, 5 and so on.
    /// </summary>
    private IEnumerator AlternatingTentacleLasers()
    {
        if (attackInProgress)
        {
            yield break;
        }
        attackInProgress = true;
        attackState = LokiAttackState.Bullet_Alternate;

        SetSkeletonAnimation(LordLokiFGAnimationNames.Bullet_Shoot.ToString(), false);
        float durTimer = Time.time + alternatingBulletsDuration;
        float shootTimer = 0;
        bool alternate = false;
        while (durTimer > Time.time && attackState == LokiAttackState.Bullet_Alternate)
        {

            if (shootTimer < Time.time)
            {
                alternate = !alternate;
                shootTimer = Time.time + alternatingBulletsFireRate;
                bool toggleFlip = false;
                if (alternate) { toggleFlip = true; }
                for (int i = 0; i < tentaclePlacementOptions.Count; i++)
                {
                    if (toggleFlip)
                    {
                        SpawnTentacleLaser(tentaclePlacementOptions[i].position);
                    }
                    toggleFlip = !toggleFlip;
                }
            }
            yield return null;
        }
        yield return new WaitForSeconds(1.0f);
        SetSkeletonAnimation(LordLokiFGAnimationNames.Idle.ToString(), false);
        yield return new WaitForSeconds(alternatingBulletsCooldown);
        attackInProgress = false;
        attackState = LokiAttackState.Idle;
    }

    /// <summary>
    /// Starts at slot 0 or the last slot with equal odds and steps one slot per shot. On reaching
    /// either end it reverses and waits fanningBulletsMidWaveDelay. With 11 slots from 0 it fires 0
    /// through 10, pauses, then 10 back to 0.
    /// </summary>
    private IEnumerator FanningTentacleLasers()
    {
        if (attackInProgress)
        {
            yield break;

        }
        attackInProgress = true;
        attackState = LokiAttackState.Bullet_Fan;
        SetSkeletonAnimation(LordLokiFGAnimationNames.Bullet_Shoot.ToString(), false);
        float durTimer = Time.time + fanningBulletsDuration;
        float shootTimer = 0;
        bool alternate = false;
        int startPos = 0;
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            alternate = true;
            startPos = tentaclePlacementOptions.Count - 1;
        }
        while (durTimer > Time.time && attackState == LokiAttackState.Bullet_Fan)
        {

            if (shootTimer < Time.time)
            {
                shootTimer = Time.time + fanningBulletsFireRate;
                SpawnTentacleLaser(tentaclePlacementOptions[startPos].position);
                if (alternate)
                {
                    startPos--;

                    if (startPos <= 0)
                    {
                        alternate = false;
                        shootTimer = Time.time + fanningBulletsMidWaveDelay;
                    }

                }
                else
                {
                    startPos++;
                    if (startPos >= tentaclePlacementOptions.Count - 1)
                    {
                        alternate = true;
                        shootTimer = Time.time + fanningBulletsMidWaveDelay;

                    }
                }



            }

            yield return null;

        }
        yield return new WaitForSeconds(1.0f);
        SetSkeletonAnimation(LordLokiFGAnimationNames.Idle.ToString(), false);
        yield return new WaitForSeconds(fanningBulletsCooldown);
        attackInProgress = false;
        attackState = LokiAttackState.Idle;


    }
    /// <summary>
    /// The first shot fires centre slot 5. Shots 1 to 5 fire the pairs 5 plus and minus the count,
    /// working outward. The next shot fires nothing and resets the count, so the pairs restart at 4
    /// and 6 and the centre does not fire again.
    /// </summary>
    private IEnumerator ArrowTentacleLasers()
    {
        if (attackInProgress)
        {
            yield break;

        }
        attackInProgress = true;
        attackState = LokiAttackState.Bullet_Arrow;
        float durTimer = Time.time + arrowBulletsDuration;
        float shootTimer = 0;
         SetSkeletonAnimation(LordLokiFGAnimationNames.Bullet_Shoot.ToString(), false);

        int fireCount = 0;
        while (durTimer > Time.time && attackState == LokiAttackState.Bullet_Arrow)
        {

            if (shootTimer < Time.time)
            {
                shootTimer = Time.time + arrowBulletsFireRate;

                if (fireCount == 0)
                {
                    SpawnTentacleLaser(tentaclePlacementOptions[5].position);
                }
                else
                {
                    if (fireCount <= 5)
                    {
                        SpawnTentacleLaser(tentaclePlacementOptions[5 + fireCount].position);
                        SpawnTentacleLaser(tentaclePlacementOptions[5 - fireCount].position);
                        
                    }else
                    {
                        fireCount = 0;
                    }
                }
                fireCount++;

            }

            yield return null;

        }
        yield return new WaitForSeconds(1.0f);
        SetSkeletonAnimation(LordLokiFGAnimationNames.Idle.ToString(), false);
        yield return new WaitForSeconds(arrowBulletsCooldown);
        attackInProgress = false;
        attackState = LokiAttackState.Idle;


    }
    /// <summary>
    /// Chooses between two sweep clips, depending on which half of the lanes the player is in. It
    /// preps the eye, fires after laserEyeStartup, and keeps firing for the clip length minus
    /// startup minus 0.4 s. With the defaults that is 3.733 - 0.6 = 3.133 s.
    /// </summary>
    private IEnumerator EyeLaserSweep()
    {
        if (attackInProgress)
        {
            yield break;
        }
        attackInProgress = true;
        attackState = LokiAttackState.Laser_Far;
        int laserType = UtilityManager.rand.Next(0, 2);
        float dur = 0;
        if (player.CurrentLane < level.LaneOffset + level.totalLanes / 2)
        {
            if (laserType == 0)
            {// force to dead right
                dur = ReturnAnimationDuration(LordLokiFGAnimationNames.Laser_MtoR);
                SetSkeletonAnimation(LordLokiFGAnimationNames.Laser_MtoR.ToString(), false, false);

            }
            else
            {   //force to dead left 
                dur = ReturnAnimationDuration(LordLokiFGAnimationNames.Laser_RtoL);
                SetSkeletonAnimation(LordLokiFGAnimationNames.Laser_RtoL.ToString(), false, false);

            }

        }
        else
        {
            if (laserType == 0)
            {// force to dead left
                dur = ReturnAnimationDuration(LordLokiFGAnimationNames.Laser_MtoL);
                SetSkeletonAnimation(LordLokiFGAnimationNames.Laser_MtoL.ToString(), false, false);

            }
            else // Force to dead right
            {
                dur = ReturnAnimationDuration(LordLokiFGAnimationNames.Laser_LtoR);

                SetSkeletonAnimation(LordLokiFGAnimationNames.Laser_LtoR.ToString(), false, false);

            }

        }
        // The sound is parented to the body so it follows Loki.
        GameObject aud = AudioHelper.CreatePlayAudioObject_Mod(MyAudioManager.instance.SpiderQueenLaser);
        aud.transform.parent = bodyFG;
        aud.transform.localPosition = Vector3.zero;

        lokiFGLaserAnim.SetBool("Prepping", true);
        yield return new WaitForSeconds(laserEyeStartup);
        lokiFGLaserAnim.SetBool("Firing", true);

        dur -= laserEyeStartup + 0.4f;

        yield return new WaitForSeconds(dur);

        lokiFGLaserAnim.SetBool("Prepping", false);
        lokiFGLaserAnim.SetBool("Firing", false);
        SetSkeletonAnimation(LordLokiFGAnimationNames.Idle.ToString(), false);
        yield return new WaitForSeconds(laserEyeCooldown);
        attackInProgress = false;
        attackState = LokiAttackState.Idle;

    }
    /// <summary>
    /// Sweeps toward the player's side, then keeps alternating sweeps, re-prepping the eye each
    /// time. It runs until the camera flips or attackState leaves Laser_Close. Unlike
    /// EyeLaserSweep, dur here is an absolute Time.time deadline.
    /// </summary>
    private IEnumerator CloseEyeLaserSweep()
    {
        if (attackInProgress)
        {
            yield break;

        }
        attackInProgress = true;
        attackState = LokiAttackState.Laser_Close;
        int laserType = UtilityManager.rand.Next(0, 4);
        float dur = 0;

        bool returning = false;
        if (player.CurrentLane < level.LaneOffset + level.totalLanes / 2)
        {
            laserDir = LaserDir.Right;
            dur = Time.time + ReturnAnimationDuration(LordLokiFGAnimationNames.Laser_MtoR);
            SetSkeletonAnimation(LordLokiFGAnimationNames.Laser_MtoR.ToString(), false, false);
        }
        else
        {
            returning = true;
            laserDir = LaserDir.Left;
            dur = Time.time + ReturnAnimationDuration(LordLokiFGAnimationNames.Laser_MtoL);
            SetSkeletonAnimation(LordLokiFGAnimationNames.Laser_MtoL.ToString(), false, false);

        }

        lokiFGLaserAnim.SetBool("Prepping", true);
        yield return new WaitForSeconds(laserEyeStartup);
        lokiFGLaserAnim.SetBool("Firing", true);

        // Only the first sweep's deadline is shortened by the startup and 0.4 s margin. Later
        // sweeps run their full clip length.
        dur -= laserEyeStartup + 0.4f;
        while (!LevelCameraScript.instance.IsFlipped && attackState == LokiAttackState.Laser_Close)
        {
            if (dur < Time.time)
            {
                if (returning)
                {
                    dur = Time.time + ReturnAnimationDuration(LordLokiFGAnimationNames.Laser_LtoR);
                    SetSkeletonAnimation(LordLokiFGAnimationNames.Laser_LtoR.ToString(), false, false);

                }
                else
                {
                    dur = Time.time + ReturnAnimationDuration(LordLokiFGAnimationNames.Laser_RtoL);

                    SetSkeletonAnimation(LordLokiFGAnimationNames.Laser_RtoL.ToString(), false, false);

                }
                lokiFGLaserAnim.SetBool("Prepping", true);
                lokiFGLaserAnim.SetBool("Firing", false);
                yield return new WaitForSeconds(laserEyeStartup);
                lokiFGLaserAnim.SetBool("Firing", true);
                returning = !returning;

            }
            yield return null;
        }
        lokiFGLaserAnim.SetBool("Prepping", false);
        lokiFGLaserAnim.SetBool("Firing", false);
        attackState = LokiAttackState.Idle;
        attackInProgress = false;
    }

    /// <summary>
    /// Range(0, 5) gives 0 to 4: 0 is random, 1 is fan, 2 is arrow, and both 3 and 4 give
    /// alternating, so alternating has a 2 in 5 chance.
    /// </summary>
    private void TriggerBulletAttack()
    {
       
        int attack = UnityEngine.Random.Range(0, 5);

        if (attack == 0)
        {

            // Attacks are started by name so that StopCoroutine with the same string can stop them
            // in StopAttackCoroutines.
            StartCoroutine("RandomTentacleLasers");

        }
        else if (attack == 1)
        {

            StartCoroutine("FanningTentacleLasers");

        }
        else if (attack == 2)
        {

            StartCoroutine("ArrowTentacleLasers");

        }
        else
        {
            StartCoroutine("AlternatingTentacleLasers");
        }
    }

    /// <summary>
    /// Resets the flags, stops every attack coroutine by name and puts the eye laser and foreground
    /// animation back to rest.
    /// </summary>
    private void StopAttackCoroutines()
    {
        attackInProgress = false;
        attackState = LokiAttackState.Idle;
        StopCoroutine("RandomTentacleLasers");
        StopCoroutine("FanningTentacleLasers");
        StopCoroutine("ArrowTentacleLasers");
        StopCoroutine("AlternatingTentacleLasers");
        StopCoroutine("EyeLaserSweep");
        StopCoroutine("CloseEyeLaserSweep");

        lokiFGLaserAnim.SetBool("Prepping", false);
        lokiFGLaserAnim.SetBool("Firing", false);
        SetSkeletonAnimation(LordLokiFGAnimationNames.Idle.ToString(), false);

    }

    /// <summary>
    /// Runs on each hit and, during the close phase, on each gravity switch. It breaks live
    /// breakable projectiles and detaches the body's "CodeIgnore"-tagged children as inactive
    /// objects. After stopping attacks it sets attackInProgress again, so none can start until
    /// UnlockAttackFollowup runs after startupDelay.
    /// </summary>
    private void OnGravityFlip()
    {
        // Start Cooldown
        flipRecovery = true;
        for (int i = 0; i < ObstacleManager.activeBreakableProjectiles.Count; i++)
        {
            if (ObstacleManager.activeBreakableProjectiles[i].gameObject.activeInHierarchy)
            {
                ObstacleManager.activeBreakableProjectiles[i].Break(null, null);
            }
            
        }
        foreach (Transform child in bodyFG)
        {
            if (child.CompareTag("CodeIgnore"))
            {
                child.gameObject.SetActive(false);
                child.parent = null;
            }
        }
        ObstacleManager.activeBreakableProjectiles.Clear();
        StopAttackCoroutines();
        attackInProgress = true;
        Invoke("UnlockAttackFollowup", startupDelay);
        // The super boost is delayed by 0.05 s.
        Invoke("DelayedSuperBoost", 0.05f);
    }

    private void DelayedSuperBoost()
    {
        player.TriggerSuperBoost();
    }

    /// <summary>
    /// Player state is checked before the acceleration multiplier, so boost, super boost and brake
    /// override it. Boost is doubled only while unflipped. With defaults, High acceleration gives
    /// 0.5 × 3 = 1.5.
    /// </summary>
    private float CurPursuitFactor()
    {
        if (player.State == Player.PlayerState.Boost)
        {
            if (LevelCameraScript.instance.IsFlipped) { return boostFactor; }
            return boostFactor * 2;
        }
        if (player.State == Player.PlayerState.SuperBoost)
        {
            return superBoostFactor;
        }
        if (player.State == Player.PlayerState.Brake)
        {
            return brakeFactor;

        }

        if (player.AccelerationMultiplier == AccelerateToCurrentPercentage.Multiplier.High)
        {
            return pursuiteFactor * 3;

        }

        return pursuiteFactor;
    }

    /// <summary>
    /// Switches to the close biome with closeEncounterLanes lanes and forces an ore amount of 13.
    /// It removes the background body once the orthographic size reaches 7 and spawns the
    /// foreground body. It waits until the size is back at 7 or more, then sets the camera pursuit
    /// speed. Finally it resets pursuitOffset, schedules the attack unlock and subscribes to
    /// gravity switches.
    /// </summary>
    private IEnumerator PhaseClose_EnterTransition()
    {

        level.MainCamera.CurY = LevelCameraScript.TargetY.Mid;
        level.layoutManager.DetermineLayout(biomeResizer, new CavernLayout.LayoutConfig(closeEncounterLanes, true, false, false));
        biomeTransitioner.Setup(new CavernEvent_BiomeShift.BiomeShiftConfig(true, BiomeType.NULL, true), closeEncounterBiome,true);
        level.starStuffManager.oreOverrideAmount = 13;
        level.starStuffManager.oreOverride = true;
        Debug.LogError("intro 1");
        while (Camera.main.orthographicSize > 7)
        {
            
            yield return null;

        }
        Debug.LogError("intro 2");
        if (bodyBG != null)
        {
            Destroy(bodyBG.gameObject);
        }
        // Keeps attacks locked from the moment the foreground body exists until the delayed
        // unlock.
        attackInProgress = true;
        SetLokiFG();
        while (Camera.main.orthographicSize < 7)
        {
            yield return null;

        }
        Debug.LogError("intro 3");
        level.MainCamera.TriggerYOffsetOverride(0);
        LevelCameraScript.instance.curCameraYShiftSpeed = CurPursuitFactor() * 5f;

        pursuitOffset = 0;
        attackInProgress = true;
        Invoke("UnlockAttackFollowup",startupDelay);
        // Paired with the unsubscribe in PhaseClose_Exit.
        GravitySwitchTrait.OnGravityFlip += OnGravityFlip;
            StartCoroutine(ObstacleCleanupCheck());


    }
    /// <summary>
    /// Re-enables attacks and hits together. Both the start of the close phase and OnGravityFlip
    /// schedule it.
    /// </summary>
    private void UnlockAttackFollowup()
    {
        attackInProgress = false;
        invincible = false;
        Debug.LogError("intro 5");

    }

    /// <summary>
    /// Cleans the obstacle pool every 5 s until PhaseDying_Exit sets isAlive to false.
    /// </summary>
    private IEnumerator ObstacleCleanupCheck()
    {

        while (isAlive)
        {
            level.obstacleManager.CleanupPool();
            yield return new WaitForSeconds(5.0f);
        }
    }

    /// <summary>
    /// Does nothing while the camera is mid-flip. Otherwise pursuitOffset moves toward +200 while
    /// boosting or at High acceleration, toward -200 at Low acceleration, and stays put otherwise,
    /// at CurPursuitFactor units per second. Example: High acceleration with defaults moves it 1.5
    /// per second toward +200.
    /// </summary>
    private void PhaseClose_Update()
    {

        Debug.LogError("intro 4");
        if (LevelCameraScript.instance.isFlipping)
        {
            return;
        }

        float max = -200;
        float min = 200;
        if (player.State == Player.PlayerState.SuperBoost || player.State == Player.PlayerState.Boost)
        {
            pursuitOffset = Mathf.MoveTowards(pursuitOffset, min, CurPursuitFactor() * Time.deltaTime);

        }

        else if (player.AccelerationMultiplier == AccelerateToCurrentPercentage.Multiplier.High)
        {
            pursuitOffset = Mathf.MoveTowards(pursuitOffset, min, CurPursuitFactor() * Time.deltaTime);

        }
        else if (player.AccelerationMultiplier == AccelerateToCurrentPercentage.Multiplier.Low)
        {

            pursuitOffset = Mathf.MoveTowards(pursuitOffset, max, CurPursuitFactor() * Time.deltaTime);

        }

        Vector3 tentalcePos = tentacleWrapper.position;
        // Recentres the tentacle points on the middle lane plus adjust.
        tentalcePos.x = BaseLevelManager.CalculatedLane(level.LaneOffset + adjust + level.totalLanes / 2);
        tentacleWrapper.position = tentalcePos;


        if (LevelCameraScript.instance.IsFlipped)
        {
            if (level.Player.DistanceFallen * level.blackHoleHazardFreq < obstacleCounter) // its negative, could fix this but i cba
            {
                CavernObstacle obstacle = Biome.RandomlyPickCavernElement(phaseCloseObstaclesFlipped);
                if (obstacle != null)
                {
                    obstacle.Setup(level.layoutManager.LatestWall, null);
                    obstacleCounter = level.Player.DistanceFallen * level.blackHoleHazardFreq - obstacle.ActivationCooldown;
                }
            }
            if (!attackInProgress && attackState == LokiAttackState.Idle)
            {
                // At rest, Range(0, 3) gives a bullet pattern for 0 or 1 and an eye sweep for 2,
                // so bullets are twice as likely. Away from rest only bullet patterns are picked.
                if (bodyFG.localPosition.y == originalLokiPosition)
                {
                    if (UnityEngine.Random.Range(0, 3) <= 1)
                    {
                        TriggerBulletAttack();
                    }
                    else
                    {
                        StartCoroutine("EyeLaserSweep");
                    }
                }
                else
                {
                    TriggerBulletAttack();
                }
            }

            /// MOVE FLIPPED LOKI
            // We don't want loki panning up backwards so we're gonna fix it here:
            Vector3 pos = bodyFG.localPosition;
            // Right after a flip, pursuitOffset drops to maxPursuitRangeUnflipped and the target
            // height is left unchanged for this frame.
            if (flipRecovery)
            {
                flipRecovery = false;
                pursuitOffset = maxPursuitRangeUnflipped;

            }
            else if (pursuitOffset >= maxPursuitRangeFlipped + 20)
            {
                // The target sinks below rest by the offset minus maxPursuitRangeFlipped plus 20,
                // and is kept between -100 and rest. With defaults, an offset of 60 gives -70 - 40
                // = -110, which is held at -100.
                pos.y = originalLokiPosition - Mathf.Abs(pursuitOffset - maxPursuitRangeFlipped + 20);
                if (pos.y > originalLokiPosition)
                {
                    pos.y = originalLokiPosition;
                }
                if (pos.y < -100)
                {
                    pos.y = -100;
                }
            }
            // We want loki to zoom back up using the pursuit offset factor quickly so the transition is smooth
            bodyFG.localPosition = Vector3.MoveTowards(bodyFG.localPosition, pos, CurPursuitFactor() * 2 * Time.deltaTime);

            // The camera follows pursuitOffset but never beyond maxPursuitRangeFlipped + 20, which
            // is 60 with defaults.
            LevelCameraScript.instance.yPosOverrideVal = Mathf.Min(pursuitOffset, maxPursuitRangeFlipped + 20);
            



            if (!LevelCameraScript.instance.isFlipping)
            {
                // Flips gravity back once the player is more than 130 units below the body in
                // world y, running the same flip handling as a hit.
                if (player.transform.position.y + 130 < bodyFG.position.y)
                {

                    LevelCameraScript.instance.TriggerCameraFlip(false, true);
                    OnGravityFlip();
                    AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.GravitySwitch);
                }
            }

        }
        else
        {

            if (level.Player.DistanceFallen * level.blackHoleHazardFreq < obstacleCounter) // its negative, could fix this but i cba
            {
                CavernObstacle obstacle = Biome.RandomlyPickCavernElement(phaseCloseObstaclesUnflipped);
                if (obstacle != null)
                {
                    obstacle.Setup(level.layoutManager.LatestWall, null);
                    obstacleCounter = level.Player.DistanceFallen * level.blackHoleHazardFreq - obstacle.ActivationCooldown;
                }
            }

            if (!attackInProgress && attackState == LokiAttackState.Idle)
            {
                // An offset above 10 means Loki is ahead of the player, so it uses the continuous
                // close sweep. Otherwise it picks alternating or fanning tentacles with equal
                // odds.
                if (pursuitOffset > 10)
                {
                    StartCoroutine("CloseEyeLaserSweep");
                }
                else
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        StartCoroutine("AlternatingTentacleLasers");
                    }
                    else
                    {
                        StartCoroutine("FanningTentacleLasers");
                    }
                }
            }
            Vector3 pos = bodyFG.localPosition;
            // pursuitOffset is held at maxPursuitRangeUnflipped while the target height climbs
            // toward rest at 15 units per second. The flag clears once the body's y reaches rest.
            if (flipRecovery)
            {
                
                pursuitOffset = maxPursuitRangeUnflipped;
                
                if (pos.y < originalLokiPosition)
                {

                    
                    pos.y = Mathf.MoveTowards(pos.y, originalLokiPosition,  15.0f * Time.deltaTime);
                   
                }
                else
                {
                    flipRecovery = false;
                }
            }
            else
            {
                if (pursuitOffset < maxPursuitRangeUnflipped)
                {
                    // The target is rest plus the distance of the offset below
                    // maxPursuitRangeUnflipped, and never goes above originalLokiPosition.
                    pos.y = originalLokiPosition + Mathf.Abs(pursuitOffset - maxPursuitRangeUnflipped);
                    if (pos.y > originalLokiPosition)
                    {
                        pos.y = originalLokiPosition;
                    }
                }
            }
            bodyFG.localPosition = Vector3.MoveTowards(bodyFG.localPosition, pos, CurPursuitFactor()  * Time.deltaTime);
            // The camera follows pursuitOffset but never below maxPursuitRangeUnflipped - 20,
            // which is -50 with defaults.
            LevelCameraScript.instance.yPosOverrideVal = Mathf.Max(pursuitOffset, maxPursuitRangeUnflipped - 20);
        }
    }
    /// <summary>
    /// The close phase ends only on health, not on distance.
    /// </summary>
    private bool PhaseClose_ExitTrigger()
    {
        if (currentHealth <= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Starts the body's exit, hides the gravity switches and unsubscribes, so later switches no
    /// longer run OnGravityFlip.
    /// </summary>
    private BossPhase PhaseClose_Exit()
    {
        StartCoroutine(RemoveLokiFG());
        portalWrapper.gameObject.SetActive(false);
        GravitySwitchTrait.OnGravityFlip -= OnGravityFlip;
        return dyingPhase;
    }
    /// <summary>
    /// Waits for any camera flip to finish, then moves the body down at 40 units per second until
    /// it is 100 units below where it started. It is then unparented from the camera so it no
    /// longer follows the view.
    /// </summary>
    private IEnumerator RemoveLokiFG()
    {
        
        //Verify Camera is not flipping:
        while (LevelCameraScript.instance.isFlipping)
        {
            yield return null;
        }
        float targetY = bodyFG.localPosition.y - 100;
        while (bodyFG.localPosition.y > targetY)
        {
            bodyFG.Translate(Vector3.down * 40 * Time.deltaTime);
            yield return null;
        }
        bodyFG.parent = null;
    }
    /// <summary>
    /// Ends the ore override, saves the current ore reset and replaces it with 3 until
    /// PhaseDying_Exit restores it. It also opens the exit gate and starts the dying distance
    /// window.
    /// </summary>
    private void PhaseDying_Enter()
    {
        level.MainCamera.TriggerCameraYSpeedOverride(0.2f);
        level.starStuffManager.oreOverride = false;
        standardOreFrequency = level.starStuffManager.OreReset;
        level.starStuffManager.OreReset = 3;
        AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.spiderQueenDeath);
        canExit = true;
        phaseLengthCounter = level.Player.DistanceFallen - phaseDyingLength;
    }
    /// <summary>
    /// Both conditions must hold: the distance has to be covered and canExit has to be true.
    /// </summary>
    private bool PhaseDying_ExitTrigger()
    {
        if (level.Player.DistanceFallen < phaseLengthCounter && canExit)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Restores ore frequency, marks the boss dead so ObstacleCleanupCheck stops, and destroys
    /// whichever bodies still exist. Returning null names no next phase.
    /// </summary>
    private BossPhase PhaseDying_Exit()
    {
        level.starStuffManager.OreReset = standardOreFrequency;
        isAlive = false;
        if (bodyFG != null)
        {
            Destroy(bodyFG.gameObject);
        }
        if (bodyBG != null)
        {
            Destroy(bodyBG.gameObject);
        }
        return null;
    }
}

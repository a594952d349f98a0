/*
 * Launches volleys of debris upward from the bottom of the screen until a computed total has been
 * spawned, now and then mounting a sentry enemy on a piece. It then waits until every piece has
 * risen out of view. The Bottom notification is raised in Setup and closed when the coroutine
 * completes. activeDebris is allocated once in Init and cleared each run, and its count drives the
 * stop condition. A countdown drawn between enemySpawnRateMin and enemySpawnRateMax decides which
 * pieces carry a sentry, with damage between the two suppressed. Offset-type layouts rule the
 * event out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CavernEvent_RisingDebris : CavernEvent
{

    private enum FallingDebrisType { Rock, Lava, Web }

    [SerializeField]
    private int rowOffset = 20; //The amount of rows we'll backup to find a starting place for repetition.
    [SerializeField]
    private float startupDelay = 1f;
    [SerializeField][Header("Falling Fireballs Properties")]
    private FallingDebrisType fallingDebrisType = FallingDebrisType.Rock;
    //The prefabs for the debris.
    [SerializeField]
    private List<Transform> debrisItems;
    [SerializeField]
    private float fireRate;
    [SerializeField]
    private float fallSpeedRatio = 1.1f;
    [SerializeField]
    private float rotationSpeed = 15f;
    [SerializeField]
    private float rotationSpeedVariance = 5f;
    //The vector force to be added to the projectile traits when shot.
    [SerializeField]
    private Vector3 shotVelocity = new Vector3(0, 1, 0);
    [SerializeField]
    private BaseCavernGeneratorComponent.ModifieableStat maxDebrisPerShot;
    [SerializeField]
    private BaseCavernGeneratorComponent.ModifieableStat maxDebrisTotal;
    [SerializeField]
    private EnemyTypes enemyType;
    [SerializeField]
    private int enemySpawnRateMin;
    [SerializeField]
    private int enemySpawnRateMax;
    [SerializeField]
    private CavernEnemyGenerator sentryGenerator;
    [SerializeField]
    private Vector3 positionOverride = new Vector3(0, 0, 0);
    [SerializeField]
    private Vector3 rotationOverride = new Vector3(0, 0, 0);
    [SerializeField]
    private Vector3 scaleOverride = new Vector3(1, 1, 1);

    //The list of the debris that was created by this generator.
    private List<ProjectileTrait> activeDebris;
    private CavernEnemy sentry;
    private int currentSpeedLevel = 0;
    private LevelRow cachedRow = null;

    /// <summary>
    /// This uses the same veto as the falling event: the event is never available in Offset
    /// layouts.
    /// </summary>
    public override bool Available
    {
        get
        {
            bool available = base.Available;
            if (level.layoutManager.CurrentLayout.CavernType == CavernLayoutType.Offset)
            {
                available = false;
            }
            return available;
        }
    }

    public override void Init(BaseLevelManager _level)
    {
        base.Init(_level);
        // Allocated here rather than per run, so Init must run before EventBehaviour, which only
        // clears it.
        activeDebris = new List<ProjectileTrait>();
        isRunning = false;
    }

    public override void Setup(BaseCavernGeneratorComponent.ComponentConfig config)
    {
        RaiseNotificationStart(Player_GUI.NotificationType.Bottom);
        base.Setup(config);
    }

    protected override IEnumerator EventBehaviour()
    {
        if (debrisItems.Count <= 0)
        {
            yield break;
        }

        Player _player = level.Player;
        //We track all spawned projectiles so that we can count them.
        activeDebris.Clear();

        // System.Random.Next excludes its upper bound, so min 3 and max 6 give a sentry every 3 to
        // 5 pieces.
        int enemyTrigger = UtilityManager.rand.Next(enemySpawnRateMin, enemySpawnRateMax);
        yield return new WaitForSeconds(startupDelay);
        // The cap is re-read before each volley, and a full volley can go past it.
        while (activeDebris.Count < maxDebrisTotal.CalculatedValue(ActivationDistance, _player.DistanceFallen * adj))
        {
            //We want to ensure that the dropped debris always has a destination open path.
            cachedRow = UtilityManager.GetNearestRow(LevelCameraScript.GetScreenEdgePos(LevelCameraScript.ScreenEdge.Bottom), level.layoutManager.ActiveWall.ToArray());

            // Unity's integer Range excludes the maximum, so a stat of 4 yields 1 to 3 pieces.
            int shotTotal = Random.Range(1, maxDebrisPerShot.CalculatedValue(ActivationDistance, _player.DistanceFallen * adj));

            //We should make sure that two debris don't spawn in the same spot in the same line.
            List<Vector3> shotOptions = new List<Vector3>();
            for (int i = 0; i < shotTotal; i++)
            {
                Vector3 shotPos = cachedRow.RandomOpenSlot(false,true, 300);
                int loopBreaker = 0;
                // Retries up to eleven times for a slot not yet used in this volley, then accepts
                // the duplicate.
                while(shotOptions.Contains(shotPos))
                {
                    if(loopBreaker > 10)
                    {
                        break;
                    }
                    shotPos = cachedRow.RandomOpenSlot(false, true, 300);
                    loopBreaker++;
                }
                shotOptions.Add(shotPos);
                Transform debrisType = debrisItems[Random.Range(0, debrisItems.Count)];
                Transform debrisTr = ObstacleManager.SpawnObstacle("RisingDebris_" + debrisType.name, shotPos, debrisType, level);

                ProjectileScreenTrait screenTrait = debrisTr.GetComponent<ProjectileScreenTrait>();
                if (screenTrait != null)
                {
                    screenTrait.Init(null, shotVelocity, null, 0f, true);
                }
                currentSpeedLevel = _player.AccelerationMultiplier - 1;
                // Rising speed is always the first fall speed scaled by fallSpeedRatio, regardless
                // of the player's acceleration.
                screenTrait.Velocity = _player.FallSpeeds[0] * fallSpeedRatio;

                if (rotationSpeed != 0)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        screenTrait.Torque = UnityEngine.Random.Range(rotationSpeed - rotationSpeedVariance, rotationSpeed + rotationSpeedVariance);
                    }
                    else
                    {
                        screenTrait.Torque = UnityEngine.Random.Range(-(rotationSpeed + rotationSpeedVariance), -(rotationSpeed - rotationSpeedVariance));
                    }
                }
                activeDebris.Add(screenTrait);

                // The countdown moves only when a sentry generator is assigned, one step per
                // spawned piece; it is redrawn after each sentry.
                if (sentryGenerator != null)
                {
                    enemyTrigger--;
                    if (enemyTrigger <= 0)
                    {
                        enemyTrigger = UtilityManager.rand.Next(enemySpawnRateMin, enemySpawnRateMax);
                        sentry = EnemyManager.SpawnEnemy(sentryGenerator, new Vector3(), false);
                        // Each side is told to ignore the other, so the rider and its carrier
                        // neither damage nor break each other.
                        if (screenTrait.GetComponent<DamagingTrait>())
                        {
                            screenTrait.GetComponent<DamagingTrait>().RegisterAsIgnored(sentry.gameObject);
                        }
                        if (sentry.GetComponent<DamagingTrait>())
                        {
                            sentry.GetComponent<DamagingTrait>().RegisterAsIgnored(screenTrait.gameObject);
                        }
                        if (screenTrait.GetComponent<BreakableProperty>())
                        {
                            screenTrait.GetComponent<BreakableProperty>().RegisterAsIgnored(sentry.gameObject);
                        }
                        // The sentry is linked as the piece's hitchhiker and initialised. It is
                        // then parented so it travels with the debris, with positionOverride and
                        // scaleOverride as local offsets and no local rotation.
                        screenTrait.Hitchhiker = sentry;
                        sentry.Init(new Vector3(), null, new Quaternion(), true);
                        sentry.transform.parent = screenTrait.transform;
                        sentry.transform.localPosition = positionOverride;
                        sentry.transform.localRotation = Quaternion.identity;
                        sentry.transform.localScale = scaleOverride;

                    }
                }
            }
            yield return new WaitForSeconds(fireRate);
        }
        // Pieces are deactivated once above 1.1 in screen terms, and the event ends when none
        // remain active.
        while (activeDebris.Exists(x => x.gameObject.activeInHierarchy == true))
        {
            foreach (ProjectileTrait moving in activeDebris)
            {
                float screenY = LevelCameraScript.WorldToScreen(moving.transform.position).y;
                if (moving.gameObject.activeInHierarchy && screenY > 1.1f)
                {
                    moving.gameObject.SetActive(false);
                }
            }
            yield return null;
        }
        RaiseNotificationEnd(Player_GUI.NotificationType.Bottom);
    }


}

/*
 * Drops volleys of debris from the top of the screen until a computed total has been spawned, then
 * waits for the pieces to clear the view before ending. The start notification is raised in Setup,
 * and the matching end notification is raised either when no debris prefabs are set or when the
 * behaviour finishes, so Setup must precede the coroutine. Each volley picks the active wall row
 * nearest the top screen edge, spawns a random count of debris at distinct open slots, and records
 * every projectile in activeDebris, whose count drives the stop condition. Offset-type layouts
 * rule the event out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CavernEvent_FallingDebris : CavernEvent
{
    private enum FallingDebrisType { Rock, Lava, Web }

    [SerializeField]
    private int rowOffset = 20; //The amount of rows we'll backup to find a starting place for repetition.
    [SerializeField]
    private float startupDelay = 1f;
    [SerializeField][Header("Falling Fireballs Properties")]
    private FallingDebrisType fallingDebrisType = FallingDebrisType.Rock;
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
    private float accelerationDelay = 0.2f;
    [SerializeField]
    [Tooltip("Activating will cease event immediately after last rock passes diver, rather than waiting off screen.")]
    private bool disableEarly = false;
    [SerializeField]
    private BaseCavernGeneratorComponent.ModifieableStat maxDebrisPerShot;
    [SerializeField]
    private BaseCavernGeneratorComponent.ModifieableStat maxDebrisTotal;

    //The list of the debris that was created by this generator.
    private List<ProjectileTrait> activeDebris;
    private int currentSpeedLevel = 0;
    private LevelRow cachedRow = null;
    

    /// <summary>
    /// Combines the base availability with a veto: the event is never available while the current
    /// layout is of the Offset type.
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
        isRunning = false;
    }

    public override void Setup(BaseCavernGeneratorComponent.ComponentConfig config)
    {
        // Raised before base setup; EventBehaviour relies on this having happened, since both of
        // its exits raise the end notification.
        RaiseNotificationStart(Player_GUI.NotificationType.Top);
        base.Setup(config);
    }

    protected override IEnumerator EventBehaviour()
    {
        // Without prefabs there is nothing to drop, so the notification started in Setup is closed
        // right away.
        if (debrisItems.Count <= 0)
        {
            RaiseNotificationEnd(Player_GUI.NotificationType.Top);
            yield break;
        }

        Player _player = level.Player;
        //We track all spawned projectiles so that we can count them.
        activeDebris = new List<ProjectileTrait>();


        yield return new WaitForSeconds(startupDelay);
        // The cap is recalculated before every volley, and a whole volley is spawned before the
        // next check, so with a cap of 10 and 9 spawned a volley of 3 ends at 12.
        while (activeDebris.Count < maxDebrisTotal.CalculatedValue(ActivationDistance, _player.DistanceFallen * adj))
        {
            //We want to ensure that the dropped debris always has a destination open path.
            cachedRow = UtilityManager.GetNearestRow(LevelCameraScript.GetScreenEdgePos(LevelCameraScript.ScreenEdge.Top), level.layoutManager.ActiveWall.ToArray());

            // Unity's integer Random.Range excludes the maximum, so a per-shot stat of 4 gives 1
            // to 3 pieces, while a stat of 1 still gives one.
            int shotTotal = Random.Range(1, maxDebrisPerShot.CalculatedValue(ActivationDistance, _player.DistanceFallen * adj));

            List<Vector3> shotOptions = new List<Vector3>();
            for (int i = 0; i < shotTotal; i++)
            {
                Vector3 shotPos = cachedRow.RandomOpenSlot(true, false, 300);
                int loopBreaker = 0;
                // Up to eleven more draws are tried to avoid reusing a slot already chosen in this
                // volley; after that the duplicate position is used anyway.
                while (shotOptions.Contains(shotPos))
                {
                    if (loopBreaker > 10)
                    {
                        break;
                    }
                    shotPos = cachedRow.RandomOpenSlot(true, false, 300);
                    loopBreaker++;
                }
                shotOptions.Add(shotPos);
                Transform debrisType = debrisItems[Random.Range(0, debrisItems.Count)];
                Transform debrisTr = ObstacleManager.SpawnObstacle("FallingDebris_" + debrisType.name, shotPos, debrisType, level);

                ProjectileScreenTrait debris = debrisTr.GetComponent<ProjectileScreenTrait>();

                // AccelerationMultiplier is treated as one-based here, so a multiplier of 1
                // selects FallSpeeds[0].
                currentSpeedLevel = _player.AccelerationMultiplier - 1;
                // Plain or bouncing projectiles get a fixed velocity from the player's current
                // fall speed times fallSpeedRatio, and they skip the torque step below.
                if (debris == null || debrisTr.GetComponent<BounceProjectileTrait>())
                {
                    //e.g. when the target has BounceProjectile Traits.
                    ProjectileTrait newProjectile = debrisTr.GetComponent<ProjectileTrait>();
                    newProjectile.Init(null, shotVelocity);
                    newProjectile.Velocity = _player.FallSpeeds[currentSpeedLevel] * fallSpeedRatio;
                    activeDebris.Add(newProjectile);
                    continue;
                }
                else
                {
                    debris.Init(null, shotVelocity, null, 0, false);
                }

                // Torque magnitude is drawn from rotationSpeed plus or minus rotationSpeedVariance
                // with a random sign, e.g. 15 and 5 give 10 to 20 or -20 to -10.
                if (rotationSpeed != 0)
                {
                    if (UnityEngine.Random.Range(0, 2) == 0)
                    {
                        debris.Torque = UnityEngine.Random.Range(rotationSpeed - rotationSpeedVariance, rotationSpeed + rotationSpeedVariance);
                    }
                    else
                    {
                        debris.Torque = UnityEngine.Random.Range(-(rotationSpeed + rotationSpeedVariance), -(rotationSpeed - rotationSpeedVariance));
                    }
                }
                activeDebris.Add(debris);
            }
            yield return new WaitForSeconds(fireRate);
        }
        bool cameraResetTriggered = false;
        // In this cleanup pass, debris slightly below or well above the view is deactivated. The
        // event ends as soon as a frame finds no active debris above the camera's current screen
        // Y.
        while (activeDebris.Exists(x => x.gameObject.activeInHierarchy == true))
        {
            bool maintainCamera = false;
            foreach (ProjectileTrait moving in activeDebris)
            {
                float screenY = LevelCameraScript.WorldToScreen(moving.transform.position).y;
                if (moving.gameObject.activeInHierarchy)
                {
                    if (screenY < -0.1f || screenY > 2f)
                    {
                        moving.gameObject.SetActive(false);
                    }
                    else if (screenY > level.MainCamera.CurScreenY(level.MainCamera.CurY))
                    {
                        maintainCamera = true;
                        // Stopping here also skips culling the remaining items for this frame.
                        break;
                    }
                }
            }
            // The flag is set only as the loop breaks, so this fires on the first frame with no
            // piece above the camera line.
            if (!maintainCamera && !cameraResetTriggered)
            {
                cameraResetTriggered = true;
                break;
            }
            yield return null;
        }
        RaiseNotificationEnd(Player_GUI.NotificationType.Top);
    }

    private void AccelerateDebris(int speed)
    {
        if (currentSpeedLevel < speed)
        {
            StartCoroutine(ActivateAcceleration(speed));
        }
    }

    private IEnumerator ActivateAcceleration(int speed)
    {
        currentSpeedLevel = Mathf.Clamp(speed, 1, 3);
        if(activeDebris != null)
        {
            yield return new WaitForSeconds(accelerationDelay);
            foreach (ProjectileTrait debris in activeDebris)
            {
                if (debris != null && debris.gameObject.activeInHierarchy)
                {
                    debris.Velocity = UtilityManager.GetPlayer().FallSpeeds[currentSpeedLevel - 1] * fallSpeedRatio;
                }
            }
        }
    }

}

/*
 * Drives a lane-based chasing enemy after it detects the player. Each MovementBehaviour call picks
 * a vertical speed as a multiple of the player's current speed (pursue, hold, wait, override or
 * brake), may steer toward a lane and bank the wrapper, then passes the combined speed to the
 * inherited lane movement. Squad membership is shared with CavernEnemySquad and with the owner's
 * generator. An enemy's index in the squad delays when it starts pursuing and decides whether it
 * follows the player's lane or a random open one. Braking is driven by the static
 * Player.OnAccelerationChange event and a coroutine that replaces the vertical speed for a while.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MovementTrait_Pursuit : BaseMovementTrait
{
    [SerializeField]
    [Tooltip("Enables moving horizontally between lanes")]
    private bool canSwitchLanes;
    [Tooltip("Enables body rotating to match trajectory")]
    [SerializeField]
    private bool rotateToLaneSwitch;
    [Tooltip("Enables slowed movement when ahead of player")]
    [SerializeField]
    private bool waitingBehavior;
    [SerializeField]
    private bool brakeBehaviour;
    [SerializeField]
    private Player.PlayerPursuitFactor pursuitFactor;

    private CavernEnemySquad squad;
    private Player target;
    /// <summary>
    /// Set through DisablePursuit. When true, the vertical speed becomes the player's speed times
    /// overrideSpeedRatio instead of the pursue, hold or wait choice.
    /// </summary>
    private bool disablePursuit = false;
    private bool disableWaiting = false;
    private bool targetLocked;
    /// <summary>
    /// True only from the end of BrakeEffect's random delay until the coroutine finishes. While
    /// set, MovementBehaviour uses brakeOverrideSpeed and makes no lane decisions.
    /// </summary>
    private bool braking;
    /// <summary>
    /// Sticky. Once the waiting check sets it, it stays true until the pursuit branch clears it, so
    /// the enemy keeps waiting until the pursuit condition holds again.
    /// </summary>
    private bool waiting;
    /// <summary>
    /// Time.time after which the next lane decision may be made. Each decision pushes it forward by
    /// reactionTime.
    /// </summary>
    private float reactionTimer;
    private float targetSpeedRatioY;
    private Vector2 cachedSpeed;
    private float speedX;
    private float speedY;
    /// <summary>
    /// Vertical speed used while braking. It is copied from Target.BrakeSpeed when the brake takes
    /// effect.
    /// </summary>
    private float brakeOverrideSpeed;

    [SerializeField]
    private float reactionTime = 1f;
    [Tooltip("Disables lane switching when not directly pursuing (usually when above player)")]
    [SerializeField]
    private bool switchWhilePursuing = true;
    [SerializeField]
    private float detectDistance = -10f;
    [SerializeField]
    private float pursuitDistance = 10f;
    [SerializeField]
    private float bankingSpeed = 15f;
    [SerializeField]
    private float bankingTurnSpeed = 0.1f;
    [SerializeField]
    private float holdingSpeedRatio = 1f;
    [SerializeField]
    private float pursuitSpeedRatio = 1.5f;
    /// <summary>
    /// Negative, so the waiting mode moves against the player's direction at half the player's
    /// speed.
    /// </summary>
    [SerializeField]
    private float waitingSpeedRatio = -0.5f;
    [SerializeField]
    private float waitingDistance = 10f;
    [SerializeField]
    private float brakeReactionTimeMin = 0.25f;
    [SerializeField]
    private float brakeReactionTimeMax = 0.5f;
    [SerializeField]
    private bool enablePursuitEffects = true;

    private string behaviour = string.Empty;

    /// <summary>
    /// Multiplier applied to the player's current speed while DisablePursuit is true.
    /// </summary>
    private float overrideSpeedRatio = 3f;

    /// <summary>
    /// Fetches the player from UtilityManager on first use and caches it.
    /// </summary>
    private Player Target
    {
        get
        {
            if (target == null)
            {
                target = UtilityManager.GetPlayer();
            }
            return target;
        }
    }

    public bool DisablePursuit
    {
        get { return disablePursuit; }
        set { disablePursuit = value; }
    }
    public bool DisableWaiting
    {
        get { return disableWaiting; }
        set { disableWaiting = value; }
    }

    public float OverrideSpeedRatio
    {
        get
        {
            return overrideSpeedRatio;
        }

        set
        {
            overrideSpeedRatio = value;
        }
    }

    public override bool CanMove
    {
        get
        {
            return true;
        }
    }

    public override bool CanSpecialMove
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Resets the squad index and captures the owner's squad. SetActive also calls this to
    /// reinitialise on re-enable.
    /// </summary>
    public override void Start()
    {
        base.Start();
        curSquadPosition = 0;
        if (owner != null && owner.Squad != null)
        {
            squad = owner.Squad;
        }
    }

    /// <summary>
    /// Leaves the squad and clears the index and the lock, so the next activation starts from index
    /// 0.
    /// </summary>
    public override void Deactivate()
    {
        if(squad != null)
        {
            squad.Squadron.Remove(owner);
        }
        curSquadPosition = 0;
        targetLocked = false;
    }

    /// <summary>
    /// Setting enabled makes Unity call OnEnable or OnDisable when the value changes. Enabling
    /// therefore re-subscribes braking and reruns Start, and disabling leaves the squads.
    /// </summary>
    public void SetActive(bool enable, bool targetSighted = false)
    {
        enabled = enable;
        if (enable)
        {
            Start();
        }
    }

    /// <summary>
    /// Stores the horizontal speed and a vertical ratio, then sets tarSpeed.y from the player's
    /// fall-speed table. AccelerationMultiplier is used as a 1-based index: a multiplier of 1 reads
    /// FallSpeeds[0], and it must not exceed FallSpeeds.Length.
    /// </summary>
    public virtual void SpeedReset(float _speedX = 0, float _speedY = 0)
    {
        cachedSpeed.x = _speedX;
        targetSpeedRatioY = _speedY;

        tarSpeed.x = cachedSpeed.x;
        tarSpeed.y = Target.FallSpeeds[Target.AccelerationMultiplier - 1] * targetSpeedRatioY;

        base.SpeedReset();
    }

    /// <summary>
    /// Subscribes to the static event only when brakeBehaviour is on. OnDisable unsubscribes under
    /// the same flag, so the flag must not change while the component is enabled.
    /// </summary>
    public void OnEnable ()
    {
        if(brakeBehaviour)
        {
            Player.OnAccelerationChange += Brake;
        }
        braking = false;
    }

    /// <summary>
    /// Removes the owner from its own squad and from the generator's squad. RemoveFromSquad pairs
    /// with the AddToSquad call in TargetSighted.
    /// </summary>
    public void OnDisable()
    {
        if(brakeBehaviour)
        {
            Player.OnAccelerationChange -= Brake;
        }
        if(owner != null)
        {
            if (squad != null && squad.Squadron.Contains(owner))
            {
                squad.Squadron.Remove(owner);
            }
            if (owner.Generator != null && owner.Generator.Squad != null && owner.Generator.Squad.Squadron.Contains(owner))
            {
                owner.Generator.Squad.Squadron.Remove(owner);
                owner.Generator.RemoveFromSquad(owner, pursuitFactor);
            }
        }
    }

    public void OnDestroy()
    {
        if (squad != null && squad.Squadron.Contains(owner))
        {
            squad.Squadron.Remove(owner);
        }
    }

    /// <summary>
    /// Extra gap required before pursuit starts, growing with the squad index. The leader (index 0)
    /// needs none, so followers hang back in a staggered line.
    /// </summary>
    private float pursuitOffset
    {
        get
        {
            return (curSquadPosition * squadPositionIncrement);
        }
    }

    /// <summary>
    /// Rebuilds speedX and speedY from zero on every call and ends by moving. Nothing happens until
    /// owner.Initd is set.
    /// </summary>
    public override void MovementBehaviour()
    {
        if (!owner.Initd)
        {
            return;
        }

        speedX = 0;
        speedY = 0;

        if (owner.TargetSighted)
        {
            if (squad != null)
            {
                if (!squad.Squadron.Contains(owner))
                {
                    squad.Squadron.Add(owner);
                }
                else
                {
                    // A member added on this call gets its index on the next call and keeps its
                    // previous value until then.
                    curSquadPosition = squad.Squadron.FindIndex(x => x == owner);
                }
            }

            if (!braking)
            {
                if (!disablePursuit)
                {
                    if (waitingBehavior)
                    {
                        // Enters waiting when the gap exceeds waitingDistance, or when the enemy's
                        // y is below the player's DistanceFallen.
                        if (Mathf.Abs(Body.position.y - Target.DistanceFallen) > waitingDistance || Body.position.y < Target.DistanceFallen)
                        {
                            waiting = true;
                        }
                    }

                    // Pursues only when the enemy's y is beyond DistanceFallen by more than
                    // pursuitDistance plus the squad offset. For example, with pursuitDistance 10
                    // and an offset of 4, a gap of 15 pursues and a gap of 12 holds or waits.
                    if (Mathf.Abs(Body.position.y - Target.DistanceFallen) > pursuitDistance + pursuitOffset && Body.position.y > Target.DistanceFallen)
                    {
                        //	determine forward speedReset type
                        targetSpeedRatioY = pursuitSpeedRatio;
                        behaviour = "pursuit";
                        if (waiting)
                        {
                            waiting = false;
                        }
                    }
                    else
                    {
                        //	determine if waiting or holding
                        if (!waiting)
                        {
                            targetSpeedRatioY = holdingSpeedRatio;
                            behaviour = "holding";
                        }
                        else
                        {
                            targetSpeedRatioY = waitingSpeedRatio;
                            behaviour = "waiting";
                        }
                    }
                    // Scales with the player's live speed. At CurrentSpeed 20 the default ratios
                    // give 30 when pursuing, 20 when holding and -10 when waiting.
                    speedY = Target.CurrentSpeed * targetSpeedRatioY;
                }
                else
                {
                    speedY = Target.CurrentSpeed * overrideSpeedRatio;
                }
            }
            else
            {
                // BrakeEffect sets this just before braking turns true, so here it always holds
                // the player's brake speed.
                speedY = brakeOverrideSpeed;
            }

            // Lane decisions are throttled by reactionTimer and paused while braking.
            if (canSwitchLanes && !braking && reactionTimer < Time.time)
            {
                // With switchWhilePursuing on, lanes change only while the enemy's y exceeds the
                // player's DistanceFallen. With it off, lanes can change at any position.
                if(!switchWhilePursuing || Body.position.y > Target.DistanceFallen)
                {
                    reactionTimer = Time.time + reactionTime;
                    owner.LaneUpdate();
                    // The squad leader copies the player's lane. Other members take a random open
                    // lane from the level row at their own y, which spreads the squad out.
                    if (curSquadPosition == 0)
                    {
                        if (owner.CurrentLane != Target.CurrentLane)
                        {
                            owner.TargetLane = Target.CurrentLane;
                        }
                    }
                    else
                    {
                        LevelRow row = UtilityManager.GetLevel().layoutManager.CalculateRow(Body.position.y);
                        owner.TargetLane = row.RandomLane(
                            row.OpenSlots(
                                true,
                                false,
                                100,
                                true,
                                true,
                                owner.CurrentLane
                            )
                        );
                    }

                }
            }
            // Horizontal speed is a constant plus or minus bankingSpeed toward TargetLane, and
            // zero once the lanes match.
            if (owner.TargetLane > owner.CurrentLane)
            {
                speedX = bankingSpeed;
            }
            else if (owner.TargetLane < owner.CurrentLane)
            {
                speedX = -bankingSpeed;
            }
            else
            {
                speedX = 0f;
            }
            if (rotateToLaneSwitch)
            {
                float rotation = 0f;
                float currentXPos = owner.Wrapper.position.x;
                // Eases a point from the body's x toward the target lane's x. Its distance from
                // the wrapper's x sets how far the body tilts.
                float targetXPos = Mathf.Lerp(Body.position.x, BaseLevelManager.CalculatedLane(owner.TargetLane), Time.smoothDeltaTime * bankingSpeed);
                // In lane, the wrapper returns to its resting rotation at a fast fixed rate. With
                // a generator this is the generator's facing and wrapper rotation, otherwise
                // identity.
                if (owner.CurrentLane == owner.TargetLane)
                {
                    if (owner.Generator != null)
                    {
                        owner.Wrapper.rotation = Quaternion.Slerp(owner.Wrapper.rotation, Quaternion.Euler(new Vector3(0f, owner.Generator.InitialFacing, rotation + owner.Generator.EnemyWrapperRotation)), Time.smoothDeltaTime * 100);
                    }
                    else
                    {
                        owner.Wrapper.rotation = Quaternion.Slerp(owner.Wrapper.rotation, Quaternion.Euler(new Vector3(0f, 0f, rotation)), Time.smoothDeltaTime * 100);
                    }
                }
                else
                {
                    // Tilt is 50 degrees per unit of x gap, signed by which side the target lies
                    // on. For example, a gap of 0.3 gives 15 degrees, approached gradually at
                    // bankingTurnSpeed.
                    if (currentXPos < targetXPos)
                    {
                        rotation += Mathf.Abs(currentXPos - targetXPos) * 50f;
                    }
                    else
                    {
                        rotation += -Mathf.Abs(currentXPos - targetXPos) * 50f;
                    }
                    if (owner.Generator != null)
                    {
                        owner.Wrapper.rotation = Quaternion.Slerp(owner.Wrapper.rotation, Quaternion.Euler(new Vector3(0f, owner.Generator.InitialFacing, rotation + owner.Generator.EnemyWrapperRotation)), Time.smoothDeltaTime * bankingTurnSpeed);
                    }
                    else
                    {
                        owner.Wrapper.rotation = Quaternion.Slerp(owner.Wrapper.rotation, Quaternion.Euler(new Vector3(0f, 0f, rotation)), Time.smoothDeltaTime * bankingTurnSpeed);
                    }
                }
            }
        }
        else
        {
            tarSpeed = Vector2.zero;
            // With detectDistance -10 and DistanceFallen 100, the enemy is sighted once its y
            // exceeds 110.
            if (Body.position.y + detectDistance > Target.DistanceFallen)
            {
                reactionTimer = Time.time + 0.5f;
                owner.PlayerSighted();
                TargetSighted();

                // SpeedReset clears the stored ratio and tarSpeed before base.SpeedReset runs.
                // tarSpeed is rebuilt from speedY below, so this frame still moves at the first
                // fall speed.
                speedY = Target.FallSpeeds[0] * holdingSpeedRatio;
                SpeedReset(0f,0f);
            }
        }

        if(owner != null && owner.InWater)
        {
            // Water cuts the vertical speed by a quarter in every mode, including braking.
            speedY *= 0.75f;
        }

        tarSpeed = new Vector2(speedX, speedY);
        Move(AcceleratedPositionLanes());
    }

    public override IEnumerator SpecialMovementBehaviour()
    {
        yield break;
    }

    /// <summary>
    /// When effects are on and a generator and squad exist, joins the generator's squad with this
    /// pursuit factor. It then pushes the first lane decision reactionTime into the future.
    /// </summary>
    public override void TargetSighted()
    {
        base.TargetSighted();
        if (enablePursuitEffects && owner.Generator != null && squad != null)
        {
            owner.Generator.AddToSquad(owner, pursuitFactor);
            curSquadPosition = squad.Squadron.FindIndex(x => x == owner);
        }
        reactionTimer = reactionTime + Time.time;
        owner.CharAnim.SetTrigger("PlayerDetected");
    }

    /// <summary>
    /// Handler for Player.OnAccelerationChange. Only a change to speed 1 starts a brake, and only
    /// when the enemy is not locked and not already braking.
    /// </summary>
    public void Brake(int playerSpeed)
    {
        //if this enemy was pursuing before brake, keep at his run speed
        if(playerSpeed == 1 && !targetLocked && !braking)
        {
            StartCoroutine(BrakeEffect());
        }
    }

    /// <summary>
    /// Waits a random delay between brakeReactionTimeMin and brakeReactionTimeMax, then brakes at
    /// the player's brake speed. It waits until curSpeed.y differs from the player's speed, waits
    /// brakeReactionTimeMin more, and then lets the normal speed choice resume.
    /// </summary>
    private IEnumerator BrakeEffect()
    {
        behaviour = "braking";
        yield return new WaitForSeconds(UnityEngine.Random.Range(brakeReactionTimeMin, brakeReactionTimeMax));
        braking = true;
        brakeOverrideSpeed = Target.BrakeSpeed;

        owner.CharAnim.SetTrigger("Brake");

        tarSpeed.y = 0;
        // This is an exact float comparison, so the loop ends on the first frame curSpeed.y
        // differs at all from the player's current speed.
        while (curSpeed.y == Target.CurrentSpeed)
        {
            yield return null;
        }
        yield return new WaitForSeconds(brakeReactionTimeMin);

        braking = false;

    }

    private enum ChaseType
    {
        Above,
        Below
    }
}

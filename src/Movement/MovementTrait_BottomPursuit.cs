/*
 * Trails the player along y at a gap that shrinks over time, weaves between open lanes, and climbs
 * away once the gap gets small. Before sighting, FixedUpdate only waits for the player to come
 * within chaseVal. TargetSighted starts ChaseIncrementer, which lowers chaseVal every
 * chaseIncrementDelay, and hooks the player's boost and brake events, which widen the gap and
 * change the smoothing time until ResetLerp. FixedUpdate then smooths the gap toward chaseVal,
 * picks lanes, banks and moves through the rigidbody.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovementTrait_BottomPursuit : BaseMovementTrait
{
    [SerializeField]
    float reactionTime = 1;
    [SerializeField]
    float bankingSpeed = 15;
    [SerializeField]
    float bankingTurnSpeed = 5;
    [SerializeField]
    float initialChaseVal = 50;
    [SerializeField]
    float chaseIncrementLerp = 1;
    [SerializeField]
    float accelerateIncrementLerp = 1;
    /// <summary>
    /// Target gap in y between enemy and player. It is lowered by ChaseIncrementer and raised by
    /// brakes and boosts.
    /// </summary>
    float chaseVal = 50f;

    [SerializeField]
    float chaseIncrement = 1;
    [SerializeField]
    float chaseIncrementDelay = 1;
    [SerializeField]
    float reactionDur = 1;
    [SerializeField]
    bool canEscape = true;
    [SerializeField]
    float escapeVal = 10;
    [SerializeField]
    float escapeSpeed = 15;
    [SerializeField]
    float escapeStartup = 1;
    float movementTimer;

    [SerializeField]
    float brakeIncrement;
    [SerializeField]
    float boostIncrement;

    string behaviour = string.Empty;

    [SerializeField]
    bool escaping = false;
    float escapeTimer;
    float curIncrementLerp;

    bool disablePursuit = false;
    bool disableWaiting = false;
    float overrideSpeedRatio = 3f;

    public bool bottomPursuitDisable;

    private Player target;
    /// <summary>
    /// Fetches and caches the player the first time it is needed.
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
    public float OverrideSpeedRatio { get { return overrideSpeedRatio; } set { overrideSpeedRatio = value; } }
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

    public override void Deactivate()
    {
        targetLocked = false;
    }

    public void SetActive(bool enable, bool targetSighted = false)
    {
        enabled = enable;
        if (enable)
        {
            Start();
        }
    }

    float targetSpeedRatioY;
    /// <summary>
    /// X is an absolute speed, while _speedY is a ratio of the player's current fall speed, e.g.
    /// ratio 0.5 with fall speed 20 gives a y target of 10.
    /// </summary>
    public virtual void SpeedReset(float _speedX = 0, float _speedY = 0)
    {
        cachedSpeed.x = _speedX;
        targetSpeedRatioY = _speedY;

        tarSpeed.x = cachedSpeed.x;
        tarSpeed.y = Target.FallSpeeds[Target.AccelerationMultiplier - 1] * targetSpeedRatioY;

        base.SpeedReset();
    }


    Vector2 cachedSpeed;
    float newX;
    float newY;

    public AttackTrait escapeAttack;
    public void OnEnable()
    {
        newX = transform.position.x;
        newY = transform.position.y;
        // An enemy that has already sighted the player keeps its reduced gap when re-enabled.
        if (!owner.TargetSighted)
        {
            chaseVal = initialChaseVal;
        }
        curIncrementLerp = chaseIncrementLerp;
        escaping = false;
        atkFired = false;
    }

    /// <summary>
    /// Removes the handlers that TargetSighted adds, so the static player events stop reaching this
    /// disabled enemy.
    /// </summary>
    public void OnDisable()
    {
        Player.OnBoost -= BoostBehavior;
        Player.OnBrake -= BrakeBehavior;
    }

    /// <summary>
    /// Braking and boosting both add to the gap and switch the smoothing time to
    /// accelerateIncrementLerp. ResetLerp restores it after reactionDur, and each event queues its
    /// own reset.
    /// </summary>
    void BrakeBehavior()
    {
        chaseVal += brakeIncrement;
        curIncrementLerp = accelerateIncrementLerp;
        Invoke("ResetLerp", reactionDur);
    }
    void BoostBehavior()
    {
        chaseVal += boostIncrement;
        curIncrementLerp = accelerateIncrementLerp;
        Invoke("ResetLerp", reactionDur);
    }

    void ResetLerp()
    {
        curIncrementLerp = chaseIncrementLerp;
    }

    /// <summary>
    /// Loops until the coroutine stops. For example, chaseVal 50 lowered by 1 each second reaches 0
    /// after 50 seconds.
    /// </summary>
    public IEnumerator ChaseIncrementer()
    {
        while (true)
        {
            chaseVal -= chaseIncrement;
            yield return new WaitForSeconds(chaseIncrementDelay);
        }
    }

    float yVel;
    float ChaseCalculator()
    {
        // SmoothDamp moves the current absolute gap toward chaseVal over about curIncrementLerp
        // seconds, with yVel carrying velocity between steps. The caller then places the enemy
        // that many units below the player's DistanceFallen.
        return Mathf.SmoothDamp(Mathf.Abs(transform.position.y - target.DistanceFallen), chaseVal, ref yVel, curIncrementLerp);
    }

    bool atkFired;
    void FixedUpdate()
    {
        // Once escape startup has passed, the enemy only climbs at escapeSpeed and skips all
        // chasing and lane logic.
        if (escaping && escapeTimer < Time.time)
        {
            if (escapeTimer < Time.time)
            {
                owner.Rigid.MovePosition(new Vector2(owner.Wrapper.position.x, owner.Wrapper.position.y + escapeSpeed * Time.deltaTime));
            }
        } else
        {
            if (canEscape)
            {
                // Escape starts when the gap is within escapeVal, e.g. a gap of 10 or less with
                // escapeVal 10. Attacks are then disabled and the Escape animation plays, while
                // the chase below keeps running until escapeStartup passes.
                if (Mathf.Abs(Target.DistanceFallen - owner.Wrapper.position.y) <= escapeVal && !escaping)
                {
                    escaping = true;
                    owner.DisableAttack = true;
                    escapeTimer = Time.time + escapeStartup;
                    owner.CharAnim.SetTrigger("Escape");
                }
            }
            if (owner.TargetSighted)
            {
                float chase = ChaseCalculator();

                newY = Target.DistanceFallen - chase;

                // A new lane is chosen only after the current target lane has been reached and
                // movementTimer has passed.
                if (owner.CurrentLane == owner.TargetLane && movementTimer < Time.time)
                {
                    BaseLevelManager level = UtilityManager.GetLevel();
                    LevelRow lvlSize = level.layoutManager.CalculateRow(body.position.y);


                    int limit = 10;
                    int counter = 0;

                    // A row with no lanes keeps the enemy in its current lane.
                    if (lvlSize.RowLanes <= 0)
                    {
                        owner.TargetLane = owner.CurrentLane;
                    }
                    else
                    {
                         // Picks a random open slot up to 10 times and stops early when a pick
                         // equals the current lane. With no open slots the target lane stays
                         // unchanged, so the loop ends after one pass.
                         do
                        {
                            int[] emptySlots = lvlSize.OpenSlots(true, false, 100, true, false, 0);

                            if (emptySlots.Length > 0)
                            {
                                owner.TargetLane = emptySlots[UtilityManager.rand.Next(0, emptySlots.Length)];
                            }
                            counter++;
                        } while (owner.TargetLane != owner.CurrentLane && counter < limit);
                    }
                } else
                {
                    owner.LaneUpdate();
                }

                // Sideways motion is a fixed step of bankingSpeed per second, e.g. 15 at 50 steps
                // per second gives 0.3 per step.
                if (owner.TargetLane > owner.CurrentLane)
                {
                    newX = owner.Wrapper.position.x + bankingSpeed * Time.deltaTime;
                } else if (owner.TargetLane < owner.CurrentLane)
                {
                    newX = owner.Wrapper.position.x - bankingSpeed * Time.deltaTime;

                } else
                {
                    newX = owner.Wrapper.position.x;
                }

                float zAngle = 0;

                float currentX = owner.Wrapper.position.x;
                // targetX only sizes the bank angle: 50 degrees per unit of the eased step, so a
                // 0.2 step gives a 10 degree tilt.
                float targetX = Mathf.Lerp(body.position.x, BaseLevelManager.CalculatedLane(owner.TargetLane), Time.deltaTime * bankingSpeed);

                if (owner.CurrentLane == owner.TargetLane)
                {
                    // With a generator, the resting facing and wrapper rotation come from it;
                    // otherwise the enemy levels out to zero.
                    if (owner.Generator != null)
                    {
                        owner.Wrapper.rotation = Quaternion.Slerp(owner.Wrapper.rotation, Quaternion.Euler(0, owner.Generator.InitialFacing, zAngle + owner.Generator.EnemyWrapperRotation), Time.deltaTime * 100);
                    }
                    else
                    {
                        owner.Wrapper.rotation = Quaternion.Slerp(owner.Wrapper.rotation, Quaternion.Euler(0, 0, zAngle), Time.deltaTime * 100);

                    }
                } else
                {
                    if (currentX < targetX)
                    {
                        zAngle += Mathf.Abs(currentX - targetX) * 50;
                    } else
                    {
                        zAngle += -Mathf.Abs(currentX - targetX) * 50;
                    }

                    if (owner.Generator != null)
                    {
                        owner.Wrapper.rotation = Quaternion.Slerp(owner.Wrapper.rotation, Quaternion.Euler(0, owner.Generator.InitialFacing, zAngle + owner.Generator.EnemyWrapperRotation), Time.deltaTime * bankingTurnSpeed);
                    }
                    else
                    {
                        owner.Wrapper.rotation = Quaternion.Slerp(owner.Wrapper.rotation, Quaternion.Euler(0, 0, zAngle), Time.deltaTime * bankingTurnSpeed);

                    }
                }

                // bottomPursuitDisable pins x to the body's position, which leaves only the
                // vertical chase.
                if (bottomPursuitDisable)
                {
                    newX = body.position.x;
                }
                owner.Rigid.MovePosition(new Vector2(newX, newY));
            } else if (Mathf.Abs(Target.DistanceFallen - owner.Wrapper.position.y) < chaseVal)
            {
                owner.PlayerSighted();
            }
        }
    }

    /// <summary>
    /// Movement runs in FixedUpdate, so the shared per-frame hook is left empty.
    /// </summary>
    public override void MovementBehaviour() { }

    /// <summary>
    /// A simpler chase that places the enemy exactly chaseVal below the player with no smoothing.
    /// It picks lanes through RandomLane and has no banking or escape.
    /// </summary>
    public void MovementBehaviour2()
    {
        if (owner.TargetSighted)
        {
            float newX = 0f;
            float newY = 0f;
            newY = Target.DistanceFallen - chaseVal;

            if (owner.CurrentLane == owner.TargetLane && movementTimer < Time.time)
            {
                BaseLevelManager level = UtilityManager.GetLevel();
                LevelRow lvlSize = level.layoutManager.CalculateRow(body.position.y);

                int limit = 10;
                int counter = 0;

                do
                {
                    owner.TargetLane = lvlSize.RandomLane(lvlSize.OpenSlots(true, false, 100, true, false, 0));
                    counter++;
                } while (owner.TargetLane != owner.CurrentLane && counter < limit);
            } else
            {
                owner.LaneUpdate();
            }

            if (owner.TargetLane > owner.CurrentLane)
            {
                newX = owner.Wrapper.position.x + bankingSpeed * Time.deltaTime;
            } else if (owner.TargetLane < owner.CurrentLane)
            {
                newX = owner.Wrapper.position.x - bankingSpeed * Time.deltaTime;

            } else
            {
                newX = owner.Wrapper.position.x;
            }

            owner.Rigid.MovePosition(new Vector2(newX, newY));
        } else if (Mathf.Abs(Target.DistanceFallen - owner.Wrapper.position.y) < chaseVal)
        {
            owner.PlayerSighted();
        }
    }

    public override IEnumerator SpecialMovementBehaviour()
    {
        yield break;
    }

    /// <summary>
    /// Sighting starts the gap shrinking, sets reactionTimer and subscribes to the player's boost
    /// and brake events.
    /// </summary>
    public override void TargetSighted()
    {
        base.TargetSighted();
        StartCoroutine(ChaseIncrementer());
        reactionTimer = reactionTime + Time.time;
        owner.CharAnim.SetTrigger("PlayerDetected");
        Player.OnBoost += BoostBehavior;
        Player.OnBrake += BrakeBehavior;
    }

    public void Brake(int playerSpeed)
    {
        // Reacts only to a player speed of 1, and only when the enemy is neither locked on nor
        // already braking.
        if (playerSpeed == 1 && !targetLocked && !braking)
        {
            StartCoroutine(BrakeEffect());
        }
    }

    bool targetLocked;
    float reactionTimer;
    bool braking;
    bool waiting;
    float brakeOverrideSpeed;
    /// <summary>
    /// Zeroes the y target speed and keeps braking set while curSpeed.y still equals the player's
    /// current speed.
    /// </summary>
    IEnumerator BrakeEffect()
    {
        behaviour = "braking";
        braking = true;
        brakeOverrideSpeed = Target.BrakeSpeed;
        owner.CharAnim.SetTrigger("Brake");
        tarSpeed.y = 0;
        while (curSpeed.y == Target.CurrentSpeed)
        {
            yield return null;
        }
        braking = false;
    }
}

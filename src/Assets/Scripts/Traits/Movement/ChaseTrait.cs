/*
 * Moves a chasing enemy through lanes toward the player once it has been sighted, choosing its
 * speed each frame from how far it is above the player. MovementBehaviour registers the pursuit
 * factor with the player, eases speed toward brake, chase, matched-fall or wait speed, steers
 * toward a target lane and banks the wrapper while it changes lanes. Brake is hooked to the
 * player's acceleration event while enabled and starts BrakeEffect, whose braking flag overrides
 * the speed choice. Until TargetSighted sets targetAcquired, the enemy only checks the detection
 * distance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChaseTrait : BaseMovementTrait
{
    private int formationPosition;
    [SerializeField]
    [Tooltip("speed for when in front of and waiting on the player")]
    private float waitSpeed = 15;
    [SerializeField]
    [Tooltip("Speed for when far behind player and needs to reach holding distance")]
    private float chaseSpeed = 15;
    [SerializeField]
    [Tooltip("Speed for dash attack")]
    private float attackSpeed = 15;
    private float speed = 0;
    private float cachedXPos = 0;
    [SerializeField]
    [Tooltip("Speed used for speed of changing lanes")]
    private float bankingSpeed = 15;
    [Tooltip("Speed used for controlling tilting when changing lanes")]
    [SerializeField]
    private float bankingTurnSpeed = 15;
    [SerializeField]
    [Tooltip("Distance at which bat notices and begins pursuing player")]
    private float detectDistance = 15;
    [SerializeField]
    [Tooltip("Distance at which bat moves faster than player to catchup")]
    private float pursueDistance = 15;
    [Tooltip("Distance at which bat assumes player speeds")]
    [SerializeField]
    private float holdingDistance = 7;
    [Tooltip("Wait time between actions")]
    [SerializeField]
    private float maxlaneSwitchTimer = 2;
    [Tooltip("Wait time before responding to player actions")]
    [SerializeField]
    private float reactionTime = 1;
    private float curlaneSwitchTimer;
    private float curDashTimer;
    bool braking = false;

    private Player target;
    private BaseLevelManager level;
    private Player.PlayerPursuitFactor pursuitFactor;

    private enum ChaseType
    {
        Above,
        Below
    }

    bool targetLocked;
    private bool attackReady;


    public override void Awake()
    {
        base.Awake();
        braking = false;
        formationPosition = 0;
        speed = 0;
        cachedXPos = 0;

        level = UtilityManager.GetLevel();
        target = UtilityManager.GetPlayer();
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

    public override IEnumerator SpecialMovementBehaviour()
    {
        yield break;
    }

    public override void Deactivate()
    {
        curSquadPosition = 0;
        targetLocked = false;
    }

    public void OnEnable()
    {
        // OnDisable removes this handler again, so a disabled enemy is not left on the static
        // event.
        Player.OnAccelerationChange += Brake;
    }

    public void OnDisable()
    {
        Player.OnAccelerationChange -= Brake;
    }


    void Reset()
    {
    }

    public override void MovementBehaviour()
    {
        if (targetAcquired)
        {
            // This runs every frame, and the Contains check keeps the player's pursuer list free
            // of duplicates.
            if (!target.Pursuers.Contains(pursuitFactor))
            {
                target.Pursuers.Add(pursuitFactor);
            }

            float spd = 0;

            // Each lerp covers 10 * deltaTime of the gap to the chosen speed, which is about a
            // sixth of the gap per frame at 60 fps.
            float lerpIntensity = 10;

            if (braking)
            {
                spd = Mathf.Lerp(speed, target.BrakeSpeed, lerpIntensity * Time.deltaTime);
            } else if (owner.Wrapper.position.y > target.DistanceFallen + holdingDistance + (formationPosition * 3))
            {
                if (owner.Wrapper.position.y > target.DistanceFallen + pursueDistance + (formationPosition * 3))
                {
                    spd = Mathf.Lerp(speed, chaseSpeed, lerpIntensity * Time.deltaTime);
                } else
                {
                    // Between the holding and pursue distances it matches the player's fall speed.
                    // AccelerationMultiplier is used one-based, so it must be at least 1 to index
                    // FallSpeeds.
                    spd = Mathf.Lerp(speed, target.FallSpeeds[target.AccelerationMultiplier - 1], lerpIntensity * Time.deltaTime);
                }
                // Lane decisions happen at most once every maxlaneSwitchTimer seconds.
                if (curlaneSwitchTimer < Time.time)
                {
                    // The lead enemy (formation position 0 or less) follows the player's lane and
                    // locks on once it shares it. The others pick a random lane only after they
                    // reach their current target lane.
                    if (formationPosition <= 0)
                    {
                        if (owner.CurrentLane == target.CurrentLane)
                        {
                            targetLocked = true;
                        } else
                        {
                            owner.TargetLane = target.CurrentLane;
                        }
                    } else
                    {
                        if (owner.CurrentLane == owner.TargetLane)
                        {
                            LevelRow lvlSize = level.layoutManager.CalculateRow(owner.Wrapper.position.y);
                            // Integer Random.Range excludes the upper bound, so LaneOffset 2 and
                            // RowLanes 5 give lanes 3 to 6.
                            owner.TargetLane = UnityEngine.Random.Range(lvlSize.LaneOffset + 1, lvlSize.RowLanes + lvlSize.LaneOffset);
                        }
                    }

                    curlaneSwitchTimer = Time.time + maxlaneSwitchTimer;
                }
            } else
            {
                spd = Mathf.Lerp(speed, waitSpeed, lerpIntensity * Time.deltaTime);
            }
            speed = spd;
        } else
        {
            // Before sighting, PlayerSighted is called once the player's DistanceFallen is more
            // than detectDistance below the wrapper's y. A wrapper y of exactly 0 is skipped.
            if (level.Player.DistanceFallen < owner.Wrapper.position.y - detectDistance)
            {
                if (owner.Wrapper.position.y != 0)
                {
                    owner.PlayerSighted();
                }
            }
        }

        owner.LaneUpdate();

        // X eases toward the target lane's centre, while y advances by speed units per second.
        float newX = Mathf.Lerp(owner.Wrapper.position.x, BaseLevelManager.CalculatedLane(owner.TargetLane), Time.deltaTime * bankingSpeed);
        float newY = owner.Wrapper.position.y + Time.deltaTime * speed;

        cachedXPos = owner.Wrapper.position.x;

        // The wrapper rests at 180 degrees around z. While changing lanes it tilts 100 degrees per
        // unit moved, e.g. a 0.1 step right aims for 190.
        float zAngle = 180;

        if (owner.CurrentLane == owner.TargetLane)
        {
            zAngle = 180;

            owner.Wrapper.rotation = Quaternion.Slerp(owner.Wrapper.rotation, Quaternion.Euler(0, 0, zAngle), Time.deltaTime * 100);
        } else
        {
            if (cachedXPos < newX)
            {
                zAngle += Mathf.Abs(cachedXPos - newX) * 100;
            } else
            {
                zAngle += -Mathf.Abs(cachedXPos - newX) * 100;
            }

            owner.Wrapper.rotation = Quaternion.Slerp(owner.Wrapper.rotation, Quaternion.Euler(0, 0, zAngle), Time.deltaTime * bankingTurnSpeed);
        }
        // The move goes through the rigidbody rather than the transform, so physics handles the
        // motion.
        rigid.MovePosition(new Vector2(newX, newY));
    }


    public void Brake(int playerSpeed)
    {
        StartCoroutine(BrakeEffect());
    }

    /// <summary>
    /// After reactionTime it plays the brake animation and forces speed to the player's brake
    /// speed. It stays in braking while that speed equals the player's current speed, then clears
    /// braking after another reactionTime.
    /// </summary>
    IEnumerator BrakeEffect()
    {
        Player _player = level.Player;
        yield return new WaitForSeconds(reactionTime);
        owner.CharAnim.SetTrigger("Brake");
        braking = true;
        speed = _player.BrakeSpeed;
        while (speed == _player.CurrentSpeed)
        {
            yield return null;
        }
        yield return new WaitForSeconds(reactionTime);
        braking = false;
    }

    bool targetAcquired;
    /// <summary>
    /// targetAcquired is set only here, and it switches MovementBehaviour from the detection check
    /// to the chase.
    /// </summary>
    public override void TargetSighted()
    {
        targetAcquired = true;
        owner.CharAnim.SetTrigger("PlayerDetected");
    }
    Vector2 currentSpeed;
}

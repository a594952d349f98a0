/*
 * Walks an enemy back and forth horizontally. It reverses when rays from two offset points hit a
 * wall, or hit or miss hazards depending on avoidWater and avoidAir. A turn flips the facing, sets
 * the new speed at once and suppresses further checks for turnDuration through Invoke.
 * CheckForCollisions is virtual so subclasses can replace the test.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PatrolMovementTrait : BaseMovementTrait
{
    /// <summary>
    /// Patrol speed magnitude, taken from tarSpeed.x after base.Start.
    /// </summary>
    protected float patrolSpeed;

    [SerializeField]
    private float turnDuration;

    [SerializeField]
    private bool avoidWater;
    [SerializeField]
    private bool avoidAir;

    protected bool turning;

    /// <summary>
    /// Set in Start. Unity calls OnEnable before Start on the first enable, so OnEnable resets
    /// facing and speed only on later re-enables.
    /// </summary>
    private bool initd;

    /// <summary>
    /// Added to and subtracted from the wrapper position to give the two ray origins.
    /// </summary>
    public Vector3 rayAdj;

    [SerializeField]
    private float detectWallDist = 5;
    [SerializeField]
    private RaycastFacing rayFacing = RaycastFacing.Down;

    public enum RaycastFacing
    {
        Up,
        Down,
        Left,
        Right,
        Forward,
        Back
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

    /// <summary>
    /// Directions are relative to the owner's Body transform. Down, and any value not listed, casts
    /// along -Body.up.
    /// </summary>
    public Vector3 RayFacing
    {
        get
        {
            switch (rayFacing)
            {
                default:
                    return -owner.Body.up;
                case RaycastFacing.Up:
                    return (owner.Body.up);
                case RaycastFacing.Back:
                    return (-owner.Body.forward);
                case RaycastFacing.Forward:
                    return (owner.Body.forward);
                case RaycastFacing.Left:
                    return -owner.Body.right;
                case RaycastFacing.Right:
                    return (owner.Body.right);
            }
        }
    }

    public override void Start()
    {
        base.Start();
        // tarSpeed.x must be positive here, since Turn and OnEnable use patrolSpeed for rightward
        // motion.
        patrolSpeed = tarSpeed.x;
        cachedTarSpeed = tarSpeed;
        initd = true;
    }

    public override void Deactivate()
    {
        turning = false;
    }

    public void OnEnable()
    {
        turning = false;
        if (initd)
        {
            owner.FacingRight = true;
            tarSpeed.x = patrolSpeed;
        }
    }

    public override void MovementBehaviour()
    {
        // Skipping checks while turning stops the enemy flipping back before it has moved clear of
        // what it just hit.
        if (!turning)
        {
            CheckForCollisions();
        }
        Move(AcceleratedPositionFree());
    }

    protected virtual void CheckForCollisions()
    {
        RaycastHit2D[] hits = Physics2D.RaycastAll(owner.Wrapper.position  + rayAdj, RayFacing, detectWallDist);
        if (hits.Length > 0)
        {
            UtilityManager.DrawRayCust(owner.Wrapper.position + rayAdj, RayFacing, detectWallDist, Color.red);
        }
        else
        {
            UtilityManager.DrawRayCust(owner.Wrapper.position + rayAdj, RayFacing, detectWallDist, Color.green);
        }
        // The second ray, from the opposite offset, is cast only if the first caused no turn.
        if (!CheckCollisionsArray(hits))
        {
            hits = Physics2D.RaycastAll(owner.Wrapper.position - rayAdj, RayFacing, detectWallDist);
            if (hits.Length > 0)
            {
                UtilityManager.DrawRayCust(owner.Wrapper.position - rayAdj, RayFacing, detectWallDist, Color.red);
            }
            else
            {
                UtilityManager.DrawRayCust(owner.Wrapper.position - rayAdj, RayFacing, detectWallDist, Color.green);
            }
            CheckCollisionsArray(hits);
        }
    }


    /// <summary>
    /// Turns and returns true on the first Wall-tagged hit, or on the first HazardTrait hit when
    /// avoidWater is set. With avoidAir, it also turns when no hit carries a HazardTrait, including
    /// when nothing was hit.
    /// </summary>
    private bool CheckCollisionsArray(RaycastHit2D[] _hits)
    {
        int waterCount = 0;
        for (int i = 0; i < _hits.Length; i++)
        {
            if (_hits[i].transform.CompareTag("Wall"))
            {
                Turn();
                return true;
            }
            if (_hits[i].collider.GetComponent<HazardTrait>())
            {
                waterCount++;
            }
            if (avoidWater)
            {
                if (waterCount > 0)
                {
                    Turn();
                    return true;
                }
            }
        }
        if (avoidAir)
        {
            if (waterCount == 0)
            {
                Turn();
                return true;
            }
        }
        return false;
    }

    private void Turn()
    {
        turning = true;
        owner.FacingRight = !owner.FacingRight;
        owner.CharAnim.SetTrigger("ChangeDirection");
        if (owner.FacingRight)
        {
            tarSpeed.x = patrolSpeed;
        }
        else
        {
            tarSpeed.x = -patrolSpeed;
        }
        // Copying into curSpeed skips acceleration, so the reversal is instant.
        curSpeed.x = tarSpeed.x;
        // TurnFinished is invoked by name, so renaming it breaks the turn timer.
        Invoke("TurnFinished", turnDuration);
    }

    void TurnFinished()
    {
        turning = false;
    }
}

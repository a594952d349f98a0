/*
 * Drives a footed chaser that moves only vertically. After detection it joins its squad, picks a
 * vertical speed as a multiple of the player's current fall-speed table entry, and toggles the
 * Pursuing animation. When a Ground enemy loses footing, groundBreakout is set, which stops
 * MovementBehaviour until the component is disabled. CanMove also depends on footing. There is no
 * lane switching, so speedX stays zero.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MovementTrait_WallPursuit : BaseMovementTrait
{
    [SerializeField]
    private BaseMovementTrait.GroundCheck groundCheck;
    [SerializeField]
    private Player.PlayerPursuitFactor pursuitFactor;

    private CavernEnemySquad squad;
    private Player target;
    private bool targetLocked;
    private float cachedX;
    private float targetSpeedRatioY;
    private Vector2 cachedSpeed;
    private float speedX;
    private float speedY;
    /// <summary>
    /// Set when a Ground enemy loses footing. MovementBehaviour returns at once while it is set,
    /// and only OnDisable clears it.
    /// </summary>
    bool groundBreakout;

    /// <summary>
    /// Detection happens once the enemy's y plus this distance exceeds the player's DistanceFallen.
    /// </summary>
    [SerializeField]
    private float detectDistance = 40f;
    [SerializeField]
    private float waitingDistance = 25f;
    [SerializeField]
    private float holdingSpeedRatio = 1f;
    [SerializeField]
    private float pursuitSpeedRatio = 1.5f;
    [SerializeField]
    private float waitingSpeedRatio = -0.5f;
    [SerializeField]
    private bool enablePursuitEffects = true;

    private string behaviour = string.Empty;

    private float overrideSpeedRatio = 3f;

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

    /// <summary>
    /// Movement is allowed only while the ground check finds footing under the body.
    /// </summary>
    public override bool CanMove
    {
        get
        {
            if(groundCheck.CheckFooting(body))
            {
                return true;
            }
            return false;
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
    /// Forces detectDistance and waitingDistance positive, so a negative inspector value acts like
    /// its magnitude.
    /// </summary>
    public override void Start()
    {
        base.Start();
        curSquadPosition = 0;
        cachedX = body.position.x;
        if (owner != null && owner.Squad != null)
        {
            squad = owner.Squad;
        }

        detectDistance = Mathf.Abs(detectDistance);
        waitingDistance = Mathf.Abs(waitingDistance);

    }

    public override void Deactivate()
    {
        if (squad != null)
        {
            squad.Squadron.Remove(owner);
        }
        curSquadPosition = 0;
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

    /// <summary>
    /// AccelerationMultiplier is used as a 1-based index into FallSpeeds, so a multiplier of 1
    /// reads FallSpeeds[0].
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
    /// Clearing groundBreakout here lets a re-enabled enemy move again.
    /// </summary>
    public void OnDisable()
    {
        if (squad != null && squad.Squadron.Contains(owner))
        {
            squad.Squadron.Remove(owner);
        }
        if (owner.Generator != null && owner.Generator.Squad != null && owner.Generator.Squad.Squadron.Contains(owner))
        {
            owner.Generator.Squad.Squadron.Remove(owner);
        }
        groundBreakout = false;
    }

    public void OnDestroy()
    {
        if (squad != null && squad.Squadron.Contains(owner))
        {
            squad.Squadron.Remove(owner);
        }
    }

    private float pursuitOffset
    {
        get
        {
            return (curSquadPosition * squadPositionIncrement);
        }
    }

    public override void AttackPrep()
    {
        owner.CharAnim.SetBool("Pursuing", false);
    }

    public override void MovementBehaviour()
    {
        if (!owner.Initd || groundBreakout)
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
                    curSquadPosition = squad.Squadron.FindIndex(x => x == owner);
                }
            }

            // Losing footing on Ground terrain stops pursuit and sets groundBreakout. speedY still
            // comes out zero this frame because the ratio is 0.
            if (terrainMovementType == EnemyMovementType.Ground && !groundCheck.CheckFooting(body))
            {
                targetSpeedRatioY = 0;
                owner.CharAnim.SetBool("Pursuing", false);
                behaviour = "footing not secure";
                groundBreakout = true;
            }
            else if (Mathf.Abs(Body.position.y - Target.DistanceFallen) < waitingDistance || Body.position.y > Target.DistanceFallen)
            { 
                targetSpeedRatioY = pursuitSpeedRatio;
                owner.CharAnim.SetBool("Pursuing", true);
                behaviour = "pursuit";
            }
            else
            {
                owner.CharAnim.SetBool("Pursuing", true);
                // Just past waitingDistance, up to 10 units further, it matches the fall speed;
                // beyond that it uses waitingSpeedRatio. With waitingDistance 25, a gap of 30
                // gives ratio 1 and a gap of 40 gives -0.5.
                if (Mathf.Abs(Body.position.y - Target.DistanceFallen) < waitingDistance + 10 )
                {
                    targetSpeedRatioY = 1f;
                    behaviour = "dunno";

                }
                else
                {
                    targetSpeedRatioY = waitingSpeedRatio;
                    behaviour = "holding";
                }
            }

            // Based on the player's fall-speed table entry, not its live speed. For example, an
            // entry of 20 with pursuitSpeedRatio 1.5 gives 30.
            speedY = Target.FallSpeeds[Target.AccelerationMultiplier - 1] * targetSpeedRatioY;
        }
        else
        {
            tarSpeed = Vector2.zero;
            if (Body.position.y + detectDistance > Target.DistanceFallen)
            {
                behaviour = "idle";
                owner.PlayerSighted();
                TargetSighted();

                // holdingSpeedRatio only applies on the detection frame. SpeedReset then zeroes
                // the stored ratio, and tarSpeed is rebuilt from speedY below.
                speedY = Target.FallSpeeds[0] * holdingSpeedRatio;
                SpeedReset(0f, 0f);
            }
        }

        tarSpeed = new Vector2(speedX, speedY);
        Move(AcceleratedPositionLanes());
    }

    public override IEnumerator SpecialMovementBehaviour()
    {
        yield break;
    }

    public override void TargetSighted()
    {
        base.TargetSighted();
        owner.CharAnim.SetTrigger("PlayerDetected");
    }
}

/*
 * Lunge attack allowed only when the enemy has sighted the player, shares its lane, is within a
 * quarter unit horizontally, is above the player's fall depth and leads its squad. AttackBehaviour
 * turns the enemy into attack pose and drifts at the player's fall speed through the startup. It
 * then leaves the squad, moves each fixed step by attackSpeed.y for attackDuration, and finally
 * restores the cached speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LungeAttackTrait : AttackTrait
{
    [SerializeField]
    private Vector2 attackSpeed;
    [SerializeField]
    private float requiredAttackRotation;
    public override bool CanAttack
    {
        get
        {
            // LaneUpdate runs first so CurrentLane is fresh before the comparison, which gives
            // this getter a side effect.
            owner.LaneUpdate();
            bool valid = false;
            if (owner.TargetSighted && owner.CurrentLane == Target.CurrentLane)
            {
                if (Mathf.Abs(transform.position.x - Target.transform.position.x) < 0.25f)
                {
                    if (owner.Wrapper.position.y > Target.DistanceFallen)

                    {
                        if (owner.Squad != null)
                        {
                            // Only the first squad member may lunge. Removal from the squad after
                            // startup lets the next one lead.
                            if (owner.Squad.Squadron.FindIndex(x => x == owner) == 0)
                            {
                                valid = true;
                            } else
                            {
                                valid = false;
                            }

                        } else
                        {
                            valid = true;
                        }
                    }
                }
            }
            return valid;
        }
    }

    public override IEnumerator AttackBehaviour()
    {
        float timer = Time.time + attackStartup;


        Vector3 cachedSpeed = owner.Movement.CurSpeed;
        if (owner.InWater)
        {
            // Water cuts speed to three quarters, e.g. a fall speed of 20 becomes 15.
            cachedSpeed *= .75f;
        }

        if (owner.Generator != null)
        {
            transform.rotation = Quaternion.Euler(0, owner.Generator.InitialFacing, requiredAttackRotation + owner.Generator.EnemyWrapperRotation);
        } else
        {
            transform.rotation = Quaternion.Euler(0, 0, requiredAttackRotation);
        }

        owner.CharAnim.SetTrigger("AttackStartup");
        while (Time.time < timer)
        {

            cachedSpeed = new Vector3(0, Target.FallSpeeds[Target.AccelerationMultiplier - 1], 0);

            if (owner.InWater)
            {
                cachedSpeed *= .75f;
            }

            owner.Movement.Move(owner.Wrapper.position + cachedSpeed * Time.deltaTime);
            yield return new WaitForFixedUpdate();
        }


        if (owner.Squad != null)
        {
            owner.Squad.Squadron.Remove(owner);
        }


        timer = Time.time + attackDuration;


        owner.CharAnim.SetTrigger("AttackActivation");
        while (Time.time < timer)
        {
            Attack();
            yield return new WaitForFixedUpdate();
        }

        // The target speed after the lunge is the last startup speed, not the speed from before
        // the attack.
        owner.Movement.TargetSpeed = cachedSpeed;
        owner.Movement.SpeedReset();
    }

    public override void Attack()
    {
        Vector3 charPos = owner.Wrapper.position;
        owner.Movement.Move(new Vector2(charPos.x, charPos.y + attackSpeed.y * Time.deltaTime));
    }
}

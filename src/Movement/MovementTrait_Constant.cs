/*
 * Moves an enemy each physics step by the negative of TargetSpeed, optionally adding a random
 * offset on each axis, through the owner's rigidbody. Its per-frame movement, special movement and
 * deactivation hooks do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovementTrait_Constant : BaseMovementTrait
{
    void FixedUpdate()
    {
        float newX = transform.position.x - TargetSpeed.x * Time.deltaTime;
        float newY = transform.position.y - TargetSpeed.y * Time.deltaTime;

        // The random offset is added to the position, not the speed, so each step jitters by up to
        // the variance regardless of deltaTime.
        if (varySpeedX)
        {
            newX += Random.Range(-speedVarianceX, speedVarianceX);
        }

        if (varySpeedY)
        {
            newY += Random.Range(-speedVarianceY, speedVarianceY);
        }

        owner.Rigid.MovePosition(new Vector2(newX, newY));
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

    public override void Deactivate() { }

    bool varySpeedX;
    bool varySpeedY;

    float speedVarianceX;
    float speedVarianceY;

    public override void MovementBehaviour()
    {
    }

    public override System.Collections.IEnumerator SpecialMovementBehaviour()
    {
        yield break;
    }
}

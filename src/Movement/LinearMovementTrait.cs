/*
 * Movement trait that reports it can move but not special-move, while its per-frame movement,
 * special movement and deactivation hooks do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LinearMovementTrait : BaseMovementTrait
{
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

    public override void MovementBehaviour()
    {
    }

    public override void Deactivate()
    {
    }
}

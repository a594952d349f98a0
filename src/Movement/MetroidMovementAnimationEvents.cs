/*
 * Forwards an animation event to the linked Metroid movement trait's orbit speed burst.
 */
using UnityEngine;

public class MetroidMovementAnimationEvents : MonoBehaviour
{
    [SerializeField]
    MovementTrait_Metroid movement;

    public void SpeedBurst()
    {
        movement.CircularSpeedBurst();
    }
}

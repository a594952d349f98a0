/*
 * Moves a wall-bound enemy through a scripted burrow once the player is within chaseDistance
 * vertically. It hides its hitbox, waits for the digging animation, pushes sideways for a random
 * time, then sinks until off screen or blocked. Finally it snaps to the edge of the nearest active
 * wall row. All motion happens in SpecialMovementBehaviour, since the regular movement hooks are
 * empty. iTween eases the speeds and the rotation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MovementTrait_WallBurrow : BaseMovementTrait {

    [SerializeField]
    private string diggingParameter;
    [SerializeField]
    private float diggingDuration;
    [SerializeField]
    private float chaseDistance;
    [SerializeField]
    private float wallClearanceDistance;
    [SerializeField]
    private float burrowSpeed;
    [SerializeField]
    private float turnSpeed;
    [SerializeField]
    private float exposedRotation;
    [SerializeField]
    private float digInRotation;
    [SerializeField]
    private float digOutRotation;
    [SerializeField]
    private float diggingRotation;

    private bool destintionReached;
    private float curXDestination;
    private float curYDestination;
    private float curRotation;

    [SerializeField]
    private BoxCollider2D hitbox;

    private bool earlyBreak;

    [SerializeField]
    private string movementStateName = "Eel Move";

    [SerializeField]
    private float digPastWallDurationMin = 0.2f;
    [SerializeField]
    private float digPastWallDurationMax = 0.5f;
    [SerializeField]
    private float digDownDelayMin = 1f;
    [SerializeField]
    private float digDownDelayMax = 3f;

    [SerializeField]
    private float accelerationSpeed = 0.5f;

    public override bool CanMove
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// True while the wrapper's y is strictly within chaseDistance of the player's DistanceFallen.
    /// For example, chaseDistance 20 with the player at 100 means y between 80 and 120.
    /// </summary>
    public override bool CanSpecialMove
    {
        get
        {
            float playerDistance = UtilityManager.GetPlayer().DistanceFallen;
            if (Mathf.Abs(owner.Wrapper.position.y - playerDistance) < chaseDistance)
            {
                return true;
            }
            return false;
        }
    }

    public override void Awake()
    {
        base.Awake();
        iTween.Init(gameObject);
    }

    public override void Deactivate()
    {
    }

    public override void MovementBehaviour()
    {
    }

    public override IEnumerator SpecialMovementBehaviour()
    {
        //dig below water surface/wall
        earlyBreak = false;
        destintionReached = false;
        float generatorRotationAdjust = owner.Generator.InitialFacing;

        // Facing right gives +1 and a 90-degree roll, and facing left gives -1 and 270, so the
        // sideways push mirrors with facing.
        float facingModifier = 1;
        float facingRotation = 90;

        if(!owner.FacingRight)
        {
            facingModifier = -1;
            facingRotation = 270;
        }

        //shut off collider
        if(hitbox != null)
        {
            // The hitbox stays off for the whole burrow and is restored only at the end of the
            // coroutine.
            hitbox.enabled = false;
        }

        owner.CharAnim.SetBool(diggingParameter, true);

        float timer = Time.time + diggingDuration;

        // Yields one frame so the animator can act on the bool before the loop polls layer 0 for
        // movementStateName.
        yield return null;
        while(!owner.CharAnim.GetCurrentAnimatorStateInfo(0).IsName(movementStateName))
        {
            yield return null;
        }

        owner.Wrapper.rotation = Quaternion.Euler(new Vector3(0f, generatorRotationAdjust, facingRotation));

        Vector3 _curSpeed = Vector3.zero;
        Vector3 _tarSpeed = new Vector2(burrowSpeed * facingModifier, 0);
        curXDestination = owner.Wrapper.position.x + (wallClearanceDistance * -facingModifier);

        //burrow a bit more into the wall
        _tarSpeed = new Vector2(burrowSpeed * facingModifier, 0);
        // Each fixed step adds the eased speed straight to the position, so burrowSpeed is a
        // distance per physics step, not per second.
        timer = Time.time + UnityEngine.Random.Range(digPastWallDurationMin, digPastWallDurationMax);
        while (timer > Time.time)
        {
            _curSpeed = iTween.Vector2Update(_curSpeed, _tarSpeed, accelerationSpeed);
            Move(owner.Wrapper.position + _curSpeed);
            yield return new WaitForFixedUpdate();
        }

        _curSpeed = Vector2.zero;
        timer = Time.time + UnityEngine.Random.Range(digDownDelayMin, digDownDelayMax);
        // Runs until the body is below viewport y -0.2, past the bottom of the camera view, or
        // until TerrainClear finds wall beneath it.
        while (Camera.main.WorldToViewportPoint(body.position).y > -0.2f)
        {
            if (!TerrainClear())
            {
                break;
            }
            // Eases toward a vertical speed equal to the last entry of the player's fall speeds
            // minus 5, four times faster than the sideways push. The speed is scaled by deltaTime
            // when applied.
            _curSpeed = iTween.Vector2Update(_curSpeed, new Vector2(0, owner.Target.FallSpeeds[owner.Target.FallSpeeds.Length - 1] - 5f), accelerationSpeed * 4);
            Move(owner.Wrapper.position + (_curSpeed * Time.deltaTime));
            iTween.RotateTo(owner.gameObject, new Vector3(0, generatorRotationAdjust, 0), 1);
            yield return new WaitForFixedUpdate();
        }

        owner.CharAnim.SetBool(diggingParameter, false);

        iTween.Stop(gameObject);
        // Right-facing enemies are placed left of that row's left edge by WallXAdjust, and
        // left-facing ones right of its right edge.
        LevelRow row = UtilityManager.GetNearestRow(owner.Wrapper.position.y, UtilityManager.GetLevel().layoutManager.ActiveWall.ToArray());
        if (owner.FacingRight)
        {
            owner.Wrapper.position = new Vector3(row.GetLeftEdge2().x - owner.Generator.WallXAdjust, row.RowYPos);
        }
        else
        {
            owner.Wrapper.position = new Vector3(row.GetRightEdge2().x + owner.Generator.WallXAdjust, row.RowYPos);
        }
        owner.Wrapper.rotation = owner.Generator.InitialRotation(owner.FacingRight);

        //turn on collider on
        if (hitbox != null)
        {
            hitbox.enabled = true;
        }
    }

    /// <summary>
    /// True when an 8-unit ray straight down on the wall layer hits nothing.
    /// </summary>
    private bool TerrainClear()
    {
        if(Physics2D.RaycastAll(owner.Wrapper.transform.position, -Vector2.up, 8, UtilityManager.GetLevel().WallLayer).Length == 0)
        {
            return true;
        }
        return false;
    }
}

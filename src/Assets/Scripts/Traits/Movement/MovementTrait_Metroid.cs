/*
 * Moves an enemy in a closing spiral around the player. Each frame it rides along with the
 * player's fall, orbits the player and steps toward it, and it calls PlayerSighted once within
 * triggerDistance. OnEnable resets both speeds, schedules Place after 0.2 seconds and pins the
 * camera's vertical offset, which OnDisable resets. CircularSpeedBurst, driven by an animation
 * event, raises the orbit speed, which then decays back to the default.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MovementTrait_Metroid : BaseMovementTrait
{
    private CavernEnemySquad squad;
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

    [SerializeField]
    float defaultCircleSpeed = 70;
    [SerializeField]
    float burstCircleSpeed = 150;
    [SerializeField]
    float circleDeccelerationRate = 15;
    [SerializeField]
    float defaultApproachSpeed = 10;
    [SerializeField]
    float burstApproachSpeed = 20;
    [SerializeField]
    float approachDeccelerationRate = 5;
    [SerializeField]
    float triggerDistance = 10;
    float circleSpeed = 70;
    float approachSpeed = 10;
    string behaviour = string.Empty;

    public override void Awake()
    {
        base.Start();
        target = UtilityManager.GetPlayer();
    }

    public override void Deactivate() { }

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

    public void CircularSpeedBurst()
    {
        circleSpeed = burstCircleSpeed;
    }

    void OnEnable()
    {
        Invoke("Place", 0.2f);
        circleSpeed = defaultCircleSpeed;
        approachSpeed = defaultApproachSpeed;

        UtilityManager.GetCamera().TriggerYOffsetOverride(LevelCameraScript.TargetY.Mid);
    }

    void OnDisable()
    {
        // The null check skips the offset reset when no camera instance exists.
        if (LevelCameraScript.instance != null)
        {
            LevelCameraScript.instance.TriggerYOffsetReset();
        }
    }

    void Place()
    {
        // Place runs 0.2 seconds after enable through Invoke, so the wrapper may not exist yet;
        // the check covers that case.
        if (owner.Wrapper != null)
        {
            owner.Wrapper.position = LevelCameraScript.ScreenToWorld(new Vector3(.5f, -0.5f));
        }
    }

    public void SetActive(bool enable, bool targetSighted = false)
    {
        enabled = enable;
        if (enable)
        {
            Start();
        }
    }

    public override void MovementBehaviour()
    {
        // A burst decays linearly to the default. With 150, 70 and 15 per second, a burst lasts
        // about 5.3 seconds.
        circleSpeed = Mathf.Max(circleSpeed - (circleDeccelerationRate * Time.deltaTime), defaultCircleSpeed);

        // Adding the player's fall this frame keeps the orbit centred on a moving player before
        // rotating around it.
        owner.Wrapper.position += new Vector3(0, target.CurrentSpeed * Time.deltaTime, 0);
        owner.Wrapper.RotateAround(target.Wrapper.position, Vector3.forward, circleSpeed * Time.deltaTime);
        // MoveTowards never overshoots the player and holds z at -0.1.
        owner.Wrapper.position = Vector3.MoveTowards(owner.Wrapper.position, new Vector3(target.Wrapper.position.x, target.Wrapper.position.y, -0.1f), approachSpeed * Time.deltaTime);

        if (Vector3.Distance(owner.Wrapper.position, target.Wrapper.position) < triggerDistance)
        {
            owner.PlayerSighted();
        }
    }

    public override System.Collections.IEnumerator SpecialMovementBehaviour()
    {
        yield break;
    }
}

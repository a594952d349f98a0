using UnityEngine;

/// <summary>
/// A ProjectileTrait that moves its projectiles relative to the screen and the player's fall speed instead of the scene's layout space.
/// </summary>
public class ProjectileScreenTrait : ProjectileTrait
{
    /// <summary>
    /// Reserved for Loki's Magic Minions
    /// </summary>
    public bool lokiShotBehaviour;
    /// <summary>
    /// Allows adjustment of time to properly simulate collision. Recommended to be roughly equivalent to the time for the bounce animation to play.
    /// </summary>
    public float boostResponseDelay;
    /// <summary>
    /// Allows the defining of a speed for the object that's set, should be paired with an adjustment in BoostResponseDelay
    /// </summary>
    public bool overrideBoostResponse;

    private bool risingVersion;
    private float boostDelayCounter;
    /// <summary>
    /// This should generally be left unchecked
    /// </summary>
    public bool speedOverride;
    private Player player;
    private float fallSpeed;
    private float ratio;
    public float speedRatio = 1.1f;

    private float acceleration = 20f;

    protected override void OnEnable()
    {
        base.OnEnable();
        player = UtilityManager.GetPlayer();
    }

    /// <summary>
    /// Initializes the projectile.
    /// </summary>
    /// <param name="_owner">Ranged attacker that launched the projectile.</param>
    /// <param name="shotDir">Vector3 that represents the direction the projectile should be sent in.</param>
    /// <param name="_hitchhiker">Cavern Enemy</param>
    /// <param name="_velocity">Directional velocity for the projectile.</param>
    /// <param name="_isRising">If set to <c>true</c> will fall slower like mid bounce, and not be impacted by player boosting.</param>
    public virtual void Init(IRangedAttackerObject _owner = null, Vector3 shotDir = new Vector3(), CavernEnemy _hitchhiker = null, float _velocity = 0, bool _isRising = false)
    {
        base.Init(_owner, shotDir, _hitchhiker, _velocity);
        // Resets burst and re-enables the component so a reused projectile runs FixedUpdate again.
        burst = false;
        risingVersion = _isRising;
        speedOverride = false;
        enabled = true;

        // Loki shots start still unless the camera is flipped.
        if (lokiShotBehaviour)
        {
            if (!(LevelCameraScript.instance.IsFlipped))
            {
                fallSpeed = 0f;
            }
            else
            {
                // Players can't boost/bounce so to get a feel equal to between bounces, it's faster here.
                fallSpeed = player.FallSpeeds[player.AccelerationMultiplier - 1];
            }

            // Here ratio is an offset added to speed, not a multiplier: FallSpeeds[0] of 10 gives
            // 11.
            ratio = player.FallSpeeds[0] * 1.1f;
        }
        else
        {
            // Players can't boost/bounce so to get a feel equal to between bounces, it's faster here.
            fallSpeed = player.FallSpeeds[player.AccelerationMultiplier - 1];
            ratio = speedRatio;
        }
        // Boost reactions are ignored until boostResponseDelay seconds after Init.
        boostDelayCounter = Time.time + boostResponseDelay;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    protected override void Update()
    {
    }

    /// <summary>
    /// Applies physics.
    /// </summary>
    protected void FixedUpdate()
    {
        if (!burst)
        {
            if (lokiShotBehaviour)
            {
                // Unflipped: zero speed by default, -30 while braking, bouncing or hit, and -20
                // during any boost phase.
                if (!(LevelCameraScript.instance.IsFlipped))
                {
                    fallSpeed = 0f;
                    if (player.State == Player.PlayerState.Brake
                        || player.State == Player.PlayerState.Bounce
                        || player.State == Player.PlayerState.HitUp)
                    {
                        fallSpeed = -30f;
                    }
                    else if (player.State == Player.PlayerState.PreBoost
                             || player.State == Player.PlayerState.Boost
                             || player.State == Player.PlayerState.SuperBoost)
                    {
                        fallSpeed = -20f;
                    }
                }
                else
                {
                    if (player.State == Player.PlayerState.Brake
                        || player.State == Player.PlayerState.Bounce
                        || player.State == Player.PlayerState.HitUp)
                    {
                        // Flipped: match the player's speed plus the ratio offset, for example 10
                        // + 11 = 21 while braking.
                        fallSpeed = player.FallSpeeds[0] + ratio;
                    }
                    else
                    {
                        fallSpeed = player.CurrentSpeed + ratio;
                    }
                }


                // Rising shots move the opposite way at the same speed.
                if (!risingVersion)
                {
                    transform.position += new Vector3(0f, fallSpeed * Time.fixedDeltaTime, 0f);
                }
                else
                {
                    transform.position -= new Vector3(0f, fallSpeed * Time.fixedDeltaTime, 0f);
                }
            }
            else
            {
                if (torque != 0f && rigid != null)
                {
                    // Time.deltaTime inside FixedUpdate is the fixed step.
                    rigid.MoveRotation(rigid.rotation + torque * Time.deltaTime);
                }
                // Refreshed every step, so speedRatio edits apply live; the Loki branch keeps the
                // value from Init.
                ratio = speedRatio;
                float targetSpd = player.FallSpeeds[player.AccelerationMultiplier - 1];
                // Braking drops the target to the slowest tier, FallSpeeds[0].
                if (player.State == Player.PlayerState.Brake)
                {
                    targetSpd = player.FallSpeeds[0];
                }
                // After the delay, boosting lowers the target one tier (clamped 0..2), unless
                // overrideBoostResponse keeps the normal target.
                if (Time.time > boostDelayCounter)
                {
                    // just in case the player is still in a boost state due to movement happening after logic
                    if (player.State == Player.PlayerState.Boost || player.State == Player.PlayerState.SuperBoost)
                    {
                        if (!overrideBoostResponse)
                        {
                            // Projectiles should fall slower while the player is boosting.
                            targetSpd = player.FallSpeeds[Mathf.Clamp(player.AccelerationMultiplier - 2, 0, 2)];
                        }
                    }
                }
                // For instances where the projectile should instantly stop when bouncing off, but continue when bounced back.
                if (speedOverride)
                {
                    // Speed changes by at most 20 per physics step, unscaled by time.
                    fallSpeed = Mathf.MoveTowards(fallSpeed, 0f, acceleration);
                }
                else
                {
                    fallSpeed = Mathf.MoveTowards(fallSpeed, targetSpd * ratio, acceleration);
                }
                if (risingVersion)
                {
                    // Rising shots move the opposite way at half speed: fallSpeed 20 gives 10
                    // units per second.
                    transform.position -= new Vector3(0f, fallSpeed/2f * Time.fixedDeltaTime, 0f);
                }
                else
                {
                    transform.position += new Vector3(0f, fallSpeed * Time.fixedDeltaTime, 0f);
                }
            }
        }
    }
}

using UnityEngine;

/// <summary>
/// A ProjectileTrait that moves its projectiles relative to the screen and the player's fall speed instead of the scene's layout space.
/// </summary>
public class ProjectileScreenBounceTrait : ProjectileTrait
{
    /// <summary>
    /// Allows adjustment of time to properly simulate collision. Recommended to be roughly equivalent to the time for the bounce animation to play.
    /// </summary>
    public float boostResponseDelay;

    private bool risingVersion;
	private float boostDelayCounter;
	/// <summary>
	/// This should generally be left unchecked
	/// </summary>
    public bool speedOverride = false;
    private Player player;
    private float fallSpeed;
    public float speedRatio = 1.1f;
    public float xVelocity = 5f;

    private float acceleration = 10.3f;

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
        risingVersion = _isRising;
        // Cleared on every Init so a reused projectile starts moving again.
        speedOverride = false;

        // Players can't boost/bounce so to get a feel equal to between bounces, it's faster here.
        fallSpeed = player.FallSpeeds[player.AccelerationMultiplier-1];
        // Boost reactions are ignored until boostResponseDelay seconds after launch.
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
            if (torque != 0f && rigid != null)
            {
                // Inside FixedUpdate, Time.deltaTime returns the fixed step.
                rigid.MoveRotation(rigid.rotation + torque * Time.deltaTime);
            }
            float ratio = speedRatio;
            // AccelerationMultiplier must be at least 1, since it indexes FallSpeeds from the
            // current tier.
            float targetSpd = player.FallSpeeds[player.AccelerationMultiplier - 1];
            // While boosting, the target drops one tier, clamped to 0..2: multiplier 1 stays at
            // index 0, and multiplier 4 uses index 2.
            if (Time.time > boostDelayCounter)
            {
                // just in case the player is still in a boost state due to movement happening after logic
                if (player.State == Player.PlayerState.Boost || player.State == Player.PlayerState.SuperBoost)
                {
                    // Projectiles should fall slower while the player is boosting.
                    targetSpd = player.FallSpeeds[Mathf.Clamp(player.AccelerationMultiplier - 2, 0, 2)];

                }
            }
            // For instances where the projectile should instantly stop when bouncing off, but continue when bounced back.
            if (speedOverride)
            {
                // MoveTowards changes speed by at most acceleration per physics step, unscaled by
                // time; at 50 steps per second that is up to 515 units per second.
                fallSpeed = Mathf.MoveTowards(fallSpeed, 0f, acceleration);
            }
            else
            {
                fallSpeed = Mathf.MoveTowards(fallSpeed, targetSpd * ratio, acceleration);
            }
            // X moves at xVelocity per second, scaled by the shot's X direction; Y follows
            // fallSpeed.
            transform.position += new Vector3(shotDirection.x * (xVelocity * Time.fixedDeltaTime), fallSpeed * Time.fixedDeltaTime, 0f);
        }
    }
}

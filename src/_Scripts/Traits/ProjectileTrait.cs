using UnityEngine;
using System.Collections;

/// <summary>
/// Enables a projectile to behave as a projectile
/// </summary>
public class ProjectileTrait : MonoBehaviour, IPortable
{
    protected Collider2D[] hitbox;
    /// <summary>
    /// The project's rigidbody.
    /// </summary>
    protected Rigidbody2D rigid;

    [SerializeField]
    private CavernObstacleObjectType obstacleType;
    private IRangedAttackerObject owner;
	
	protected bool burst = false;

    [SerializeField]
    protected float defaultVelocity;
    [SerializeField]
    protected float defaultTorque;
    [SerializeField]
    protected bool enforeRotation;
    /// <summary>
    /// Toggles whether forces should direct the projectile, or direct positioning. Force should be avoided when tight control or rotation or positioning is required.
    /// </summary>
    [Tooltip("Toggles whether forces should direct the projectile, or direct positioning. " +
        "Force should be avoided when tight control or rotation or positioning is required.")]
    [SerializeField]
    protected bool nonForceMovement;

    protected float velocity;
    protected float torque;
    protected Vector3 shotDirection;
    private Animator animator;
    private CavernEnemy hitchhiker;
	private bool customVelocityActive = false;
	private float customVelocity;
    [SerializeField]
    private bool archonDirectionalHack;
	
	public bool teleported;
	public bool ignoreTeleport;
	
	public float Velocity
	{
		get { return velocity; }
		set { velocity = value; }
	}
	
	public float Torque
	{
		get { return torque; }
		set { torque = value; }
	}
	
	public Vector3 ShotDirection
	{
		get { return shotDirection; }
		set { shotDirection = value; }
	}
	
	public CavernObstacleObjectType ObstacleType
	{
		get { return obstacleType; }
	}
	
	public CavernEnemy Hitchhiker
	{
		get { return hitchhiker; }
		set { hitchhiker = value; }
	}
	

    /// <summary>
    /// Initializes the projectile.
    /// </summary>
    /// <param name="_owner">Ranged attacker that launched the projectile.</param>
    /// <param name="shotDir">Vector3 that represents the direction the projectile should be sent in.</param>
    /// <param name="_hitchhiker">Cavern Enemy</param>
    /// <param name="_velocity">Directional velocity for the projectile.</param>
    public virtual void Init(IRangedAttackerObject _owner = null, Vector3 shotDir = new Vector3(), CavernEnemy _hitchhiker = null, float _velocity = 0)
    {
        owner = _owner;
        burst = false;
	    // Every child collider is re-enabled, so a reused projectile can hit again.
	    for (int i=0; i<hitbox.Length; i++)
	    {
		    hitbox[i].enabled = true;
	    }
        // A zero direction means none was given; fall back to the object's right vector.
        if (shotDir != default(Vector3))
        {
			shotDirection = shotDir;
        }
        else
        {
            shotDirection = transform.right;
        }
        // A nonzero speed is remembered and reapplied on later OnEnable calls; zero clears that
        // but keeps the current velocity.
        if (_velocity != 0f)
        {
            customVelocityActive = true;
            customVelocity = _velocity;
            velocity = customVelocity;
        }
        else
        {
            customVelocityActive = false;
        }
        // The impulse uses velocity as set by OnEnable or above; it is skipped when movement is
        // positional.
        if(!nonForceMovement)
            rigid.AddForce(shotDirection * velocity, ForceMode2D.Impulse);
        hitchhiker = _hitchhiker;
    }

    private void Awake()
    {
        animator = GetComponent<Animator>();
	    hitbox = GetComponentsInChildren<Collider2D>();
        rigid = rigidbody2D;
        // Zero center of mass makes MoveRotation spin around the pivot.
        rigid.centerOfMass = Vector2.zero;
    }

    /// <summary>
    /// Resets the velocity and torque to defaults and resets the shot to the neutral direction.
    /// </summary>
    protected virtual void OnEnable()
    {
        shotDirection = transform.right;
	    burst = false;

	    for (int i=0; i<hitbox.Length; i++)
	    {
		    hitbox[i].enabled = true;
	    }

        // Exact angle check: only a shot pointing at 270 degrees is halved, so 8 becomes 4, and
        // this takes precedence over any custom velocity.
        if (archonDirectionalHack && transform.rotation.eulerAngles.z == 270f)
        {
            velocity = defaultVelocity / 2f;
        }
        else if (customVelocityActive)
        {
            velocity = customVelocity;
        }
        else
        {
            velocity = defaultVelocity;
        }
        torque = defaultTorque;
    }

    /// <summary>
    /// Update loop changes the position and rotation of the projectile for physics.
    /// </summary>
    protected virtual void Update()
    {
        if (!burst)
        {
            Vector3 moveDir = ShotDirection;

            if (rigid != null)
            {
                if (nonForceMovement)
                {
                    rigid.centerOfMass = Vector2.zero;
                    // Moves against ShotDirection at velocity units per second; force-driven
                    // bodies only rotate here.
                    rigid.MovePosition(transform.position - moveDir * velocity * Time.deltaTime);
                }
                if (torque != 0f)
                {
                    rigid.MoveRotation(rigid.rotation + torque * Time.deltaTime);
                }
            }
            else
            {
                // Without a body, moves in local space along the normalized direction.
                transform.Translate(moveDir.normalized * (velocity * Time.deltaTime), transform);
            }
        }
    }
	
	
	public bool Teleported
	{
		get{ return teleported; }
		set{ teleported = value; }
	}
	
	public bool IgnoreTeleport
	{
		get{ return ignoreTeleport; }
	}
	
	public void Teleport(Vector3 dest, int newLane, bool spotTeleport = true, bool isLeft = false)
	{
		// Jumps straight to dest and starts the tint fade.
		transform.position = dest;
		StartCoroutine(TeleportColorize());
	}
	
	private IEnumerator TeleportColorize()
	{
		SpriteRenderer rend = GetComponentInParent<SpriteRenderer>();
		if (rend == null) yield break;
		
		
		// Flashes magenta, then fades to white over about colorLerpDur (2 s); each step lerps from
		// the current color, so the fade speeds up.
		rend.color = new Color(1f, 0f , 1f, 1f);
		float colorLerpT = 0f;
		float colorLerpDur = 2f;
		
		while (colorLerpT < 1f)
        {
			rend.color = Color.Lerp(rend.color, Color.white, colorLerpT);
			colorLerpT += Time.deltaTime / colorLerpDur;
			yield return null;
		}
		
		rend.color = Color.white;
	}
}

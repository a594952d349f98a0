/*
 * Drives a beam attack as a timed coroutine with three phases: charge-up, firing and wind-down.
 * Each phase sets the same "Prepping" and "Firing" animator bools on the owner, the laser and any
 * port laser instance, and switches the hit colliders in colls. The colliders are on only during
 * the firing window. Before the beam starts, the owner's movement is frozen and bottom pursuit can
 * be paused. Afterwards the owner's vertical speed is restored and a new cooldown begins.
 */
using UnityEngine;
using System.Collections;

public class AttackTrait_ShootBeam : AttackTrait
{
	[SerializeField]
	private TilingLaserTrait laser;
	[SerializeField]
	private Animator laserAnim;
	[SerializeField]
	private DamagingTrait damager;
	[SerializeField]
	private bool haltsMovement;
	[SerializeField]
	private Collider2D[] colls;


	public override void Awake()
	{
		base.Awake();
		// Starts the cooldown at spawn, so the first beam cannot fire until attackCooldown seconds
		// after Awake.
		this.attackCooldownTimer = Time.time + this.attackCooldown;
	}

	private void OnEnable()
	{
		// Hit colliders stay off while the laser object is shown, until AttackBehaviour reaches
		// its firing phase.
		foreach (Collider2D coll in this.colls)
		{
			coll.enabled = false;
		}
		this.laser.gameObject.SetActive(true);
	}

	private void OnDisable()
	{
		this.laser.gameObject.SetActive(false);
	}

	public override IEnumerator AttackBehaviour()
	{
		Vector3 cachedSpeed = Vector3.zero;
		if (this.owner.Movement != null)
		{
			// Only the vertical speed is kept, so a speed of (3, -8) is restored as (0, -8).
			cachedSpeed = new Vector3 (0f,	this.owner.Movement.CurSpeed.y);
			this.owner.DisableMovement = true;
		}

		MovementTrait_BottomPursuit butt = owner.GetComponent<MovementTrait_BottomPursuit>();
		// Bottom pursuit is paused only when haltsMovement is set; the same condition lifts the
		// pause after wrap-up.
		if (butt != null && haltsMovement)
		{
			butt.bottomPursuitDisable = true;
		}

		this.owner.CharAnim.SetBool ("Prepping", true);
		this.laserAnim.SetBool ("Prepping", true);

		if (this.laser.PortLaserInstance != null)
		{
			this.laser.PortLaserInstance.Anim.SetBool ("Prepping", true);
		}

		float timer = Time.time + this.attackStartup;
		foreach (Collider2D coll in this.colls)
		{
			coll.enabled = false;
		}
		while (Time.time < timer)
		{
			yield return null;
		}

		this.owner.CharAnim.SetBool ("Firing", true);
		this.laserAnim.SetBool ("Firing", true);

		if (this.laser.PortLaserInstance != null)
		{
			this.laser.PortLaserInstance.Anim.SetBool ("Firing", true);
		}

		timer = Time.time + this.attackDuration;
		// Turning these colliders on is what lets the beam hit, and only for attackDuration
		// seconds.
		foreach (Collider2D coll in this.colls)
		{
			coll.enabled = true;
		}
		while (Time.time < timer)
		{
			yield return null;
		}

		this.owner.CharAnim.SetBool ("Prepping", false);
		this.owner.CharAnim.SetBool ("Firing", false);
		this.laserAnim.SetBool ("Prepping", false);
		this.laserAnim.SetBool ("Firing", false);

		if (this.laser.PortLaserInstance != null)
		{
			this.laser.PortLaserInstance.Anim.SetBool ("Prepping", false);
			this.laser.PortLaserInstance.Anim.SetBool ("Firing", false);
		}

		timer = Time.time + this.attackWrapup;
		foreach (Collider2D coll in this.colls)
		{
			coll.enabled = false;
		}
		while (Time.time < timer)
		{
			yield return null;
		}

		if (this.owner.Movement != null)
		{
			// SpeedReset copies the restored TargetSpeed straight into the current speed, so the
			// owner resumes at once instead of easing back up.
			this.owner.Movement.TargetSpeed = cachedSpeed;
			this.owner.Movement.SpeedReset();
		}

		if (butt != null && haltsMovement)
		{
			butt.bottomPursuitDisable = false;
		}

		this.attackCooldownTimer = Time.time + this.attackCooldown;
		// This is reset whether or not Movement existed, while it was set to true only when
		// Movement was present.
		this.owner.DisableMovement = false;
	}

	public override bool CanAttack
	{
		get{ 
			// The test is strict, so on the exact frame the cooldown ends the attack is still
			// unavailable.
			if (this.attackCooldownTimer < Time.time)
				return true;
			return false;
		}
	}

	public override void Attack()
	{
	}
}

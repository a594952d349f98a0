/*
 * Fires one projectile, with an optional slow-down that brackets the shot. The projectile is
 * spawned through ObstacleManager and then wired to the owner. Between shots, the fire-rate stat
 * is recomputed from the owner's height. AttackBehaviour eases the owner's vertical speed to zero
 * and waits through the startup time. It then triggers the "Shoot" animation and fires, waits
 * through the wrap-up time, and eases the speed back. CanAttack decides readiness by combining
 * distance to the target with that cooldown, either with AND or with OR.
 */
using UnityEngine;
using System.Collections;

public class AttackTrait_ShootProjectile : AttackTrait
{
	[SerializeField]
	private Transform projectilePrefab;
	[SerializeField]
	private Transform projectileEmitter;
	[SerializeField]
	private Vector3 defaultScale;
	[SerializeField]
	private BaseCavernGeneratorComponent.ModifieableStatF fireRate;
	/// <summary>
	/// Seconds spent easing speed down before the shot and back up after it; zero or less skips
	/// both ramps.
	/// </summary>
	public float movementChangeDuration = 0.0f;
	[SerializeField]
	private float attackRange = 30.0f;
	[SerializeField]
	private float defaultRotation = 90.0f;
	[SerializeField]
	private CavernObstacleObjectType shotType = CavernObstacleObjectType.WebbedShot_Normal;
	/// <summary>
	/// When true, being in range or being off cooldown is enough to attack; when false, both are
	/// required.
	/// </summary>
	public bool eitherOrAttackCriteria = false;


	public override void Awake()
	{
		base.Awake();
		// The first cooldown is the fire-rate stat evaluated at the spawn height.
		this.attackCooldownTimer = Time.time + this.fireRate.CalculatedValue(0f,this.transform.position.y);
	}

	public override IEnumerator AttackBehaviour()
	{
		Vector3 cachedSpeed = Vector3.zero;
		if (this.owner.Movement != null)
		{
			cachedSpeed = new Vector3 (0f,	this.owner.Movement.CurSpeed.y);
			if (this.movementChangeDuration > 0.0f)
			{
				float start = cachedSpeed.y;
				float end = 0.0f;
				float t = 0.0f;
				// The coroutine runs MovementBehaviour itself each frame while it ramps. For
				// example, with a start y of -10 and a duration of 0.5, the target at t = 0.25 is
				// -5.
				while (t < this.movementChangeDuration)
				{
					this.owner.Movement.TargetSpeed = new Vector3 (0f, Mathf.Lerp (start, end, t / this.movementChangeDuration));
					this.owner.Movement.MovementBehaviour();
					yield return null;
					t += Time.deltaTime;
				}
			}
		}

		float timer = Time.time + this.attackStartup;
		while (Time.time < timer)
		{
			yield return null;
		}

		// The trigger and the spawn happen on the same frame, after startup has fully elapsed.
		this.owner.CharAnim.SetTrigger("Shoot");
		this.Attack();

		timer = Time.time + this.attackWrapup;
		while (Time.time < timer)
		{
			yield return null;
		}

		if (this.movementChangeDuration > 0.0f)
		{
			float start = 0.0f;
			float end = cachedSpeed.y;
			float t = 0.0f;
			while (t < this.movementChangeDuration)
			{
				this.owner.Movement.TargetSpeed = new Vector3 (0f, Mathf.Lerp (start, end, t / this.movementChangeDuration));
				this.owner.Movement.MovementBehaviour();
				yield return null;
				t += Time.deltaTime;
			}
		}

		if (this.owner.Movement != null)
		{
			this.owner.Movement.TargetSpeed = cachedSpeed;
			this.owner.Movement.SpeedReset();
		}
		// The cooldown uses the owner's height at the end of the attack, so it can differ from the
		// value computed in Awake.
		this.attackCooldownTimer = Time.time + this.fireRate.CalculatedValue(0f,this.owner.Wrapper.position.y);
	}

	public override bool CanAttack
	{
		get
		{
			if (this.Target == null)
			{
				return false;
			}

			if (this.eitherOrAttackCriteria)
			{
				// Range is the vertical gap between the target's DistanceFallen and the owner. For
				// example, 100 against 80 gives 20, which is inside the default range of 30.
				if (Mathf.Abs(this.Target.DistanceFallen - this.owner.Wrapper.position.y) < this.attackRange || this.attackCooldownTimer < Time.time)
				{
					return true;
				}
			}
			else
			{
				if (Mathf.Abs(this.Target.DistanceFallen - this.owner.Wrapper.position.y) < this.attackRange && this.attackCooldownTimer < Time.time)
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Does the same as Attack but spawns from a caller-supplied transform, and it refreshes the
	/// cooldown only when an owner is set.
	/// </summary>
	public void OverrideAttack(Transform shotOrigin)
	{
		Transform cachedProjectileEmitter = shotOrigin;

		Transform obj = ObstacleManager.SpawnObstacle(this.projectilePrefab.name, cachedProjectileEmitter.position, this.projectilePrefab, true);
		ProjectileTrait projectile = obj.GetComponent<ProjectileTrait>();

		BreakableProperty breakable = obj.GetComponent<BreakableProperty>();
		if (breakable != null)
			breakable.Init(this.owner);

		LaneDeactivateProperty lane = obj.GetComponent<LaneDeactivateProperty>();
		if (lane != null)
		{
			// The lane component's self-destruct coroutine is started on that component, so it
			// runs on the projectile rather than on this attack.
			lane.StartCoroutine(lane.SelfDestruct());
		}

		if (projectile != null)
		{
			// Parenting briefly to the emitter and zeroing the local pose places the projectile at
			// the emitter. Its rotation becomes the emitter's rotation turned by defaultRotation
			// about z. Unparenting then leaves it free in world space.
			projectile.transform.parent = cachedProjectileEmitter.transform;
			projectile.transform.localPosition = Vector3.zero;
			projectile.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,this.defaultRotation));
			projectile.transform.parent = null;
			projectile.transform.localScale = this.defaultScale;
		}
		projectile.Init(this.owner,cachedProjectileEmitter.up,null,0);

		if (this.owner != null)
		{
			this.attackCooldownTimer = Time.time + this.fireRate.CalculatedValue(0f,this.owner.Wrapper.position.y);
		}
	}

	public void SetOwner()
	{

	}

	public override void Attack()
	{
		Transform cachedProjectileEmitter = this.projectileEmitter;

		// Spawning is keyed by the prefab's name, with the prefab passed as the fallback template.
		Transform obj = ObstacleManager.SpawnObstacle(this.projectilePrefab.name, cachedProjectileEmitter.position, this.projectilePrefab, true);
		ProjectileTrait projectile = obj.GetComponent<ProjectileTrait>();

		BreakableProperty breakable = obj.GetComponent<BreakableProperty>();
		if (breakable != null)
			breakable.Init(this.owner);

		LaneDeactivateProperty lane = obj.GetComponent<LaneDeactivateProperty>();
		if (lane != null)
		{
			lane.StartCoroutine(lane.SelfDestruct());
		}

		if (projectile != null)
		{
			projectile.transform.parent = cachedProjectileEmitter.transform;
			projectile.transform.localPosition = Vector3.zero;
			projectile.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,this.defaultRotation));
			projectile.transform.parent = null;
			projectile.transform.localScale = this.defaultScale;
		}
		// The projectile's direction is the emitter's up axis, not its rotated local axis.
		projectile.Init(this.owner,cachedProjectileEmitter.up,null,0);

		this.attackCooldownTimer = Time.time + this.fireRate.CalculatedValue(0f,this.owner.Wrapper.position.y);
	}
}

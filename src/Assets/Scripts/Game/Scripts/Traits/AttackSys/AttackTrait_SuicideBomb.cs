/*
 * Releases a bomb when its owner dies, instead of through the normal attack cycle. OnEnable and
 * OnDisable keep the component subscribed to the static CavernEnemy.OnDeath event only while it is
 * enabled. The listener filters for its own owner and schedules Attack by name, and Attack spawns
 * the bomb at the emitter. Update also damages the owner each frame that it drifts too far from
 * the target's height. Since that damage can kill the owner, it can lead to the bomb as well.
 */
using UnityEngine;
using System.Collections;

public class AttackTrait_SuicideBomb : AttackTrait
{
	[SerializeField]
	private Transform projectileEmitter;
	[SerializeField]
	private ProjectileTrait bombPrefab;
	private Transform tr;
	[SerializeField]
	private float lonelinessThreshold = -5f;


	public override void Awake()
	{
		base.Awake();
		this.tr = this.transform;
		this.attackCooldownTimer = Time.time + this.attackCooldown;
	}

	private void OnEnable()
	{
		// The event is static, so it fires for every enemy's death; unsubscribing in OnDisable
		// keeps a disabled component from reacting.
		CavernEnemy.OnDeath += this.OnDeathListener;
	}

	private void OnDisable()
	{
		CavernEnemy.OnDeath -= this.OnDeathListener;
	}

	private void OnDeathListener(EnemyTypes type, CavernEnemy enemy, bool playerKill = false, bool suicideHit = false)
	{
		if (enemy.Equals (this.owner))
		{
			// Unity's Invoke looks up "Attack" by its string name 0.1 seconds later, so renaming
			// the method would stop the bomb without a compile error.
			Invoke ("Attack", 0.1f);
		}
	}

	private void Update()
	{
		// With a threshold of -5, an owner at y 110 and a target at 100 gives 105 > 100, so the
		// owner takes 10 damage that frame.
		if (this.tr.position.y + lonelinessThreshold > this.Target.DistanceFallen)
		{
			this.owner.DealDamage(10, false, false, false, false, false, false, true);
		}
	}

	public override IEnumerator AttackBehaviour()
	{
		this.Attack();
		yield break;
	}

	public override bool CanAttack
	{
		get
		{
			// Never ready, so the bomb comes only from the death listener.
			return false;
		}
	}

	public override void Attack()
	{
		Transform cachedProjectileEmitter = this.projectileEmitter;

		Transform obj = ObstacleManager.SpawnObstacle(this.bombPrefab.name, cachedProjectileEmitter.position, this.bombPrefab.transform, true);
		ProjectileTrait projectile = obj.GetComponent<ProjectileTrait>();

		BreakableProperty breakable = obj.GetComponent<BreakableProperty>();
		if (breakable != null)
			breakable.Init(this.owner);

		if (projectile != null)
		{
			projectile.transform.parent = cachedProjectileEmitter.transform;
			projectile.transform.localPosition = Vector3.zero;
			projectile.transform.localRotation = Quaternion.identity;
			projectile.transform.parent = null;
		}
		projectile.Init(this.owner,cachedProjectileEmitter.up,null,0);

		this.attackCooldownTimer = Time.time + this.attackCooldown;
	}
}

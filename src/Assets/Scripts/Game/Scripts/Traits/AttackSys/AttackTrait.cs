/*
 * Abstract base for an enemy attack: serialized cooldown, startup, duration and wrapup times plus
 * a behaviour type, with subclasses supplying CanAttack, Attack and the AttackBehaviour coroutine.
 * Awake caches the owning CavernEnemy and the transform and clears attackActive, so a subclass
 * overriding Awake must call the base for owner and tr to be set. Target asks UtilityManager for
 * the player on every read.
 */
using UnityEngine;
using System.Collections;

public abstract class AttackTrait : MonoBehaviour
{
	[SerializeField]
	protected float attackCooldown;
	[SerializeField]
	protected float attackStartup;
	[SerializeField]
	protected float attackDuration;
	[SerializeField]
	protected float attackWrapup;
	[SerializeField]
	private AttackBehaviorType attackType;
	protected CavernEnemy owner;
	protected Transform tr;
	protected float attackCooldownTimer;
	protected bool attackActive;

	public AttackBehaviorType AttackType
	{
		get
		{
			return this.attackType;
		}
	}

	public bool AttackActive
	{
		get
		{
			return this.attackActive;
		}
	}

	protected Player Target
	{
		get
		{
			return UtilityManager.GetPlayer();
		}
	}

	public abstract bool CanAttack
	{
		get;
	}

	public virtual void Awake()
	{
		this.owner = UtilityManager.GetComponentAll<CavernEnemy>(this.gameObject);
		this.tr = this.transform;
		this.attackActive = false;
	}

	public virtual void TargetSighted()
	{
	}

	public abstract IEnumerator AttackBehaviour();

	public abstract void Attack();
}

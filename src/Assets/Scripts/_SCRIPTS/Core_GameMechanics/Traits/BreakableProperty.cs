/*
 * Makes an object breakable. Collisions and triggers decide whether it breaks. Break plays
 * particles and the Break animator trigger, can reward an attacking player, raises both break
 * events and spawns a fan of fragment projectiles, then waits breakDuration before optionally
 * deactivating the object. Owners, registered roots and colliders whose root is this object never
 * break it. A one-frame startup guard and the isBreaking flag stop spawn contacts and repeated
 * hits from starting a second break. Fragments that are themselves breakable are registered to
 * ignore one another, this object and the owner.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class BreakableProperty : MonoBehaviour 
{
    #region Events
	/// <summary>
	/// ObjectBreak carries the enum name and BetterObjectBreak the breakTag string; Break raises
	/// both with the same player flag.
	/// </summary>
	public delegate void ObjectBreak(BreakableObjectName _name, bool _playerBreak=false);
	public delegate void BetterObjectBreak(string _name, bool _playerBreak=false);

    public static event BetterObjectBreak OnBetterObjectBreak;
    public static event ObjectBreak OnObjectBreak;
	#endregion

    #region Components
    private Collider2D hitbox;
	private ParticleSystem[] particles;
    #endregion

    #region Properties
    //"enemyOwner" is required for functions such as pickaxe destruction so the enemy can be told to spread out upon death
    private IRangedAttackerObject owner;
	[SerializeField]
	private CavernEnemy enemyOwner;
	[Tooltip("If true, will deactivate object after break, otherwise destroys object")]
	[SerializeField]
	private bool deactivateAfterBreak = true;
	[SerializeField]
	private bool breaksBreakables = true;

    [SerializeField]
    private BreakableObjectName objectName;
	[SerializeField]
	private float breakDuration;
	[SerializeField]
	private bool ignoreWall;
    /// <summary>
    /// When set, a player contact breaks this only while that player is attacking.
    /// </summary>
    public bool requireAttack;

	[Tooltip("Used for changing the projectile/object speed upon break")]
	[SerializeField]
	private bool breakSpeedOverride;
	[SerializeField]
	private float breakSpeed;

	[SerializeField]
	private bool manualBreakTrigger;
	[SerializeField]
	private bool manualEnemyTriggerOverride;

	[SerializeField]
	private bool starstuffOnBreak;
	[SerializeField]
	private int starstuffGain;

	[SerializeField]
	private bool maintainCollidersOnBreak;

    /// <summary>
    /// Example: with distance 2 and this object at y 10, a player collider breaks it only at y 8 or
    /// lower.
    /// </summary>
    public bool breakOnlyBelowPlayer;
    public float breakOnlyBelowPlayerDistance;

    public string breakTag;
    /// <summary>
    /// Another BreakableProperty breaks this one only if its priority is at least this one's, so
    /// equal priorities break each other.
    /// </summary>
    public int breakPriority;
    #endregion

    #region Break Projectile
    [SerializeField]
	private ProjectileTrait break_projectile;

	[SerializeField]
	private int break_amount;

	[SerializeField]
	private int break_preSpread;

	[Tooltip("angle at which the resulting shots diverge/fan out")]
	[SerializeField]
	private float break_spread;
    #endregion

    #region Internals
    private bool startingUp;
	private Animator animator;
	private bool isBreaking;
	/// <summary>
	/// Holds root GameObjects that never break this. It is created in Awake, so Init and
	/// RegisterAsIgnored need Awake to have run first.
	/// </summary>
	private List<GameObject> ignoreObjs;
	#endregion

    #region Code

    public void Awake()
	{        
		animator = UtilityManager.GetComponentAll<Animator>(gameObject);
		hitbox = UtilityManager.GetComponentAll<Collider2D>(gameObject);

		if(animator != null)
		{
			animator.ResetTrigger("Break");
		}
        particles = GetComponentsInChildren<ParticleSystem>();

		ignoreObjs = new List<GameObject>();
	}

	public void Init(IRangedAttackerObject _owner)
	{
		if(_owner != null)
		{
			owner = _owner;
			// The cast requires any non-null owner to be a CavernEnemy, otherwise it throws
			// InvalidCastException.
			enemyOwner = (CavernEnemy)owner;

			RegisterAsIgnored(_owner.gameObject);
		}
	}

	//Bandaid hack but we need it!
	IEnumerator StartupHack()
	{
		// While this is true, Collision drops every contact for the first frame after enabling.
		startingUp = true;

		yield return null; // Prevents the first collision with the spawn entity/parent

		startingUp = false;
	}

	void OnEnable()
	{
		StartCoroutine(StartupHack());

		isBreaking = false;
		if(animator != null)
		{
			animator.ResetTrigger("Break");
		}

		if(enemyOwner != null)
		{
			// Stops the owning enemy's collider from hitting this hitbox.
			Physics2D.IgnoreCollision(enemyOwner.rigidbody2D.collider2D, hitbox);
		}
		// Re-enables every child collider that a previous break disabled, so a reused object can
		// collide again.
		Collider2D[] allCols = GetComponentsInChildren<Collider2D>();
		foreach(Collider2D coll in allCols)
		{
			coll.enabled = true;
		}
	}

	public void OnCollisionEnter2D(Collision2D coll)
	{
		Collision(coll.collider);
	}

	public void OnTriggerEnter2D(Collider2D coll)
	{
		Collision(coll);
	}

	private void Collision(Collider2D coll)
	{
		if(startingUp)
		{
			return;
		}
		if(manualBreakTrigger)
		{
			return;
		}

		// Skips colliders whose hierarchy root is this object.
		if(coll.transform.root == transform)
		{
			return;
		}
		if(ignoreObjs != null && ignoreObjs.Contains(coll.transform.root.gameObject))
		{
			return;
		}
		if(owner != null)
		{
			if(owner.gameObject == coll.gameObject)
			{
				return;
			}
		}

		//Dont break when a bouncer is on!
		BounceTrait bt = GetComponent<BounceTrait>();
		if(bt != null && bt.isActiveAndEnabled)
		{
			return;
		}

		Player p = coll.gameObject.GetComponentInParent<Player>();
		BreakableProperty bp = coll.gameObject.GetComponentInParent<BreakableProperty>();
		// Checks run in order: player, then a CavernEnemy on the collider itself, then another
		// breakable, then tags. Only the first match is used.
		if(p != null)
		{
            if(breakOnlyBelowPlayer)
            {
                if (coll.transform.position.y > transform.position.y - breakOnlyBelowPlayerDistance)
                {
                    return;
                }
            }

			// For a player, this follows the below-player check and comes before the invincibility
			// check in CheckPlayerCollision.
			if(requireAttack && !p.IsAttacking)
			{
				return;
			}

			if(CheckPlayerCollision(p))
			{
				Break(p);
			}
		}
		else if(coll.gameObject.GetComponent<CavernEnemy>() && !manualEnemyTriggerOverride)
		{
			//Checks if specifically a CavernEnemy is the one triggering the interaction
			Break();
		}
		else if(bp != null)
		{
			if(bp.breakPriority >= breakPriority)
			{
				Break();
			}
		}
		else if(IsCollisionTag(coll.gameObject.tag))
		{
			Break();
		}
	}

	private bool CheckPlayerCollision(Player player)
	{
		if(player == null)
		{
			return false;
		}

		if(player.IsInvincible)
		{
			return false;
		}

		return true;
	}

	private bool IsCollisionTag(string hitTag)
	{
		// Any of these four tags breaks the object. Wall breaks it too unless ignoreWall is set.
		if(hitTag == "Harmful" || hitTag == "Lethal" || hitTag == "Enemy" || hitTag == "LethalToPlayer")
		{
			return true;
		}
		else if(hitTag == "Wall" && !ignoreWall)
		{
			return true;
		}

		return false;
	}
    #endregion

	#region Team & Object Handling
	public void RegisterAsIgnored(GameObject obj)
	{
		ignoreObjs.Add(obj);
	}
	#endregion

	#region Projectile Handling
	//Breaks the object.
	//If a player occurs, send to Break(Player player) instead to reward them on a successful break
	public void Break(Player player=null, DamagingTrait damager=null)
	{
		// A damager whose root is registered as ignored cannot break this.
		if(damager != null && ignoreObjs.Contains(damager.transform.root.gameObject))
		{
			return;
		}
		
		// Calling this while inactive or already breaking does nothing.
		if(gameObject.activeInHierarchy && !isBreaking)
		{
			if(player != null)
			{
				// Only an attacking player triggers the events, AttackSuccessful and the starstuff
				// reward. A non-attacking player still breaks the object, but without these.
				if(player.IsAttacking)
				{
					if(OnObjectBreak != null)
					{
						OnObjectBreak(objectName, true);
					}
                    if (OnBetterObjectBreak != null)
                    {
                        OnBetterObjectBreak(breakTag, true);
                    }

					player.AttackSuccessful(transform);

					if(starstuffOnBreak)
					{
						player.UpdateScore(starstuffGain);
						player.TriggerOrePickupEffects();
					}
				}
			}

			// A damager break raises both events with the player flag set to false. A call with
			// neither a player nor a damager raises no events.
			if(damager != null)
			{
				if(OnObjectBreak != null)
				{
					OnObjectBreak(objectName, false);
				}
				if (OnBetterObjectBreak != null)
				{
					OnBetterObjectBreak(breakTag, false);
				}
			}

			StartCoroutine(DeactivateBreakObj());
		}
	}

	IEnumerator DeactivateBreakObj()
	{
		// Set before anything else so that overlapping Break calls are rejected until the wait
		// below ends.
		isBreaking = true;
		
		if(!maintainCollidersOnBreak)
		{
			Collider2D[] allCols = GetComponentsInChildren<Collider2D>();
			foreach(Collider2D coll in allCols)
			{
				// Colliders tagged Lethal stay enabled through the break.
				if(!coll.CompareTag("Lethal"))
				{
					coll.enabled = false;
				}
			}
		}

		ProjectileTrait projectile = GetComponent<ProjectileTrait>();

		if(particles != null)
		{
			for(int i = 0; i < particles.Length; i++)
			{
				// Particle systems tagged CodeIgnore are left alone.
				if(particles[i].CompareTag("CodeIgnore"))
				{
					continue;
				}
				
				particles[i].gameObject.SetActive(true);
				particles[i].Play();
			}
		}

		if(animator != null)
		{
			animator.SetTrigger("Break");
		}

		if(breakSpeedOverride)
		{
			BaseMovementTrait movement = GetComponent<BaseMovementTrait>();
			if(movement != null)
			{
				// Only the vertical target speed is replaced; x keeps its current value.
				movement.TargetSpeed = new Vector2(movement.TargetSpeed.x, breakSpeed);
				movement.SpeedReset();
			}

			if(projectile != null)
			{
				// The projectile stays disabled for the whole break and is re-enabled after the
				// wait.
				projectile.enabled = false;
				projectile.StopAllCoroutines();
				rigidbody2D.velocity = Vector2.zero;
			}
		}


		//CREATE BROKEN PART PROJECTILES
		if(break_projectile != null)
		{
			List<BreakableProperty> breakList = new List<BreakableProperty>();

			// Fragments fan out around z. For example, preSpread 30, spread 15 and amount 3 give
			// angles of 30, 45 and 60 degrees.
			float ang = break_preSpread;
			for(int i = 0; i < break_amount; i++)
			{
				Transform projectileTr = ObstacleManager.SpawnObstacle(break_projectile.ObstacleType, transform.position, break_projectile.transform, true);
				ProjectileTrait newProjectile = projectileTr.GetComponent<ProjectileTrait>();
				newProjectile.transform.rotation = Quaternion.Euler(0f, 0f, ang);
				newProjectile.Init(owner, Vector3.zero, null, 0f);

				ang += break_spread;

				if(projectileTr.GetComponent<BreakableProperty>())
				{
					breakList.Add(projectileTr.GetComponent<BreakableProperty>());
				}
			}

			//Register them as ignored objects
			for(int i = 0; i < breakList.Count; i++)
			{
				// Every ordered pair is registered, so no two fragments break each other when they
				// spawn together.
				for(int j = 0; j < breakList.Count; j++)
				{
					if(i != j)
					{
						breakList[i].RegisterAsIgnored(breakList[j].gameObject);
					}
				}
				breakList[i].RegisterAsIgnored(gameObject);

				if(owner != null)
				{
					breakList[i].RegisterAsIgnored(owner.gameObject);
				}
			}
		}
		

		//Wait to properly deactivate
		float timer = Time.time + breakDuration;
		while(timer > Time.time)
		{
			yield return null;
		}

		if(projectile != null)
		{
			projectile.enabled = true;
		}

		isBreaking = false;

		// If false, the object stays active with isBreaking cleared, so a direct Break call can
		// break it again.
		if(deactivateAfterBreak)
		{

			gameObject.SetActive(false);
		}
	}
    #endregion
}

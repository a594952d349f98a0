/*
 * Runs one pooled cavern enemy from activation to death. OnEnable resets per-activation state and
 * adds the enemy to EnemyManager.ActiveEnemiesList. Init then places and orients it and starts the
 * Behaviour coroutine, and OnDisable removes it from the list again. Each Behaviour frame primes
 * one attack trait and one movement trait from components on the same object, and attacking takes
 * priority over moving. Damage, water, boost and portal handlers end in Die, which raises static
 * events, switches off traits and colliders, and plays a death animation; DeathCallback then
 * tidies up and deactivates the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CavernEnemy : MonoBehaviour, IBlowable, IRangedAttackerObject, IMovingEntity, IPortable
{
	/// <summary>
	/// Raised by Die for every death; playerKill and suicideKill carry Die's playerDeath and
	/// suicideHit flags, and the other death causes are not passed on.
	/// </summary>
	public delegate void Death(EnemyTypes type, CavernEnemy enemy, bool playerKill = false, bool suicideKill = false);
	public static event Death OnDeath;

	public delegate void Port(EnemyTypes type);
	public static event Port OnPort;

	/// <summary>
	/// Raised from OnWaterEnter only for Terran enemies, and only while inWater is still false.
	/// </summary>
	public delegate void EnemyWaterDeath();
	public static event EnemyWaterDeath OnEnemyWaterDeath;

	/// <summary>
	/// Raised by Die with scoreVal for every death, whatever its cause.
	/// </summary>
	public delegate void EnemyScoreUpdate(int score);
	public static event EnemyScoreUpdate OnEnemyScoreUpdate;

	public delegate void Spawn(CavernEnemy enemy);
	public static event Spawn OnSpawn;

	CavernEnemyGenerator generator;
	CavernEnemySquad squad;

	[SerializeField]
	protected Transform body;

	Transform wrapper;
	GameObject go;
	
	Rigidbody2D rigid;
	
	Animator charAnim;
	[SerializeField]
	Animator statusAnim;

	SpriteRenderer charRenderer;

	Player player;
	
	bool isAlive = true;
	bool isIdle = true;
	bool facingRight = true;
	bool attackReady = true;
	
	int currentLane;
	int targetLane;
	
	bool disableMovement;
	bool disableAttack;

	public AttackTrait primaryAttack;
	public BaseMovementTrait primaryMovement;

	BaseMovementTrait [] movements;
	AttackTrait [] attacks;

	BaseMovementTrait primedMovement;
	AttackTrait primedAttack;

	
	bool isStunned;
	bool targetSighted;
	
	[SerializeField]
	float initialFacing = 0f;

	[SerializeField]
	EnemyTypes enemyType;
	[SerializeField]
	EnemyMovementType enemyMovementType;

	[SerializeField]
	BaseCavernGeneratorComponent.ModifieableStat agressionRank;

	[SerializeField]
	bool startTargettingPlayer = false;

	[SerializeField]
	Vector3 initialRotation = Vector3.zero;

	[SerializeField]
	int scoreVal = 5;
	[SerializeField]
	int maxHealth = 1;
	[SerializeField]
	int maxStunTimer;

	int curHealth;
	int curStunTimer;

	[SerializeField]
	protected bool wallVulnerable = false;
	[SerializeField]
	protected bool invincible = false;
	[SerializeField]
	protected bool webbable = true;
	[SerializeField]
	protected bool shockable = false;
	[SerializeField]
	protected bool boostable = false;

	[SerializeField]
	protected WaterSurvivability acquaticType = WaterSurvivability.Terran;
	[SerializeField]
	protected bool ignoreCleanup = false;
	public bool waterSpawner = false;
	[SerializeField]
	protected float waterStateSpeedChange = 0f;

	[SerializeField]
	protected float enemyWrapperRotation = 0f;
	[SerializeField]
	protected float enemyBodyRotation = 0f;

	protected bool initd = false;

	[SerializeField]
	bool triggerBehaviour = true;

	float yRot = 0f;

	BoxCollider2D[] colliders;

	bool inWater;

	[SerializeField]
	ParticleSystem boostParticles;
	[SerializeField]
	float boostStartup = 0.25f;
	[SerializeField]
	float boostSpeed = -80f;
	bool boosting = false;

	public bool teleported = false;
	[SerializeField]
	bool ignoreTeleport = false;
	[SerializeField]
	bool dieOnTeleport = false;

	public CavernEnemyGenerator Generator{ get { return generator; } }

	public CavernEnemySquad Squad { get { return squad; } }

	public Transform Wrapper { get { return wrapper; } }
	public Transform Body { get { return body; } }
	public GameObject GO { get { return go; } }

	public SpriteRenderer CharRenderer { get { return charRenderer; } }
	public Rigidbody2D Rigid { get { return rigid; } }
	public Animator CharAnim { get { return charAnim; } }

	public EnemyTypes EnemyType { get { return enemyType; } }
	public EnemyMovementType EnemyMovementType { get { return enemyMovementType; } }

	/// <summary>
	/// Depends on how far the player has fallen, so it needs player, which Start assigns.
	/// </summary>
	public int AgressionRank { get { return agressionRank.CalculatedValue(0f, player.DistanceFallen); } }

	public Player Target { get { return player; } }

	public bool IsAlive { get { return isAlive; } }

	/// <summary>
	/// Clamped so that overkill damage reports 0 instead of a negative value.
	/// </summary>
	public int Health { get { return Mathf.Clamp(curHealth, 0, maxHealth); } }

	public bool Webbable { get { return webbable; } }
	public bool Shockable { get { return shockable; } }
	public bool Boostable { get { return boostable; } }

	public virtual bool Invincible { get { return invincible; } }

	public WaterSurvivability AcquaticType { get { return acquaticType; } }

	public bool IgnoreCleanup { get { return ignoreCleanup; } }

	public bool DisableMovement { get { return disableMovement; } set { disableMovement = value; } }
	public bool DisableAttack { get { return disableAttack; } set { if(!value && primedAttack != null) primedAttack.StopCoroutine(primedAttack.AttackBehaviour());
			if(!value && primaryAttack != null) primaryAttack.StopCoroutine(primaryAttack.AttackBehaviour());
		disableAttack = value; } }

	public BaseMovementTrait Movement{ get{ return primedMovement; } }
	public AttackTrait Attack { get { return primedAttack; } }

	public bool TargetSighted { get { return targetSighted; } }

	public bool FacingRight { get { return facingRight; } 
		set{ facingRight = value;
			
			if(facingRight)
			{
	
			}
		}
	}

	public int CurrentLane { get { return currentLane; } }

	public int TargetLane { get { return targetLane; } set{ targetLane = value; } }

	public bool Initd { get { return initd; } }

	#region Basic

	//called first
	protected virtual void Awake()
	{
		// Without a serialized body, the root transform serves as both wrapper and body.
		if(body == null)
			body = transform;

		wrapper = transform;
		go = body.gameObject;
		
		rigid = rigidbody2D;

		charAnim = body.GetComponent<Animator>();

		charRenderer = body.GetComponent<SpriteRenderer>();

		// Traits are gathered once, from the root object only; their order decides which one
		// Behaviour primes when no primary trait is set.
		movements = GetComponents<BaseMovementTrait>();

		attacks = GetComponents<AttackTrait>();

		// Cached for the water handlers, which toggle only the non-trigger boxes.
		colliders = GetComponentsInChildren<BoxCollider2D>();
	}

	//called second
	protected virtual void Start()
	{
		player = UtilityManager.GetPlayer();

	}

	//called when the object is enabled
	void OnEnable()
	{
		isAlive = true;
		attackReady = true;
		
		// Clears any lane target left over from the previous use of this pooled object.
		targetLane = currentLane;
		
		targetSighted = startTargettingPlayer;
		
		body.rotation = Quaternion.identity;
		
		// Paired with the Remove in OnDisable, so the list holds only enabled enemies.
		EnemyManager.ActiveEnemiesList.Add(this);

		if(statusAnim != null)
			statusAnim.enabled = false;

		// In the Calypso_Deep biome the enemy counts as already in water, so its first
		// OnWaterEnter does not raise OnEnemyWaterDeath.
		if(UtilityManager.GetLevel().CurrentBiome.biomeType == BiomeType.Calypso_Deep)
			inWater = true;
		else inWater = false;

		// Re-enables every child collider, undoing the shutdown in Die.
		Collider2D[] binders = GetComponentsInChildren<Collider2D>();
		if(binders.Length > 0)
		{
			for (int i = 0; i < binders.Length ; i++) 
			{
				binders[i].enabled = true;
			}
		}
		disableAttack = false;
		disableMovement = false;

		if(charRenderer != null)
			charRenderer.enabled = true;

		if(charAnim != null)
		{
			if(acquaticType == WaterSurvivability.Terran)
				charAnim.SetFloat("InWater", 1);
			else charAnim.SetFloat("InWater", 0);
		}

		// With an AcquaticTransformationTrait present, the traits keep their current enabled state
		// (Die leaves them off), and only the primary traits below are switched back on.
		if(GetComponent<AcquaticTransformationTrait>() == null)
		{
			foreach(BaseMovementTrait mvmt in movements)
			{
				mvmt.enabled = true;
			}

			foreach(AttackTrait atk in attacks)
			{
				atk.enabled = true;
			}
		}

		if(primaryAttack != null)
			primaryAttack.enabled = true;

		if(primaryMovement != null)
			primaryMovement.enabled = true;
	}

	void OnDisable()
	{
		// Initd reads false until the next Init call.
		initd = false;

		// StopAllCoroutines below ends Boost before its own cleanup can run, so enemy damage is
		// switched off here instead.
		if(boosting)
		{
			boosting = false;
			DamagingTrait trait = GetComponent<DamagingTrait>(); 
			if(trait != null)
			{
				trait.DamagesEnemies = false;
			}
		}

		EnemyManager.ActiveEnemiesList.Remove(this);
		if(LevelCameraScript.instance != null)
			LevelCameraScript.instance.TriggerYOffsetReset_Pursuers();

		StopAllCoroutines();
	}

	void Deparent()
	{
		transform.parent = null;
	}

	#endregion

	/// <summary>
	/// Must run after activation: it restores health, position, lanes and rotation, then (re)starts
	/// the Behaviour loop.
	/// </summary>
	public virtual void Init(Vector3 pos = default(Vector3), CavernEnemyGenerator _generator = null, Quaternion _newRot = default(Quaternion), bool _facingRight = true)
	{
		generator = _generator;
			
		if(generator != null)
			squad = generator.Squad;

		// Mathf.Clamp checks the minimum first, so maxHealth 3 gives 3, while maxHealth 0 gives 1;
		// an enemy always starts with at least 1 health.
		curHealth = Mathf.Clamp(maxHealth, 1, maxHealth);
		
		if(charRenderer != null)
			charRenderer.color = new Color(255f, 255f, 255f, 255f);
		
		wrapper.position = pos;
		
		facingRight = _facingRight;
		
		// transform and wrapper are the same object (see Awake), so this is the spawn position's
		// lane.
		currentLane = UtilityManager.ReturnLane(transform.position.x);
		targetLane = currentLane;
		
		isAlive = true;
		
		initd = true;
		
		// yRot is only stored here; the generator's InitialFacing overrides it, and the wrapper's
		// rotation comes from _newRot.
		yRot = 0f;
		if(enemyMovementType == EnemyMovementType.Ground && !facingRight)
			yRot = 180f;

		if(_generator != null)
			yRot = _generator.InitialFacing;
		
		wrapper.localRotation = _newRot;
		body.localRotation = Quaternion.Euler(initialRotation);
		
		// Stopping by name first keeps a repeated Init from leaving two Behaviour loops running;
		// stopping by name only affects coroutines that were started by name.
		StopCoroutine("Behaviour");
		StartCoroutine("Behaviour");
	}

	public void LaneUpdate()
	{
		// Snaps to the target lane once the body is within 1 unit of that lane's x; for example, a
		// lane centre of 10 and body x of 9.4 differ by 0.6, so currentLane becomes targetLane.
		if(Mathf.Abs(body.position.x - BaseLevelManager.CalculatedLane(targetLane)) < 1f)
		{
			currentLane = targetLane;
		}
		else currentLane = UtilityManager.ReturnLane(wrapper.position.x);
	}

	protected virtual IEnumerator Behaviour()
	{
		while(isAlive)
		{ 
			// A serialized primary trait always wins; otherwise the first enabled trait that
			// reports CanAttack is primed.
			if(primaryAttack != null)
			{
				primedAttack = primaryAttack;
			}
			else
			{
				primedAttack = null;
				foreach(AttackTrait atk in attacks)
				{
					if(atk.isActiveAndEnabled && atk.CanAttack)
					{
						primedAttack = atk;
						break;
					}
				}
			}

			if(primaryMovement != null)
			{
				primedMovement = primaryMovement;
			}
			else
			{
				primedMovement = null;
				foreach(BaseMovementTrait mvmt in movements)
				{
					if(mvmt.isActiveAndEnabled)
					{
						primedMovement = mvmt;
						break;
					}
				}
			}

			// Attacks take priority over movement, and awaiting the attack coroutine pauses
			// movement until the attack finishes.
			if(!disableAttack && primedAttack != null && primedAttack.CanAttack)
			{
					if(primedMovement != null)
						primedMovement.AttackPrep();

					yield return StartCoroutine(primedAttack.AttackBehaviour());
			}
			else if(!disableMovement && primedMovement != null)
			{
				// Special movement is awaited as a coroutine, while ordinary MovementBehaviour is
				// called once per frame.
				if(primedMovement.CanSpecialMove)
				{
					yield return StartCoroutine(primedMovement.SpecialMovementBehaviour());
				}
				else
				{
					primedMovement.MovementBehaviour();
				}
			}

			// The single-frame yield stops the loop from spinning within one frame when nothing
			// was started.
			yield return null;

		}
	}

	private void DeactivateEnemy()
	{
		isAlive = true;
		
		isStunned = false;
		attackReady = true;
		
		curHealth = Mathf.Clamp(maxHealth, 1, maxHealth);
		charRenderer.color = new Color(255f, 255f, 255f, 255f);
		
		if(wrapper != null)
			wrapper.localRotation = Quaternion.identity;
		
		if(body != null)
		{
			body.localRotation = Quaternion.identity;
		}

		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// The score update fires for every cause of death, including suicide and portal deaths.
	/// </summary>
	private void Die(bool playerDeath = false, bool webDeath = false, bool waterDeath = false, bool shockDeath = false, bool airDeath = false, bool wallDeath = false, bool portalDeath = false, bool suicideHit = false)
	{
		if(OnDeath != null)
			OnDeath(enemyType, this, playerDeath, suicideHit);

		if(OnEnemyScoreUpdate != null)
			OnEnemyScoreUpdate(scoreVal);


		// Traits are switched off so that nothing moves or attacks during the death animation.
		foreach(BaseMovementTrait mvmt in movements)
		{
			mvmt.enabled = false;
		}
		foreach(AttackTrait atk in attacks)
		{
			atk.enabled = false;
		}

		Collider2D[] binders = GetComponentsInChildren<Collider2D>();
		if(binders.Length > 0)
		{
			for (int i = 0; i < binders.Length ; i++) 
			{
				binders[i].enabled = false;
			}
		}

		// Ends the Behaviour and Boost loops; StopAllCoroutines halts them at once.
		isAlive = false;
		
		LevelCameraScript.instance.TriggerYOffsetReset_Pursuers();
		StopAllCoroutines();

		// Started after StopAllCoroutines so that it keeps running; it slides the enemy down until
		// the object is deactivated.
		if(portalDeath)
			StartCoroutine(TeleportDeath());

		if(charAnim != null)
		{
			if(charAnim)
			{
				if(webDeath)
				{
					charAnim.SetTrigger("Webbed");
				}
				else if(shockDeath)
				{
					// Only a shock death also shows the status animator.
					charAnim.SetTrigger("Die");
					if(statusAnim != null)
						statusAnim.enabled = true;
				}
				else if(waterDeath)
				{
					charAnim.SetTrigger("Die");
				}
				else
				{
					charAnim.SetTrigger("Die");
				}
			}
			else
			{
				charAnim.Play("Idle");
				gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Restores the resting orientation, detaches child audio that is still playing so the sound
	/// can finish, and then deactivates the enemy.
	/// </summary>
	public void DeathCallback()
	{
		if(enemyMovementType == EnemyMovementType.Ground && !facingRight)
			yRot = 180f;
		else yRot = 0f;

		wrapper.localRotation = Quaternion.Euler(0f, yRot, enemyWrapperRotation);
		body.localRotation = Quaternion.identity;

		AudioSource [] sources = GetComponentsInChildren<AudioSource>();

		if(sources != null && sources.Length > 0)
		{
			foreach (AudioSource src in sources) 
			{
				// Skips the root's own audio, which is deactivated together with the enemy.
				if(src.isPlaying && !src.gameObject.Equals(this.gameObject))
				{
					src.transform.parent = null;
					// Runs on the level manager because the enemy is about to become inactive, and
					// coroutines do not run on an inactive object.
					UtilityManager.GetLevel().StartCoroutine(AudioRemoval(src));
				}
			}
		}
		
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Polls every frame until the detached clip stops, then destroys its object.
	/// </summary>
	IEnumerator AudioRemoval(AudioSource aud)
	{
		for(;;)
		{
			if(aud.isPlaying)
			{
				yield return null;
			}
			else break;
		}

		Destroy(aud.gameObject);
	}

	/// <summary>
	/// Uses the generator's rotation when one is set; otherwise left-facing ground enemies turn 180
	/// degrees around y.
	/// </summary>
	public virtual void Idle()
	{
		isIdle = true;
		
		isStunned = false;
		
		charRenderer.color = new Color(255f, 255f, 255f, 255f);

		if(enemyMovementType == EnemyMovementType.Ground && !facingRight)
			yRot = 180f;
		else yRot = 0f;


		if(generator != null)
		{
			wrapper.rotation = generator.InitialRotation(facingRight);
		}
		else wrapper.localRotation = Quaternion.Euler(0f, yRot, enemyWrapperRotation);

		body.localRotation = Quaternion.identity;
	}

	private void AttackState()
	{
		isIdle = false;
		isStunned = false;
		
		if(charAnim != null)
		{
			charAnim.SetTrigger("Attack");
		}
	}

	/// <summary>
	/// Sets targetSighted and forwards the sighting to every cached trait, whether or not it is
	/// enabled.
	/// </summary>
	public void PlayerSighted()
	{
		targetSighted = true;
		
		foreach(BaseMovementTrait mvmt in movements)
		{
			mvmt.TargetSighted();
		}

		foreach(AttackTrait atk in attacks)
		{
			atk.TargetSighted();
		}
	}

	public bool InWater{ get{ return inWater; } }

	public void OnWaterEnter()
	{
		if(charAnim != null)
			charAnim.SetFloat("InWater", 1);

		if(acquaticType == WaterSurvivability.Terran)
		{

			float yDif = UnityEngine.Camera.main.WorldToViewportPoint(wrapper.position).y;

			// Outside viewport y 0..1 the enemy is hidden at once; only beyond -0.1..1.1 does it
			// also go through Die. For example, y = 1.05 hides it without raising OnDeath, while y
			// = 1.2 does both.
			if(yDif > 1f || yDif < 0f)
			{
				wrapper.gameObject.SetActive(false);
			}

			if(OnEnemyWaterDeath != null && !inWater)
				OnEnemyWaterDeath();
			
			inWater = true;
			
			Vector3 viewpoint = UnityEngine.Camera.main.WorldToViewportPoint(wrapper.position); 
			
			if(viewpoint.y > 1.1 || viewpoint.y < -0.1f)
			{
				Die(false, false, true, false, false, false, false, false);
			}
			else
			{
				// Turns off the solid colliders so the enemy stops colliding, while its trigger
				// colliders stay on.
				foreach(BoxCollider2D box in colliders)
				{
					if(!box.isTrigger)
						box.enabled = false;
				}
				
				DisableAttack = true;
				DisableMovement = true;
				
				// Stops Behaviour, so a Terran enemy stays idle in the water.
				StopAllCoroutines();
				
				rigid.velocity = Vector2.zero;

				// A non-zero waterStateSpeedChange makes the enemy drift vertically while it is in
				// the water.
				if(waterStateSpeedChange != 0f)
				{
					StartCoroutine(WaterMovementCoroutine());
				}
			}
		}
		else
		{
			// Non-Terran enemies get their solid colliders back and resume attacking and moving.
			foreach(BoxCollider2D box in colliders)
			{
				if(!box.isTrigger)
					box.enabled = true;
			}
			
			DisableAttack = false;
			DisableMovement = false;
			
			if(waterStateSpeedChange != 0f)
			{
				StopCoroutine(WaterMovementCoroutine());
			}
		}
	}
	
	public void OnWaterExit()
	{
		if(charAnim != null)
			charAnim.SetFloat("InWater", 0);

		// For Terran enemies, leaving the water behaves like entering it, except that Behaviour
		// keeps running and no water-death event is raised.
		if(acquaticType == WaterSurvivability.Terran)
		{
			Vector3 viewpoint = UnityEngine.Camera.main.WorldToViewportPoint(wrapper.position); 
			
			if(viewpoint.y > 1.1 || viewpoint.y < -0.1f)
			{
				Die(false, false, true, false, false, false, false, false);
			}
			else
			{
				foreach(BoxCollider2D box in colliders)
				{
					if(!box.isTrigger)
						box.enabled = false;
				}
				
				DisableAttack = true;
				DisableMovement = true;
				
				if(waterStateSpeedChange != 0f)
				{
					StartCoroutine(WaterMovementCoroutine());
				}
			}
		}
		else
		{
			foreach(BoxCollider2D box in colliders)
			{
				if(!box.isTrigger)
					box.enabled = true;
			}
			
			DisableAttack = false;
			DisableMovement = false;
			
			if(waterStateSpeedChange != 0f)
			{
				StopCoroutine(WaterMovementCoroutine());
			}
		}
	}

	public void OnBoostEnter()
	{
		// Ignored when the enemy is not boostable or is already boosting; StopAllCoroutines ends
		// Behaviour so the boost has sole control of movement.
		if(!boostable || boosting)
			return;

		StopAllCoroutines();
		StartCoroutine (Boost());
	}

	IEnumerator Boost()
	{
		float cachedSpeed = primedMovement.CurSpeed.y;

		DamagingTrait damaging = GetComponent<DamagingTrait>();

		boosting = true;

		if(damaging != null)
		{
			damaging.DamagesEnemies = true;
		}

		DisableAttack = true;
		DisableMovement = true;

		rigid.velocity = Vector2.zero;

		// Shakes for boostStartup seconds and waits the same length of time before launching.
		iTween.ShakePosition(gameObject, new Vector3(1f, 1f, 0f), boostStartup);

		yield return new WaitForSeconds(boostStartup);

		if(charAnim != null)
		{
			charAnim.SetTrigger("Boost");
		}

		boostParticles.Play();

		while(gameObject.activeInHierarchy && isAlive)
		{
			// Moves boostSpeed units per second along y; at 60 fps the default -80 moves about
			// 1.33 units down each frame.
			primaryMovement.Move(new Vector3(wrapper.position.x, wrapper.position.y + (boostSpeed * Time.deltaTime), wrapper.position.z));

			float yDist = LevelCameraScript.WorldToScreen(wrapper.position).y;

			// Dies once the screen-space y returned by WorldToScreen leaves the range -0.5..1.5.
			if(yDist > (1.5f) || yDist < (-0.5f))
			{
				Die();
				break;
			}

			yield return null;
		}

		if(damaging != null)
		{
			damaging.DamagesEnemies = false;
		}
	}

	/// <summary>
	/// Runs until it is stopped, moving the body vertically by waterStateSpeedChange, scaled by
	/// delta time, on each physics step.
	/// </summary>
	IEnumerator WaterMovementCoroutine()
	{
		while(true)
		{
			rigid.MovePosition(wrapper.position + new Vector3(0f, waterStateSpeedChange * Time.deltaTime));

			yield return new WaitForFixedUpdate();
		}
	}

	#region Portal

	public bool Teleported{ get { return teleported; } set{ teleported = value; } }

	public bool IgnoreTeleport { get { return ignoreTeleport; } }

	public void Teleport(Vector3 _dest, int _lane, bool spotTeleport = true, bool isLeft = false)
	{
		// Lanes are set directly so that LaneUpdate does not snap the enemy back to its old lane.
		wrapper.position = _dest;
		currentLane = _lane;
		targetLane = _lane;

		StartCoroutine(TeleportColorize());

		if(OnPort != null)
			OnPort(enemyType);

		// OnPort is raised before the portal death, so listeners see both events.
		if(dieOnTeleport)
		{
			Die(false, false, false, false, false, false, true, false);
		}
	}

	/// <summary>
	/// Falls at 25 units per second until the object is deactivated.
	/// </summary>
	IEnumerator TeleportDeath()
	{
		while(gameObject.activeInHierarchy)
		{
			transform.Translate(Vector3.down * 25f * Time.deltaTime);
			yield return null;
		}
	}

	IEnumerator TeleportColorize()
	{
		// GetComponentInParent checks this object first and then its parents; without a renderer,
		// the tint is skipped.
		SpriteRenderer rend = GetComponentInParent<SpriteRenderer>();
		if(rend == null)
			yield break;

		rend.color = new Color(1f, 0f, 1f, 1f);
		float colorLerpT = 0f;
		float colorLerpDur = 2f;

		while(colorLerpT < 1f)
		{
			// Lerps from the current colour with a growing t, so the colour nears white faster
			// than linearly over the roughly 2 seconds.
			rend.color = Color.Lerp(rend.color, Color.white, colorLerpT);
			colorLerpT += Time.deltaTime / colorLerpDur;
			yield return null;
		}

		rend.color = Color.white;
	}

	#endregion

	#region IBlowable
	
	public void SetBlowEffect (BlowEffectType type)
	{
		switch(type)
		{
		case BlowEffectType.None:
			break;
		case BlowEffectType.Boosted:
			break;
		case BlowEffectType.Slowed:
			break;
		}
	}

	#endregion

	#region IRangedAttackerObject

	/// <summary>
	/// These explicit interface members pass on this component's own gameObject and collider.
	/// </summary>
	GameObject IMovingEntity.gameObject{ get { return this.gameObject; } }
	GameObject IRangedAttackerObject.gameObject{ get { return this.gameObject; } }
	Collider2D IRangedAttackerObject.collider2D{ get { return this.collider2D; } }

	public virtual void DealDamage(int damage = 0, bool playerHit = false, bool webHit = false, 
	                               	bool waterHit = false, bool shockHit = false, bool airHit = false, 
	                               	bool wallHit = false, bool suicideHit = false)
	{
		// Damage is subtracted before the cause is checked. Precedence is suicide first, then web
		// (if webbable), then shock (if shockable), and then any other fatal condition.
		curHealth -= damage;

		if(suicideHit)
		{
			Die(false, false, false, false, false, false, false, true);
		}
		else if(webHit && webbable)
		{
			Die(false, true, false, false, false, false, false, false);
		}
		else if(shockHit && shockable)
		{
			Die(false, false, false, true, false, false, false, false);
		}
		else if(curHealth <= 0 || (waterHit && acquaticType == WaterSurvivability.Terran) || (airHit && acquaticType == WaterSurvivability.Terran) || (wallHit))
		{
			Die(playerHit, webHit, waterHit, shockHit, airHit, wallHit, false, false);
		}
	}

	#endregion

	/// <summary>
	/// Halts the named Behaviour loop and leaves the primary attack enabled with the primary
	/// movement off.
	/// </summary>
	public void Retreat()
	{
		StopCoroutine("Behaviour");
		
		if(primaryAttack != null)
			primaryAttack.enabled = true;
		
		if(primaryMovement != null)
			primaryMovement.enabled = false;
	}
}

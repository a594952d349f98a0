/*
 * Moves and rules the diver. While it is alive and outside cutscenes, Update ends any timed state
 * that is due and moves the body down at a speed picked from its state, speed level, water and
 * blow effect. It also slides the body toward its lane's centre, heals for some mods and carries
 * the mod's dash parts along. Input and hazards call in through MoveLane, Boost, Brake, Hit, Stun,
 * Push and Teleport, which change the shared state, lane and meters and raise the static events
 * others listen to. Awake must size the meters and speeds for the mod before Start records the
 * lane, super mode and part offsets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player : MonoBehaviour, IPortable, IBlowable {

	/// <summary>
	/// Every state but Normal is timed: SetState gives it an end time, and Update returns it to
	/// Normal through EndState once that time passes.
	/// </summary>
	public enum PlayerState { Normal, PreBoost, Boost, SuperBoost, Brake, Bounce, HitUp, Webbed, Stunned }

	[System.Serializable]
	public struct PlayerPursuitFactor {
		public enum PursuitIntensity { Low, Medium, High }
		public PursuitIntensity intensity;
	}

	public delegate void PlayerEvent();
	public delegate void AccelerationChange(int val);
	public delegate void Evasion(DamagingTrait damager, StunningProperty stunner);
	public delegate void AttackHit(Transform target);
	public delegate void StatusChange(StunType type);

	// Speed level changes: 1 to 3, 0 while braking.
	public static AccelerationChange OnAccelerationChange;
	public static event PlayerEvent OnBoost, OnBrake, OnSpeedResetEvent, OnBounceHit, OnComboBreak, OnDeath;
	public static event PlayerEvent OnSideMove, OnPort, OnBoostDrain, OnTimeSlowdown, OnTimeReset, OnDamaged;
	public static event Evasion OnEvasion;
	public static event AttackHit OnAttackHit;
	public static event StatusChange OnStatusChange;

	[SerializeField] Transform wrapper;
	[SerializeField] Player_HitBox hitBox;
	[SerializeField] Player_MagneticField magneticField;
	[SerializeField] Player_WallSensor wallSensor;
	// Speeds along y: downwards, so below zero.
	[SerializeField] float[] fallSpeeds = { -12f, -18f, -24f };
	/// <summary>
	/// Braking ignores the speed level: the fall slows to this, a third of the default first level.
	/// </summary>
	[SerializeField] float brakeSpeed = -4f;
	[SerializeField] float laneChangeSpeed = 40f;
	[SerializeField] float riseSpeed = 10f;
	[SerializeField] float waterSpeedModifier = 0.5f;
	[SerializeField] float blownSpeedModifier = 1.5f;
	[SerializeField] float heldSpeedModifier = 0.5f;
	// Health and dash meters; four pips of star stuff fill a meter.
	[SerializeField] int maxHealth = 2;
	[SerializeField] int maxBoost = 3;
	[SerializeField] int pipsPerMeter = 4;
	[SerializeField] float boostDuration = 1.5f;
	[SerializeField] float superBoostDuration = 3f;
	[SerializeField] float brakeDuration = 1f;
	[SerializeField] float bounceDuration = 0.4f;
	[SerializeField] float stunDuration = 1f;
	[SerializeField] float invincibleDuration = 1.5f;
	[SerializeField] float healDelay = 5f;
	[SerializeField] float wallHealDelay = 2f;
	[SerializeField] float slowdownDuration = 0.5f;
	// The mods' attacks: the buddy's shot, and the parts that go with a dash where the host places them
	// beside the player: Devil's laser ahead, Contra's lasers in the lanes beside, the meteor's three lanes.
	[SerializeField] Rigidbody2D buddyShot;
	[SerializeField] float buddyShotSpeed = 30f;
	[SerializeField] Transform frontLaser;
	[SerializeField] Transform[] sideLasers;
	[SerializeField] Transform meteorReach;

	public bool superBounce;

	PlayerState state = PlayerState.Normal;
	/// <summary>
	/// In Time.time seconds; read only while the state is not Normal.
	/// </summary>
	float stateEnd;
	int currentLane;
	/// <summary>
	/// Speed level, counted from 1: fallSpeeds[accelerationMultiplier - 1] is the fall speed, and
	/// SetAcceleration keeps it within 1 to fallSpeeds.Length.
	/// </summary>
	int accelerationMultiplier = 1;
	int health;
	/// <summary>
	/// Ore counted toward the next health meter; boostPips does the same for the dash meter.
	/// </summary>
	int healthPips;
	int currentBoost;
	int boostPips;
	int currentScore;
	int totalKills;
	float totalDiveTime;
	/// <summary>
	/// Level times seconds, summed: 10 s at level 1 and 10 s at level 3 give 40, so AverageSpeed is
	/// 40 / 20 = 2.
	/// </summary>
	float speedLevelTime;
	float invincibleEnd;
	/// <summary>
	/// When health last changed; a hit or a heal restarts the regeneration delay from here.
	/// </summary>
	float lastChange;
	bool alive = true;
	bool inWater;
	BlowEffectType blowEffect;
	bool superMode;
	bool hidden;
	bool teleported;
	Stash_ModName equippedMod;
	List<PlayerPursuitFactor> pursuers = new List<PlayerPursuitFactor>();
	/// <summary>
	/// Each dash part's distance from the player, taken once in Start and kept by Follow.
	/// </summary>
	Dictionary<Transform, Vector3> partOffsets = new Dictionary<Transform, Vector3>();

	public Transform Wrapper { get { return wrapper; } }
	public float DistanceFallen { get { return wrapper.position.y; } }
	public int CurrentLane { get { return currentLane; } }
	public int AccelerationMultiplier { get { return accelerationMultiplier; } }
	public float[] FallSpeeds { get { return fallSpeeds; } }
	public float BrakeSpeed { get { return brakeSpeed; } }
	public PlayerState State { get { return state; } }
	public int Health { get { return health; } }
	public int MaxHealth { get { return maxHealth; } }
	public int CurrentBoost { get { return currentBoost; } }
	public int CurrentScore { get { return currentScore; } }
	public int TotalKills { get { return totalKills; } }
	public float TotalDiveTime { get { return totalDiveTime; } }
	// The speed level held on average over the dive.
	public int AverageSpeed { get { return totalDiveTime > 0f ? Mathf.RoundToInt(speedLevelTime / totalDiveTime) : accelerationMultiplier; } }
	public bool IsAlive { get { return alive; } }
	// Gunslinger's dash does no damage.
	public bool IsAttacking { get { return equippedMod != Stash_ModName.Gunslinger && IsDashing; } }
	bool IsDashing { get { return state == PlayerState.PreBoost || state == PlayerState.Boost || state == PlayerState.SuperBoost; } }
	public bool IsInvincible {
		// The setter only opens or closes the timed window: super mode, super boost and braking
		// stay invincible regardless.
		get { return superMode || state == PlayerState.SuperBoost || state == PlayerState.Brake || Time.time < invincibleEnd; }
		set { invincibleEnd = value ? Time.time + invincibleDuration : 0f; }
	}
	/// <summary>
	/// True below full health even without a healing mod; Update heals only when the mod gives a
	/// delay.
	/// </summary>
	public bool IsHealing { get { return alive && health < maxHealth; } }
	public bool WallProximity { get { return wallSensor != null && wallSensor.WallDetected; } }
	public bool SpeedMod_InWater { get { return inWater; } }
	public bool SuperModeActive { get { return superMode; } }
	public Stash_ModName EquippedMod { get { return equippedMod; } }
	public List<PlayerPursuitFactor> Pursuers { get { return pursuers; } }
	public bool Teleported { get { return teleported; } set { teleported = value; } }
	public bool IgnoreTeleport { get { return false; } }

	public float CurrentSpeed {
		get {
			// Brake speed replaces the level's, super boost takes the top level's speed and half
			// again, then blow and water scale the result. With the defaults, a super boost in
			// water gives -24 × 1.5 × 0.5 = -18.
			float speed = state == PlayerState.Brake ? brakeSpeed : fallSpeeds[accelerationMultiplier - 1];
			if (state == PlayerState.SuperBoost) {
				speed = fallSpeeds[fallSpeeds.Length - 1] * 1.5f;
			}
			if (blowEffect == BlowEffectType.Boosted) {
				speed *= blownSpeedModifier;
			} else if (blowEffect == BlowEffectType.Slowed) {
				speed *= heldSpeedModifier;
			}
			return inWater ? speed * waterSpeedModifier : speed;
		}
	}

	void Awake () {
		if (wrapper == null) {
			// DistanceFallen and the buddy's shots read the wrapper, so without one the player's
			// own transform stands in.
			wrapper = transform;
		}
		// a mission that lends a mod dives with it
		BaseLevelManager level = UtilityManager.GetLevel();
		if (level != null && level.goal != null && level.goal.overrideMods) {
			equippedMod = level.goal.overridingMod;
		} else {
			equippedMod = StashToggle.ReturnModName(StashToggle.RetrievePlayerSkinPref(StashSkinType.Buddy));
		}
		// the mods' meters, as the stash counts them
		switch (equippedMod) {
		case Stash_ModName.NoSharpCorners:
			maxHealth = 3;
			// The third speed level is dropped, so SetAcceleration clamps at 2 and super boost
			// falls at -18 × 1.5.
			fallSpeeds = new float[] { fallSpeeds[0], fallSpeeds[1] };
			break;
		case Stash_ModName.MeteorDive:
			maxBoost = 2;
			break;
		case Stash_ModName.Daredevil:
		case Stash_ModName.Tourist:
			maxHealth = 1;
			break;
		case Stash_ModName.NoManualPlease:
		case Stash_ModName.GoldenHeart:
			maxHealth = 3;
			maxBoost = 4;
			break;
		case Stash_ModName.BouncyBall:
			maxHealth = 1;
			maxBoost = 2;
			break;
		case Stash_ModName.FlyingArrow:
			maxBoost = 1;
			break;
		// With the defaults the levels become -18, -24 and -30, the last adding the step between
		// the old second and third once more.
		case Stash_ModName.Speedster:
			// each speed level takes the next one's speed
			fallSpeeds = new float[] { fallSpeeds[1], fallSpeeds[2], 2f * fallSpeeds[2] - fallSpeeds[1] };
			break;
		}
		// Meters start full, and only after the mod has set their size.
		health = maxHealth;
		currentBoost = maxBoost;
		// These are static events: OnDestroy must remove them so that a destroyed player is not
		// called.
		StarStuff.OnStarStuffHit += CollectStarStuff;
		CavernEnemy.OnDeath += EnemyDied;
		CavernEnemy.OnEnemyScoreUpdate += UpdateScore;
	}

	void OnDestroy () {
		StarStuff.OnStarStuffHit -= CollectStarStuff;
		CavernEnemy.OnDeath -= EnemyDied;
		CavernEnemy.OnEnemyScoreUpdate -= UpdateScore;
	}

	void Start () {
		currentLane = UtilityManager.ReturnLane(transform.position.x);
		lastChange = Time.time;
		BaseLevelManager level = UtilityManager.GetLevel();
		if (level != null && level.goal != null) {
			int active;
			// Super mode is on only when the mission's entry in that table is 1.
			superMode = CrashMenu2.SuperMode_missionsActive.TryGetValue(level.goal.missionName.ToString(), out active) && active == 1;
		}
		if (hitBox != null) {
			hitBox.Init(this);
		}
		// sideLasers must be assigned, even if empty, for the list to be built; null parts are
		// skipped.
		List<Transform> parts = new List<Transform>(sideLasers);
		parts.Add(frontLaser);
		parts.Add(meteorReach);
		foreach (Transform part in parts) {
			if (part != null) {
				partOffsets[part] = part.position - transform.position;
			}
		}
	}

	void Update () {
		// While dead or in a cutscene nothing here runs, so no state ends, nothing moves and no
		// dive time counts.
		if (!alive || UtilityManager.cutsceneActive) {
			return;
		}
		totalDiveTime += Time.deltaTime;
		speedLevelTime += accelerationMultiplier * Time.deltaTime;

		if (state != PlayerState.Normal && Time.time >= stateEnd) {
			EndState();
		}

		float y = transform.position.y;
		// Bounce and HitUp rise at riseSpeed, Webbed and Stunned hold the height, and every other
		// state falls at CurrentSpeed.
		if (state == PlayerState.HitUp || state == PlayerState.Bounce) {
			y += riseSpeed * Time.deltaTime;
		} else if (state != PlayerState.Webbed && state != PlayerState.Stunned) {
			y += CurrentSpeed * Time.deltaTime;
		}
		// Lane changes glide: from lane 0 (x = 1) to lane 1 (x = 5) is 4 units, which takes 0.1 s
		// at the default 40 per second.
		float x = Mathf.MoveTowards(transform.position.x, BaseLevelManager.CalculatedLane(currentLane), laneChangeSpeed * Time.deltaTime);
		transform.position = new Vector3(x, y, transform.position.z);

		// Tourist regenerates over time, Daredevil faster while hugging a wall
		float delay = equippedMod == Stash_ModName.Daredevil && WallProximity ? wallHealDelay : equippedMod == Stash_ModName.Tourist ? healDelay : 0f;
		// One meter per delay, counted from the last hit or heal.
		if (IsHealing && delay > 0f && Time.time - lastChange > delay) {
			health++;
			lastChange = Time.time;
		}
		if (magneticField != null && equippedMod == Stash_ModName.MagneticPersonality) {
			magneticField.UpdateMagneticField();
		}
		// Overdrive dashes all the time
		if (equippedMod == Stash_ModName.Overdrive && state == PlayerState.Normal) {
			// Overdrive dashes without spending a meter each time the state returns to Normal, so
			// its speed level climbs to the top and stays there.
			Dash();
		}
		Follow(frontLaser, equippedMod == Stash_ModName.Devil);
		foreach (Transform laser in sideLasers) {
			Follow(laser, equippedMod == Stash_ModName.Contra);
		}
		Follow(meteorReach, equippedMod == Stash_ModName.MeteorDive);
	}

	// A part of the mod's dash goes with the player while it dashes.
	void Follow (Transform part, bool modded) {
		if (part == null) {
			return;
		}
		bool on = modded && IsDashing;
		// Toggled only on change; the position follows every frame either way.
		if (part.gameObject.activeSelf != on) {
			part.gameObject.SetActive(on);
		}
		part.position = transform.position + partOffsets[part];
	}

	/// <summary>
	/// A new state replaces the old one without EndState, so a Boost cut short by a Brake raises no
	/// combo break.
	/// </summary>
	void SetState (PlayerState newState, float duration) {
		state = newState;
		stateEnd = Time.time + duration;
	}

	void EndState () {
		PlayerState ended = state;
		state = PlayerState.Normal;
		// A dash's end breaks the combo, a brake's end goes back to level 1, and every end but
		// Boost's announces a speed reset.
		if (ended == PlayerState.Boost || ended == PlayerState.SuperBoost) {
			if (OnComboBreak != null) {
				OnComboBreak();
			}
		}
		if (ended == PlayerState.Brake) {
			// Brake set the level to 1 silently and reported 0; this call announces 1.
			SetAcceleration(1);
		}
		if (ended != PlayerState.Boost && OnSpeedResetEvent != null) {
			OnSpeedResetEvent();
		}
	}

	void SetAcceleration (int val) {
		// Asking past the top stays at the top but still notifies: at level 3 a dash asks for 4
		// and gets 3.
		accelerationMultiplier = Mathf.Clamp(val, 1, fallSpeeds.Length);
		if (OnAccelerationChange != null) {
			OnAccelerationChange(accelerationMultiplier);
		}
	}

	// A step to the next lane on the left (-1) or right (1), as the walls of the rows allow.
	public void MoveLane (int direction) {
		if (!alive || state == PlayerState.Webbed || state == PlayerState.Stunned) {
			return;
		}
		// Devil and Contra can't move while dashing
		if (IsDashing && (equippedMod == Stash_ModName.Devil || equippedMod == Stash_ModName.Contra)) {
			return;
		}
		BaseLevelManager level = UtilityManager.GetLevel();
		// Lanes are bounded by the nearest active row's extents; without a level any lane is
		// allowed.
		LevelRow row = level != null ? UtilityManager.GetNearestRow(DistanceFallen, level.layoutManager.ActiveWall.ToArray()) : null;
		int lane = currentLane + direction;
		// For a row spanning lanes 0 to 4, a step right from lane 4 asks for 5 and is refused.
		if (row != null && (lane < row.LeftLaneExtent || lane > row.RightLaneExtent)) {
			return;
		}
		currentLane = lane;
		if (OnSideMove != null) {
			OnSideMove();
		}
	}

	// A full dash meter dashes down a speed level faster, attacking on the way.
	public void Boost () {
		// A dash costs one whole meter, so pips alone don't count, and no dash can start during
		// another.
		if (!alive || currentBoost < 1 || IsDashing) {
			return;
		}
		currentBoost--;
		if (OnBoostDrain != null) {
			OnBoostDrain();
		}
		Dash();
	}

	void Dash () {
		// Every dash, whether paid for or Overdrive's, lasts boostDuration and adds one speed
		// level.
		SetState(PlayerState.Boost, boostDuration);
		SetAcceleration(accelerationMultiplier + 1);
		if (OnBoost != null) {
			OnBoost();
		}
	}

	// Overdrive can't slow down; Gunslinger's buddy shoots down and to both sides.
	public void Brake () {
		// Braking again while braking does nothing, so the brake timer is not extended.
		if (!alive || state == PlayerState.Brake || equippedMod == Stash_ModName.Overdrive) {
			return;
		}
		if (equippedMod == Stash_ModName.Gunslinger && buddyShot != null) {
			for (int x = -1; x <= 1; x++) {
				// Gunslinger fires three shots with x = -1, 0 and 1 (down-left, straight down,
				// down-right), each at buddyShotSpeed and gone after 2 s.
				Rigidbody2D shot = (Rigidbody2D)Instantiate(buddyShot, wrapper.position, Quaternion.identity);
				shot.velocity = new Vector2(x, -1f).normalized * buddyShotSpeed;
				Destroy(shot.gameObject, 2f);
			}
		}
		SetState(PlayerState.Brake, brakeDuration);
		// Set directly rather than through SetAcceleration, so listeners get 0 for braking.
		accelerationMultiplier = 1;
		if (OnAccelerationChange != null) {
			OnAccelerationChange(0);
		}
		if (OnBrake != null) {
			OnBrake();
		}
	}

	public void TriggerSuperBoost () {
		if (!alive) {
			return;
		}
		// Costs no meter and may interrupt a dash; the top level applies at once.
		SetState(PlayerState.SuperBoost, superBoostDuration);
		SetAcceleration(fallSpeeds.Length);
		if (OnBoost != null) {
			OnBoost();
		}
	}

	// Bouncing off a wall below: a short rise.
	public void Bounce () {
		// A rise lasting bounceDuration; the speed level is kept.
		SetState(PlayerState.Bounce, bounceDuration);
		if (OnBounceHit != null) {
			OnBounceHit();
		}
	}

	// A wall below knocks the player up; with resetSpeed the speed falls back to the first level.
	public void HitUp (bool resetSpeed) {
		SetState(PlayerState.HitUp, bounceDuration);
		// Listeners hear of the reset only when it changes the level.
		if (resetSpeed && accelerationMultiplier != 1) {
			SetAcceleration(1);
		}
	}

	// Pushed a lane to the left or to the right.
	public void Push (bool left) {
		// Unlike MoveLane, a push ignores row extents, stuns and dashes.
		currentLane += left ? -1 : 1;
		if (OnSideMove != null) {
			OnSideMove();
		}
	}

	public void Stun (Collider2D hit, StunType type) {
		// Both kinds stop the fall for stunDuration; listeners learn which kind it was.
		SetState(type == StunType.Webbed ? PlayerState.Webbed : PlayerState.Stunned, stunDuration);
		if (OnStatusChange != null) {
			OnStatusChange(type);
		}
	}

	// A close call: the danger passes and time slows for a moment.
	public void Evade (DamagingTrait damager, StunningProperty stunner = null) {
		if (OnEvasion != null) {
			OnEvasion(damager, stunner);
		}
		// Restarted by name, so a second close call restarts the slowdown window instead of
		// stacking one.
		StopCoroutine("Slowdown");
		StartCoroutine("Slowdown");
	}

	IEnumerator Slowdown () {
		Time.timeScale = 0.5f;
		if (OnTimeSlowdown != null) {
			OnTimeSlowdown();
		}
		// Measured in real time, since under the halved time scale the same span of game time
		// would last twice as long.
		float end = Time.realtimeSinceStartup + slowdownDuration;
		while (Time.realtimeSinceStartup < end) {
			yield return null;
		}
		// Restored only if nothing else changed the time scale meanwhile.
		if (Time.timeScale == 0.5f) {
			Time.timeScale = 1f;
		}
		if (OnTimeReset != null) {
			OnTimeReset();
		}
	}

	public void Hit (Collider2D hit, DamagingTrait.DamageDirection dir) {
		if (!alive || IsInvincible) {
			return;
		}
		// Health counts the meters left, so 0 still lives: with maxHealth 2, the third hit brings
		// -1 and death.
		health--;
		lastChange = Time.time;
		// Further hits are ignored for invincibleDuration.
		invincibleEnd = Time.time + invincibleDuration;
		if (OnDamaged != null) {
			OnDamaged();
		}
		if (dir == DamagingTrait.DamageDirection.HitUp) {
			HitUp(true);
		}
		// a hit with no health meter left is the last
		if (health < 0) {
			Die();
		}
	}

	public void Die () {
		// Runs once; later calls change nothing.
		if (!alive) {
			return;
		}
		alive = false;
		health = 0;
		if (OnDeath != null) {
			OnDeath();
		}
	}

	public void AttackSuccessful (Transform target) {
		if (OnAttackHit != null) {
			OnAttackHit(target);
		}
	}

	public void UpdateScore (int amount) {
		currentScore += amount;
	}

	// A piece of ore: a pip of the dash meter and, but for the magnet, of the health meter.
	public void TriggerOrePickupEffects () {
		// FlyingArrow's dash meter fills from a single piece
		Fill(ref currentBoost, ref boostPips, maxBoost, equippedMod == Stash_ModName.FlyingArrow ? 1 : pipsPerMeter);
		// MagneticPersonality's ore feeds only the dash meter.
		if (equippedMod != Stash_ModName.MagneticPersonality) {
			Fill(ref health, ref healthPips, maxHealth, pipsPerMeter);
		}
		if (hitBox != null && hitBox.pickupAudio != null) {
			hitBox.pickupAudio.Play();
		}
	}

	void Fill (ref int meters, ref int pips, int max, int full) {
		// Pips count only below a full meter, so ore taken at full is lost. With four pips per
		// meter, the fourth piece adds a meter and clears the pips.
		if (meters < max && ++pips >= full) {
			meters++;
			pips = 0;
		}
	}

	void CollectStarStuff () {
		// Each piece of star stuff scores one point.
		UpdateScore(1);
		TriggerOrePickupEffects();
	}

	void EnemyDied (EnemyTypes type, CavernEnemy enemy, bool playerKill, bool suicideKill) {
		// Only kills the player made are counted.
		if (playerKill) {
			totalKills++;
		}
	}

	public void OnWaterEnter (BiomeHazardType type) {
		// Other hazard types leave the water flag alone.
		if (type == BiomeHazardType.Water) {
			inWater = true;
		}
	}

	public void OnWaterExit (BiomeHazardType type) {
		if (type == BiomeHazardType.Water) {
			inWater = false;
		}
	}

	// The whale's breath blows the player down faster, or holds it back.
	public void SetBlowEffect (BlowEffectType type) {
		blowEffect = type;
	}

	public void HidePlayer (bool hide) {
		hidden = hide;
		// Inactive children are included, so parts shown later stay hidden.
		foreach (Renderer r in GetComponentsInChildren<Renderer>(true)) {
			r.enabled = !hidden;
		}
	}

	public void Teleport (Vector3 dest, int lane, bool spotTeleport = true, bool isLeft = false) {
		// Without spotTeleport only x moves; the lane is set as given, with no row check.
		transform.position = new Vector3(dest.x, spotTeleport ? dest.y : transform.position.y, transform.position.z);
		currentLane = lane;
		if (OnPort != null) {
			OnPort();
		}
	}
}

/*
 * Runs a three-phase boss fight in which an eel swims in the background, lunges across the play
 * area, and bursts out of the walls, where it can be hurt. Init registers enter, update,
 * exit-trigger and exit callbacks for each BossPhase. The intro hands off to the distant phase,
 * and the distant phase hands off to the dying phase. Inside the distant phase,
 * PhaseDistant_Update picks an attack, and each attack method advances its own part of the shared
 * currentState machine once per frame. The attacks share the timer and delaying flags through
 * SetDelay, SetHeadDelay and CheckDelayIsDone, which pause an attack between steps. They also
 * share the spawned body and its hitboxes, created by SetEel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;

public class CavernBoss_ArchonEel : CavernBossGenerator {
	public enum ArchonEelBehaviour {
		Intro,
		Distant,
		Close,
		Final,
		Dying
	}
	public enum ArchonEelAnimationNames {
		SwimNormal,
		SwimWeak,
		SwimAttack,
		SwimFast,
		WallEmerge,
		WallAttack,
		WallGetHit,
		WallRetract
	}
	public enum ArchonEelState {
		Idle,
		Moving,
		Attacking_VerticalLungeBG,
		Attacking_VerticalLungeFG,
		Attacking_HorizontalLungeBG,
		Attacking_HorizontalLungeFG,
		Attacking_WallLungeSetup,
		Attacking_WallLungeStart,
		Attacking_WallLungeActive,
		Attacking_WallLungeVulnerable,
		Attacking_WallLungeWithdrawl,
		Attacking_WallLungeRecoilWithdrawl,
		Attacking_WallLungeFinished
	}

	[SerializeField]
	protected Transform prefab;
	[SerializeField]
	protected Transform prefabWallBreak;
	protected Transform body;
	protected MeshRenderer rend;
	protected SkeletonAnimation skeleton;
	protected BoxCollider2D hitbox;
	bool isBG;
	[SerializeField]
	Material materialBG;
	[SerializeField]
	Material materialFG;
	Transform headPoint;
	Transform tailPoint;
	/// <summary>
	/// World x positions 4 units outside the latest wall's edges, refreshed by SetWallEdges;
	/// background and horizontal swims start or end past these so the eel begins and finishes
	/// outside the walls.
	/// </summary>
	float wallXLeft;
	float wallXRight;

	[SerializeField]
	int maxHealth = 1;
	//move toward position
	[SerializeField]
	Vector3 scaleBG = new Vector3(2.0f, 2.0f, 2.0f);
	[SerializeField]
	Vector3 scaleFG = new Vector3(8.0f, 8.0f, 8.0f);
	Color colorBG = new Color(0.5f, 0.5f, 0.5f, 1f);
	Color colorFG = new Color(1f, 1f, 1f, 1f);
	Vector2 targetPos = Vector2.zero;
	public float idleDelay = 0.5f;
	/// <summary>
	/// Arrival tolerance in world units, used by AtDestination while the body is not parented to
	/// the camera.
	/// </summary>
	float distanceChecker = 1f;
	/// <summary>
	/// Smaller arrival tolerance used by AtDestination when the body is parented to the camera or
	/// during horizontal lunges.
	/// </summary>
	float distanceCheckerViewport = 0.02f;
	[SerializeField]
	protected CavernEnemyGenerator eel1Generator;

	ArchonEelState currentState;
	[SerializeField]
	CavernBossGenerator.BossPhase introPhase;
	[SerializeField]
	CavernBossGenerator.BossPhase distantPhase;
	[SerializeField]
	CavernBossGenerator.BossPhase dyingPhase;
	bool facingLeft;

	//Timer
	bool delaying = true;

	//for debug
	string currentPhaseName;
	Vector2 currentPos;
	/// <summary>
	/// Set once the renderer has been visible during the current move; AtDestination then treats
	/// leaving the screen as arrival, and SetDelay clears it for the next move.
	/// </summary>
	bool seen = false;

	/// <summary>
	/// Absolute Time.time at which the current delay ends; attack methods return early while it is
	/// in the future.
	/// </summary>
	float timer;

	[Header("Movement Bounds")]
	public float xMinBG;

	[Header("Background Movement")]
	public float distantMoveSpeed;
	int topDest = 2;
	int bottomDest = -1;
	bool downToUp;

	[Header("Vertical Strike")]
	public float vDashMoveSpeed;
	public float vDashFGMoveSpeed;
	float vDashDelay = 1f; //before it dashes
	float vDashFinalDelay = 2f;//after it dashes
	bool attackingTop;

	[Header("Horizontal Strike")]
	public float topYPosMin = 0.9f;
	public float topYPosMax = 0.8f;
	public float bottomYPosMin = 0.2f;
	public float bottomYPosMax = 0.1f;
	bool leftToRight;
	float yPosMin;
	float yPosMax;
	public float hDashSpeedBG = 100f;
	public float hDashSpeedFG = 50f;
	float yPosLeft;
	float yPosRight;
	float hDashDelay = 1f;

	[Header("Horizontal Ranged Attack")]
	public AttackTrait_ShootProjectile projectileShot;
	public float fireRate = 1f;
	float fireTimer;
	/// <summary>
	/// Index in fireSpots of the last spot fired from, skipped on the next shot; the starting value
	/// of 10 is beyond the six spots, so the first shot can use any of them.
	/// </summary>
	int cachedShot = 10;
	Transform[] fireSpots;
	Transform archonBlast;
	BoxCollider2D headHitbox;

	[Header("Head Butt Attack")]
	public float headPokeAttackDur = 2f;
	/// <summary>
	/// The wall lunge waits in its setup state until the player's DistanceFallen is within this
	/// distance of the body's y position.
	/// </summary>
	float headPokeWaitDistance = 80f;
	bool wallProceed = false;
	public float archonBlastDur = 0.5f;
	Transform curWallBreak;

	//Boss Phases
	[Header("Intro Behavior")]
	public float phaseIntroLength;
	/// <summary>
	/// Target DistanceFallen for leaving the current phase; the intro sets it, and PhaseDying_Enter
	/// reuses it for the dying phase.
	/// </summary>
	float phaseIntroLengthCounter;

	//Attack 
	int desiredAttack;
	/// <summary>
	/// Set when an attack starts from Idle; PhaseDistant_Update consumes it to choose the next
	/// attack once the eel is Idle again.
	/// </summary>
	bool newAttackAvailable = false;
	/// <summary>
	/// Toggled after each wall lunge; it swaps which of attacks 0 and 1 runs the vertical dash and
	/// which runs the horizontal dash.
	/// </summary>
	bool swap = false;

	//Exit Behaviour
	public float phaseDyingLength;
	float standardOreFrequency;

	public override ShopItem_Map HomePlanet {
		get {
			return ShopItem_Map.CalypsoMap;
		}
	}
		
	/// <summary>
	/// Hard-coded clip lengths in seconds, used as delays so the next wall-lunge step starts when
	/// the current clip ends; names not listed fall to the SwimNormal value of 7.4.
	/// </summary>
	float ReturnAnimationDuration(ArchonEelAnimationNames _name) {
		switch(_name) {
		case ArchonEelAnimationNames.SwimNormal:
		default:
			return 7.4f;
		case ArchonEelAnimationNames.SwimWeak:
			return 5.333f;
		case ArchonEelAnimationNames.SwimAttack:
			return 2.7f;
		case ArchonEelAnimationNames.SwimFast:
			return 2.667f;
		case ArchonEelAnimationNames.WallEmerge:
			return 0.667f;
		case ArchonEelAnimationNames.WallAttack:
			return 0.367f;
		case ArchonEelAnimationNames.WallGetHit:
			return 0.666f;
		case ArchonEelAnimationNames.WallRetract:
			return 0.666f;
		}
	}

	protected override void Awake() {
		base.Awake();
		currentPhase = introPhase;
		currentHealth = maxHealth;
	}
	/// <summary>
	/// Resets phase, health and alive flag before the base routine runs, so a fresh event starts at
	/// the intro at full health.
	/// </summary>
	protected override IEnumerator EventBehaviour() {
		currentPhase = introPhase;
		currentHealth = maxHealth;
		isAlive = true;

		return base.EventBehaviour();
	}
	protected override void InitialPlacement() {
		body.position = Camera.main.ViewportToWorldPoint(new Vector2(1.5f, 0.5f));
	}
	/// <summary>
	/// The result depends only on isBG, not on the two flags.
	/// </summary>
	Vector3 ReturnScale(bool goingVertical = false, bool goingHorizontal = false) {
		Vector3 result;
		if(isBG) {
			result = scaleBG;
		}else {
			result = scaleFG;
		}
		return result;
	}
	/// <summary>
	/// Gives a rotation about the z axis pointing from the body to the given screen point after
	/// converting it to world space; a point straight above the body gives 90 degrees.
	/// </summary>
	Quaternion ReturnRotation(Vector3 _targetPos) {
		Vector3 targetDir = LevelCameraScript.ScreenToWorld(_targetPos) - body.position;
		float angle = Mathf.Atan2(targetDir.y, targetDir.x) * Mathf.Rad2Deg;
		return Quaternion.AngleAxis(angle, Vector3.forward);
	}
	void SetTargetPosition(Vector2 _targetPos) {
		targetPos = _targetPos;
	}
	/// <summary>
	/// Replaces any existing body with a new instance placed off-screen to the right at viewport x
	/// 1.5, then caches its components and tagged children.
	/// </summary>
	void SetEel() {
		if(body != null) {
			GameObject.Destroy(body.gameObject);
			body = null;
		}
		body = GameObject.Instantiate(prefab) as Transform;
		body.position = Camera.main.ViewportToWorldPoint(new Vector2(1.5f, 0.5f));
		skeleton = body.GetComponent<SkeletonAnimation>();
		hitbox = body.GetComponent<BoxCollider2D>();
		rend = body.GetComponent<MeshRenderer>();
		CavernBoss cb = body.GetComponent<CavernBoss>();
		if(cb != null) {
			cb.Init(this);
		}
		facingLeft = false;
		fireSpots = new Transform[6];
		int fireCounter = 0;
		// The else-if order matters: any child with a BoxCollider2D becomes headHitbox before its
		// name is checked, and a later such child overwrites an earlier one. At most six children
		// tagged CodeIgnore are stored as fire spots.
		for(int i = 0; i < body.transform.childCount; i++) {
			if(body.transform.GetChild(i).name.Equals("ArchonBlast")) {
				archonBlast = body.transform.GetChild(i);
			}else if(body.transform.GetChild(i).GetComponent<BoxCollider2D>()) {
				headHitbox = body.transform.GetChild(i).GetComponent<BoxCollider2D>();
			}else if(body.GetChild(i).name.Equals("HeadPoint")){
				headPoint = body.GetChild(i);
			}else if(body.GetChild(i).name.Equals("TailPoint")) {
				tailPoint = body.GetChild(i);
			}else if(fireCounter < 6 && body.transform.GetChild(i).CompareTag("CodeIgnore")){
				fireSpots[fireCounter] = body.transform.GetChild(i);
				fireCounter += 1;
			}
		}
		// Both hitboxes start off; SetPlane, CheckDelayIsDone and the wall lunge turn them on only
		// when the eel is meant to be hittable.
		hitbox.enabled = false;
		headHitbox.enabled = false;
	}
	void SetParent(bool attach) {
		if(body == null) {
			return;
		}
		// While parented to the camera, the body scrolls with the view, so background swims stay
		// on screen as the player falls; AtDestination also switches to the smaller tolerance
		// then.
		if(attach) {
			body.transform.parent = level.MainCamera.transform;
		}else {
			body.transform.parent = null;
		}
	}
	/// <summary>
	/// Switches between the background and foreground layers: scale, sorting layer, tint and body
	/// hitbox all follow the flag, and the hitbox is only enabled in the foreground.
	/// </summary>
	void SetPlane(bool _isBG) {
		isBG = _isBG;
		body.localScale = ReturnScale();
		hitbox.enabled = !_isBG;
		ResetMaterials();
	}
	void ResetMaterials() {
		if(isBG) {
			rend.sortingLayerName = "CloseBG";
			// The tint is set on the skeleton data asset's first atlas material, not on a
			// per-renderer copy; skeleton.Reset then rebuilds the skeleton.
			skeleton.skeletonDataAsset.atlasAsset.materials[0].color = colorBG;
		}else {
			rend.sortingLayerName = "PreWall";
			skeleton.skeletonDataAsset.atlasAsset.materials[0].color = colorFG;
		}
		skeleton.Reset();
	}
	public override void Init(BaseLevelManager _level) {
		base.Init(_level);
		eel1Generator.Init(_level);
		introPhase.Init	(ArchonEelBehaviour.Intro.ToString(), PhaseIntro_ExitTrigger, PhaseIntro_Enter, null, PhaseIntro_Update, PhaseIntro_Exit);
		distantPhase.Init(ArchonEelBehaviour.Distant.ToString(), PhaseDistant_ExitTrigger, PhaseDistant_Enter, null, PhaseDistant_Update, PhaseDistant_Exit);
		dyingPhase.Init	(ArchonEelBehaviour.Dying.ToString(), PhaseDying_ExitTrigger, PhaseDying_Enter, null, null, PhaseDying_Exit);
	}
	public override void RegisterHit() {
		// Hits only count while the head is out during the active wall lunge; at any other time
		// they are ignored.
		if(currentState == ArchonEelState.Attacking_WallLungeActive) {
			// Turning both hitboxes off at once limits damage to one point per lunge.
			headHitbox.enabled = false;
			hitbox.enabled = false;
			currentHealth -= 1;
			if(currentHealth <= 0) {
				AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.archonEelDeath);
			}else {
				AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.archonEelGettingHit);
			}
			hitMeter += 1;
			// The recoil state is handled by HeadPoke exactly like a normal withdrawal once the
			// WallGetHit clip's delay runs out.
			currentState = ArchonEelState.Attacking_WallLungeRecoilWithdrawl;
			skeleton.AnimationName = CavernBoss_ArchonEel.ArchonEelAnimationNames.WallGetHit.ToString();
			skeleton.Reset();
			SetHeadDelay(ReturnAnimationDuration(CavernBoss_ArchonEel.ArchonEelAnimationNames.WallGetHit));
		}
	}
	/// <summary>
	/// Reports arrival either when the body was seen and has now left the screen, or when it is
	/// within the tolerance of the target. For example, with a tolerance of 1, a distance of 0.5
	/// counts as arrived. Distance never counts as arrival in the Idle state.
	/// </summary>
	bool AtDestination(Vector2 _targetPos) {
		currentPos = body.position;
		float checker = distanceChecker;
		if (rend.isVisible) {
			seen = true;
		}
		if(seen && !rend.isVisible) {
			return true;
		}
		if(body.parent != null) {
			checker = distanceCheckerViewport;
		}

		if(currentState == ArchonEelState.Attacking_HorizontalLungeFG || currentState == ArchonEelState.Attacking_HorizontalLungeBG) {
			checker = distanceCheckerViewport;
		}
		if (Vector2.Distance(currentPos, _targetPos) < checker && currentState != ArchonEelState.Idle) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Steps at most deltaTime * moveSpeed toward the target without overshooting; at a speed of
	/// 100 and 0.016 seconds per frame that is 1.6 units. The anim argument does not affect the
	/// step.
	/// </summary>
	Vector2 MoveUpdate(Vector2 _targetPos, float moveSpeed, Animator anim = null) {
		return Vector2.MoveTowards(body.position, _targetPos, Time.deltaTime * moveSpeed);
	}
	/// <summary>
	/// Starts a pause with the eel hidden and, in the foreground, harmless; CheckDelayIsDone undoes
	/// this once the timer has passed.
	/// </summary>
	void SetDelay(float t) {
		seen = false;
		timer = Time.time + t;
		delaying = true;
		rend.enabled = false;
		if(!isBG) {
			hitbox.enabled = false;
			headHitbox.enabled = false;
		}
	}
	/// <summary>
	/// Returns true only on the first call after a delay; that call re-shows the renderer,
	/// reapplies materials and, in the foreground, re-enables the body hitbox.
	/// </summary>
	bool CheckDelayIsDone() {
		if(delaying) {
			delaying = false;
			rend.enabled = true;
			ResetMaterials();
			if(!isBG) {//foreground pass
				hitbox.enabled = true;
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// From Idle, starts a background swim to the side opposite the current one; on later calls it
	/// moves there and returns to Idle on arrival.
	/// </summary>
	void FarBGMovement() {
		if(currentState == ArchonEelState.Idle) {
			//Determine y position
			SetParent(true);
			SetPlane(true);
			currentState = ArchonEelState.Moving;
			// Adding the head-to-tail length to the target pushes it a full body length past the
			// wall, so the whole eel clears the wall before arriving.
			float offsetXPos = Vector3.Distance(headPoint.position, tailPoint.position);
			yPosLeft = Random.Range(0.1f, 0.9f);
			if(Camera.main.WorldToViewportPoint(body.position).x < 0.5f) {
				//on left side
				facingLeft = false;
				SetTargetPosition(new Vector3(wallXRight + offsetXPos, Camera.main.ViewportToWorldPoint(new Vector3(0f, yPosLeft, 0f)).y));
				body.rotation = Quaternion.identity;
			}else {
				//on right side
				facingLeft = true;
				SetTargetPosition(new Vector3(wallXLeft - offsetXPos, Camera.main.ViewportToWorldPoint(new Vector3(0f, yPosLeft, 0f)).y));
				// A 180-degree turn about y mirrors the eel to face left without turning it upside
				// down.
				body.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
			}
			body.localScale = ReturnScale();
		}else {
			// The target height is recomputed from the viewport every frame so the swim keeps pace
			// with the scrolling camera.
			targetPos.y = Camera.main.ViewportToWorldPoint(new Vector3(0f, yPosLeft, 0f)).y;
			if(AtDestination(targetPos)) {
				currentState = ArchonEelState.Idle;
			}else {
				body.position = MoveUpdate(targetPos, distantMoveSpeed);
			}
		}
	}
	/// <summary>
	/// Two-pass attack: a background pass along a lane, then a foreground pass back the other way,
	/// separated by a vDashDelay pause. It ends with an idleDelay pause.
	/// </summary>
	void VerticalDash() {
		//ready
		if(timer > Time.time) {
			return;
		}
		// After the pause before the foreground pass, the eel is moved just past the screen edge
		// it should enter from: the top (viewport y 1.2) when the background pass went upward.
		if(CheckDelayIsDone() && currentState == ArchonEelState.Attacking_VerticalLungeFG) {
			hitbox.enabled = true;
			if(downToUp) {
				body.position = new Vector3(body.position.x, Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1.2f, 0f)).y);
			}else {
				body.position = new Vector3(body.position.x, Camera.main.ViewportToWorldPoint(new Vector3(0.5f, -0.2f, 0f)).y);
			}
		}
		if(currentState == ArchonEelState.Idle) {
			newAttackAvailable = true;
			currentState = ArchonEelState.Attacking_VerticalLungeBG;
			LevelCameraScript.instance.TriggerYOffsetOverride(LevelCameraScript.TargetY.Mid, null);
			SetParent(false);
			SetPlane(true);
			hitbox.enabled = false;
			headHitbox.enabled = false;

			int minLane = level.LaneOffset;
			int[] laneSelections = new int[] {2, 4, 6};
			// The lane is LaneOffset plus 2, 4 or 6, chosen at random.
			int lane = minLane + laneSelections[UtilityManager.rand.Next(0, laneSelections.Length)];
			if(UtilityManager.rand.Next(0, 2) == 0) {
				downToUp = false;
			}else {
				downToUp = true;
			}
			float offsetYPos = Vector3.Distance(headPoint.position, tailPoint.position);
			if(downToUp) {
				body.position = new Vector3(BaseLevelManager.CalculatedLane(lane), Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0f, 0f)).y);
				body.rotation = Quaternion.Euler(new Vector3(0, 0f, 90f));
				// The target is a body length beyond viewport y 1.1, so the tail has also left the
				// screen before the pass counts as finished.
				SetTargetPosition(new Vector3(body.position.x, Camera.main.ViewportToWorldPoint(new Vector3(0f, 1.1f, 0f)).y + offsetYPos));
			}else {
				body.position = new Vector3(BaseLevelManager.CalculatedLane(lane), Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1f, 0f)).y);
				body.rotation = Quaternion.Euler(new Vector3(0, 0f, 270f));
				SetTargetPosition(new Vector3(body.position.x, Camera.main.ViewportToWorldPoint(new Vector3(0f, -0.1f, 0f)).y - offsetYPos));
			}
		}else if(currentState == ArchonEelState.Attacking_VerticalLungeBG) {
			if(AtDestination(targetPos)) {
				// Reaching the end of the background pass flips the eel to the foreground and
				// reverses its rotation and target; it stays hidden until the vDashDelay pause
				// ends.
				currentState = ArchonEelState.Attacking_VerticalLungeFG;
				SetPlane(false);
				rend.enabled = false;
				hitbox.enabled = false;
				headHitbox.enabled = false;
				float offsetYPos = Vector3.Distance(headPoint.position, tailPoint.position);
				if(downToUp) {
					SetTargetPosition(new Vector3(body.position.x, Camera.main.ViewportToWorldPoint(new Vector3(0f, 1.1f, 0f)).y + offsetYPos));
					body.rotation = Quaternion.Euler(new Vector3(0, 0f, 270f));
				}else {
					SetTargetPosition(new Vector3(body.position.x, Camera.main.ViewportToWorldPoint(new Vector3(0f, -0.1f, 0f)).y - offsetYPos));
					body.rotation = Quaternion.Euler(new Vector3(0, 0f, 90f));
				}
				AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.archonEelMoving);
				skeleton.loop = true;
				skeleton.AnimationName = CavernBoss_ArchonEel.ArchonEelAnimationNames.SwimFast.ToString();
				skeleton.Reset();
				SetDelay(vDashDelay);
			}else {
				// While in the background, only the target's y is refreshed so the end point
				// follows the camera while x stays on the lane.
				float offsetYPos = Vector3.Distance(headPoint.position, tailPoint.position);
				if(downToUp) {
					targetPos.y = Camera.main.ViewportToWorldPoint(new Vector3(0f, 1.1f, 0f)).y + offsetYPos;
				}else {
					targetPos.y = Camera.main.ViewportToWorldPoint(new Vector3(0f, -0.1f, 0f)).y - offsetYPos;
				}
				body.position = MoveUpdate(targetPos, vDashMoveSpeed);
			}
		}else if(currentState == ArchonEelState.Attacking_VerticalLungeFG) {
			if(AtDestination(targetPos)) {
				hitbox.enabled = false;
				currentState = ArchonEelState.Idle;
				skeleton.loop = true;
				skeleton.AnimationName = CavernBoss_ArchonEel.ArchonEelAnimationNames.SwimNormal.ToString();
				skeleton.Reset();
				SetDelay(idleDelay);
			}else {
				// Here the far edge is the opposite of the background pass: downward (viewport y
				// -0.1) when the background pass went upward.
				float offsetYPos = Vector3.Distance(headPoint.position, tailPoint.position);
				if(downToUp) {
					targetPos.y = Camera.main.ViewportToWorldPoint(new Vector3(0f, -0.1f, 0f)).y - offsetYPos;
				}else {
					targetPos.y = Camera.main.ViewportToWorldPoint(new Vector3(0f, 1.1f, 0f)).y + offsetYPos;
				}
				body.position = MoveUpdate(targetPos, vDashFGMoveSpeed);
			}
		}else {//waiting
			
		}
	}
	/// <summary>
	/// Fires at most once per fireRate seconds, from a random fire spot lying strictly between the
	/// latest wall's edges, skipping the spot used last time. If no spot qualifies, the cooldown is
	/// not restarted, so it tries again next frame.
	/// </summary>
	void FireBackLaser() {
		if(fireTimer < Time.time) {
			List<Transform> possibleFire = new List<Transform>();
			float minX = level.layoutManager.LatestWall.GetLeftEdge2().x;
			float maxX = level.layoutManager.LatestWall.GetRightEdge2().x;
			for(int i = 0; i < fireSpots.Length; i += 1) {
				if(i == cachedShot) {
					continue;
				}
				if(fireSpots[i].position.x > minX && fireSpots[i].position.x < maxX) {
					possibleFire.Add(fireSpots[i]);
				}
			}
			if(possibleFire.Count > 0) {
				int pick = Random.Range(0, possibleFire.Count);
				cachedShot = System.Array.IndexOf(fireSpots, possibleFire[pick]);
				projectileShot.OverrideAttack(possibleFire[pick]);
				fireTimer = Time.time + fireRate;
			}
		}
	}
	/// <summary>
	/// Two-pass sweep across the screen, both passes at one height in the top or bottom band. The
	/// background pass crosses one way; after hDashDelay the foreground pass comes back, firing
	/// lasers.
	/// </summary>
	void HorizontalDash() {
		if(timer > Time.time) {
			return;
		}
		// After the pause, the foreground pass restarts at viewport x 0.7 when the sweep began
		// left to right, otherwise at x 0.3, at the stored height.
		if(CheckDelayIsDone() && currentState == ArchonEelState.Attacking_HorizontalLungeFG) {
			hitbox.enabled = false;
			if(leftToRight) {
				body.position = Camera.main.ViewportToWorldPoint(new Vector3(0.7f, yPosRight, 0f));
			}else {
				body.position = Camera.main.ViewportToWorldPoint(new Vector3(0.3f, yPosLeft, 0f));
			}
		}
		if(currentState == ArchonEelState.Idle) {
			newAttackAvailable = true;
			currentState = ArchonEelState.Attacking_HorizontalLungeBG;
			SetParent(false);
			SetPlane(true);
			//determine left or right
			if(UtilityManager.rand.Next(0, 2) == 0) {
				leftToRight = false;
			}else {
				leftToRight = true;
			}
			if(UtilityManager.rand.Next(0, 2) == 0) {
				attackingTop = false;
			}else {
				attackingTop = true;
			}
			if(attackingTop) {
				yPosMin = topYPosMin;
				yPosMax = topYPosMax;
				// The camera is offset the opposite way from the attacked band, Low for a top
				// attack and Top for a bottom one.
				level.MainCamera.TriggerYOffset(LevelCameraScript.TargetY.Low, null);
			}else {
				yPosMin = bottomYPosMin;
				yPosMax = bottomYPosMax;
				level.MainCamera.TriggerYOffset(LevelCameraScript.TargetY.Top, null);
			}
			yPosLeft = Random.Range(yPosMin, yPosMax);
			// Both heights are set to the same value, so the left and right ends of the sweep
			// share one height.
			yPosRight = yPosLeft;
			float offsetXPos = Vector3.Distance(headPoint.position, tailPoint.position);
			if(leftToRight) {
				// wallXLeft already sits 4 units outside the wall, so the start is 8 units beyond
				// the wall's edge.
				body.position = new Vector3(wallXLeft - 4f, Camera.main.ViewportToWorldPoint(new Vector3(0f, yPosLeft, 0f)).y);
				body.rotation = Quaternion.identity;
				SetTargetPosition(new Vector3(wallXRight + offsetXPos, Camera.main.ViewportToWorldPoint(new Vector3(0f, yPosLeft, 0f)).y));
			}else {
				body.position = new Vector3(wallXRight + 4f, Camera.main.ViewportToWorldPoint(new Vector3(0f, yPosLeft, 0f)).y);
				body.rotation = Quaternion.Euler(0f, 0f, 180f);
				SetTargetPosition(new Vector3(wallXLeft - offsetXPos, Camera.main.ViewportToWorldPoint(new Vector3(0f, yPosLeft, 0f)).y));
			}
		}else if(currentState == ArchonEelState.Attacking_HorizontalLungeBG) {
			//move
			if(AtDestination(targetPos)) {
				SetPlane(false);
				rend.enabled = false;
				hitbox.enabled = false;
				headHitbox.enabled = false;
				body.localScale = scaleFG;
				float offsetXPos = Vector3.Distance(headPoint.position, tailPoint.position);
				if(leftToRight) {
					//Far-Right
					body.position = new Vector3(wallXRight + 4f, Camera.main.ViewportToWorldPoint(new Vector3(0f, yPosLeft, 0f)).y);
					Vector3 modRot = new Vector3(0f, 0f, 180f);
					// The x flip of 180 degrees mirrors the body vertically, and it is applied for
					// one band or the other depending on which way the foreground pass travels.
					if(!attackingTop) {
						modRot.x = 180f;
					}
					body.rotation = Quaternion.Euler(modRot);
					SetTargetPosition(new Vector3(wallXLeft - offsetXPos, Camera.main.ViewportToWorldPoint(new Vector3(0f, yPosLeft, 0f)).y));
				}else {
					//Far-Left
					body.position = new Vector3(wallXLeft - 4f, Camera.main.ViewportToWorldPoint(new Vector3(0f, yPosLeft, 0f)).y);
					Vector3 modRot = new Vector3(0f, 0f, 0f);
					if(attackingTop) {
						modRot.x = 180f;
					}
					body.rotation = Quaternion.Euler(modRot);
					SetTargetPosition(new Vector3(wallXRight + offsetXPos, Camera.main.ViewportToWorldPoint(new Vector3(0f, yPosLeft, 0f)).y));
				}
				AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.archonEelRoar);
				skeleton.loop = true;
				skeleton.AnimationName = CavernBoss_ArchonEel.ArchonEelAnimationNames.SwimAttack.ToString();
				skeleton.Reset();
				currentState = ArchonEelState.Attacking_HorizontalLungeFG;
				SetDelay(hDashDelay);
			}else {
				if(leftToRight) {
					targetPos.y = Camera.main.ViewportToWorldPoint(new Vector3(0f, yPosRight, 0f)).y;
				}else {
					targetPos.y = Camera.main.ViewportToWorldPoint(new Vector3(0f, yPosLeft, 0f)).y;
				}
				Vector3 temp = MoveUpdate(targetPos, hDashSpeedBG);
				// The y value is forced to the target height instead of the MoveTowards result, so
				// the body stays level while the camera scrolls.
				body.position = new Vector3(temp.x, targetPos.y, temp.z);
			}
		}else if(currentState == ArchonEelState.Attacking_HorizontalLungeFG) {
			if(AtDestination(targetPos)) {
				hitbox.enabled = false;
				currentState = ArchonEelState.Idle;
				skeleton.loop = true;
				skeleton.AnimationName = CavernBoss_ArchonEel.ArchonEelAnimationNames.SwimNormal.ToString();
				skeleton.Reset();
				level.MainCamera.TriggerYOffset(LevelCameraScript.TargetY.Mid, null);
				SetDelay(idleDelay);
			}else {
				if(leftToRight) {
					targetPos.y = Camera.main.ViewportToWorldPoint(new Vector3(0f, yPosLeft, 0f)).y;
				}else {
					targetPos.y = Camera.main.ViewportToWorldPoint(new Vector3(0f, yPosRight, 0f)).y;
				}
				// Lasers are only fired during the foreground pass.
				FireBackLaser();
				Vector3 temp = MoveUpdate(targetPos, hDashSpeedFG);
				body.position = new Vector3(temp.x, targetPos.y, temp.z);
			}
		}else {//waiting
			
		}
	}
	/// <summary>
	/// Spawns the wall-break prefab through ObstacleManager under the name "Archon Wall Break".
	/// </summary>
	Transform SpawnWallBreak(Vector3 _pos) {
		return ObstacleManager.SpawnObstacle("Archon Wall Break", _pos, prefabWallBreak, false);
	}
	/// <summary>
	/// Coroutine that shows the blast object for archonBlastDur seconds and then hides it again.
	/// </summary>
	IEnumerator SetArchonBlast() {
		archonBlast.gameObject.SetActive(true);
		yield return new WaitForSeconds(archonBlastDur);
		archonBlast.gameObject.SetActive(false);
	}
	/// <summary>
	/// Unlike SetDelay, this leaves the renderer and hitboxes as they are, so the wall-lunge
	/// animations stay visible while the timer runs.
	/// </summary>
	void SetHeadDelay(float t) {
		timer = Time.time + t;
		delaying = true;
	}
	/// <summary>
	/// Wall-lunge state machine: set up below the view at a wall edge, wait for the player to come
	/// close, emerge, bite with the head hitbox live, retract or recoil when hit, then hide the
	/// wall break and return to Idle.
	/// </summary>
	void HeadPoke() {
		if(currentState == ArchonEelState.Attacking_WallLungeSetup && wallProceed == false) {
			//Waiting for the player to get closer
			float closing = Mathf.Abs(UtilityManager.GetPlayer().DistanceFallen - body.position.y);
			if(closing < headPokeWaitDistance) {
				//proceed
				wallProceed = true;
				// Zeroing the timer lets the next frame pass the timer check and go straight to
				// the emerge step.
				timer = 0f;
			}
		}else {
			if(timer > Time.time) {
				return;
			}
			// Called only for its side effects: it ends the pending delay and re-shows the
			// renderer, and because the lunge runs in the foreground it also re-enables the body
			// hitbox.
			if(CheckDelayIsDone()) {
				
			}
			if(currentState == ArchonEelState.Idle) {
				//determine location to spawn at
				currentState = ArchonEelState.Attacking_WallLungeSetup;
				newAttackAvailable = true;
				wallProceed = false;
				level.MainCamera.TriggerYOffset(LevelCameraScript.TargetY.Top, null);
				SetParent(false);
				SetPlane(false);
				//determine left or right
				if(UtilityManager.rand.Next(0, 2) == 0) {
					leftToRight = false;
				}else {
					leftToRight = true;
				}
				Vector3 tempScale = scaleFG;
				// Viewport y of -1.5 puts the start point below the visible area, ahead of the
				// falling player.
				Vector3 targetPos = Camera.main.ViewportToWorldPoint(new Vector3(0.2f, -1.5f, 0f));
				if(leftToRight) {
					targetPos.x = level.layoutManager.LatestWall.GetLeftEdge2().x;
					body.rotation = Quaternion.identity;
				}else {
					targetPos.x = level.layoutManager.LatestWall.GetRightEdge2().x;
					body.rotation = Quaternion.Euler(0, 0f, 180f);
					// Negating the y scale keeps the eel the right way up after the 180-degree z
					// turn onto the right-hand wall.
					tempScale.y *= -1f;
				}
				body.position = targetPos;
				body.localScale = tempScale;
				// The wall-break object is spawned once and reused on later lunges. The first
				// spawn is placed 2 units below the target, and a reused one is placed 9 units
				// above it.
				if(curWallBreak == null) {
					curWallBreak = SpawnWallBreak(targetPos + new Vector3(0f, -2f));
				}else {
					curWallBreak.gameObject.SetActive(true);
					curWallBreak.position = targetPos + new Vector3(0f, 9f);
				}
				// The wall-break animation stays frozen until the eel actually emerges.
				curWallBreak.GetComponent<Animator>().enabled = false;
				if(!leftToRight) {
					curWallBreak.rotation = Quaternion.Euler(0, 0f, 180f);
				}else {
					curWallBreak.rotation = Quaternion.identity;
				}
					
				rend.enabled = false;
				SetHeadDelay(idleDelay);
			}else if(currentState == ArchonEelState.Attacking_WallLungeSetup){
				if(wallProceed) {
					currentState = ArchonEelState.Attacking_WallLungeStart;
					curWallBreak.GetComponent<Animator>().enabled = true;
					rend.enabled = true;
					skeleton.loop = false;
					skeleton.AnimationName = CavernBoss_ArchonEel.ArchonEelAnimationNames.WallEmerge.ToString();
					skeleton.Reset();
					SetHeadDelay(ReturnAnimationDuration(CavernBoss_ArchonEel.ArchonEelAnimationNames.WallEmerge));
				}
			}else if(currentState == ArchonEelState.Attacking_WallLungeStart) {
				AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.archonEelBiting);
				currentState = ArchonEelState.Attacking_WallLungeActive;
				StartCoroutine(SetArchonBlast());
				skeleton.loop = true;
				skeleton.AnimationName = CavernBoss_ArchonEel.ArchonEelAnimationNames.WallAttack.ToString();
				headHitbox.enabled = true;
				skeleton.Reset();
				SetHeadDelay(headPokeAttackDur);
			}else if(currentState == ArchonEelState.Attacking_WallLungeActive) {
				currentState = ArchonEelState.Attacking_WallLungeWithdrawl;
				headHitbox.enabled = false;
				skeleton.AnimationName = CavernBoss_ArchonEel.ArchonEelAnimationNames.WallRetract.ToString();
				skeleton.loop = false;
				skeleton.Reset();
				SetHeadDelay(ReturnAnimationDuration(CavernBoss_ArchonEel.ArchonEelAnimationNames.WallRetract));
			}else if(currentState == ArchonEelState.Attacking_WallLungeWithdrawl || currentState == ArchonEelState.Attacking_WallLungeRecoilWithdrawl) {
				headHitbox.enabled = false;
				rend.enabled = false;
				// Hiding here and again in the Finished step is needed because CheckDelayIsDone
				// re-shows the renderer when this delay ends.
				currentState = ArchonEelState.Attacking_WallLungeFinished;
				skeleton.AnimationName = CavernBoss_ArchonEel.ArchonEelAnimationNames.SwimNormal.ToString();
				skeleton.Reset();
				SetHeadDelay(idleDelay);
			}else if(currentState == ArchonEelState.Attacking_WallLungeFinished){
				rend.enabled = false;
				curWallBreak.gameObject.SetActive(false);
				currentState = ArchonEelState.Idle;
				// SetDelay, rather than SetHeadDelay, hides the eel and disables its hitboxes
				// before the next attack is chosen.
				SetDelay(idleDelay);
			}else {
				
			}
		}
	}

	void PhaseIntro_Enter() {
		//Setting up eel
		SetEel();
		SetPlane(true);
		SetParent(true);
		level.MainCamera.TriggerYOffset(LevelCameraScript.TargetY.Mid, null);
		// DistanceFallen is compared with < in the exit trigger, so the phase ends after the
		// player falls phaseIntroLength further. For example, from -100 with a length of 50, the
		// counter is -150.
		phaseIntroLengthCounter = level.Player.DistanceFallen - phaseIntroLength;
		biomeTransitioner.Setup(new CavernEvent_BiomeShift.BiomeShiftConfig(true, BiomeType.NULL, true), level.BossBiome);
		level.layoutManager.DetermineLayout(biomeResizer, new CavernLayout.LayoutConfig(7));
		SetWallEdges();
		// The wall edges are read once now and again 0.1 seconds later through Invoke by method
		// name, so renaming SetWallEdges would silently stop the second read.
		Invoke("SetWallEdges", 0.1f);
	}

	void SetWallEdges() {
		LevelRow curWall = level.layoutManager.LatestWall;
		wallXLeft = curWall.GetLeftEdge2().x - 4f;
		wallXRight = curWall.GetRightEdge2().x + 4f;
	}
	void PhaseIntro_Update() {
		//Eel 1
		if(eel1Generator.Available) {
			eel1Generator.GenerateEnemy(level.layoutManager.LatestWall.PreviousRow);
		}
		// Regular eels keep spawning from the generator while the boss swims in the background.
		FarBGMovement();
	}
	bool PhaseIntro_ExitTrigger() {
		//check Distance traveled, then exit
		if(level.Player.DistanceFallen < phaseIntroLengthCounter) {
			// Waiting for Idle stops the phase from switching in the middle of a background swim.
			if(currentState == ArchonEelState.Idle) {
				return true;
			}
		}
		return false;
	}
	BossPhase PhaseIntro_Exit() {
		return distantPhase;
	}
	void PhaseDistant_Enter() {
		level.layoutManager.DetermineLayout(biomeResizer, new CavernLayout.LayoutConfig(7));
		level.MainCamera.TriggerCameraZoomOverride(50f, 15f);
	}
	BossPhase PhaseDistant_Exit() {
		//moves to final phase
		return dyingPhase;
	}
	/// <summary>
	/// A new attack is chosen after each finished attack, when the eel is Idle. angerMeter goes up
	/// by one each time: 1 gives attack 1, 2 gives a random 0 or 1, and 3 or more gives the wall
	/// lunge. The lunge resets the meter to 0 and flips swap, so the next choice after a lunge
	/// lands on 1 again.
	/// </summary>
	void PhaseDistant_Update() {
		if(newAttackAvailable && currentState == ArchonEelState.Idle) {
			angerMeter += 1;
			newAttackAvailable = false;
			if(angerMeter > 2) {
				desiredAttack = 2;
			}else if(angerMeter > 1) {
				desiredAttack = UtilityManager.rand.Next(0, 2);
			}else if(angerMeter > 0) {
				desiredAttack = 1;
			}else {
				desiredAttack = 0;
			}
		}
		// With swap off, attack 0 is the vertical dash and attack 1 the horizontal one; swap
		// reverses this.
		if(desiredAttack == 0) {
			if(swap) {
				HorizontalDash();
			}else {
				VerticalDash();
			}
		}else if(desiredAttack == 1) {
			if(swap) {
				VerticalDash();
			}else {
				HorizontalDash();
			}
		}else if(desiredAttack >= 2) {
			// The reset only happens while the meter is above 0, so it runs once per lunge rather
			// than every frame.
			if(angerMeter > 0) {
				angerMeter = 0;
				swap = !swap;
			}
			HeadPoke();
		}
	}
	bool PhaseDistant_ExitTrigger() {
		if(currentHealth <= 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Slows the camera's vertical speed, sets the ore respawn value to 3 after saving the old one
	/// for PhaseDying_Exit, and allows the event to exit. The counter reuse means the dying phase
	/// lasts phaseDyingLength of further falling.
	/// </summary>
	void PhaseDying_Enter() {
		level.MainCamera.TriggerCameraYSpeedOverride(0.2f);
		standardOreFrequency = level.starStuffManager.OreReset;
		level.starStuffManager.OreReset = 3.0f;
		AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.spiderQueenDeath);
		canExit = true;
		phaseIntroLengthCounter = level.Player.DistanceFallen - phaseDyingLength;
	}
	bool PhaseDying_ExitTrigger() {
		if(level.Player.DistanceFallen < phaseIntroLengthCounter && canExit) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returning null after restoring the ore value and clearing isAlive means no further phase
	/// follows.
	/// </summary>
	BossPhase PhaseDying_Exit() {
		level.starStuffManager.OreReset = standardOreFrequency;
		isAlive = false;
		return null;
	}
}

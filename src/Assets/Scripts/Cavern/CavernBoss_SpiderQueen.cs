/*
 * Runs a spider boss encounter in three bodies of play: a background body that roams the view and
 * calls falling-rock attacks, a foreground body that chases the player with web, laser and lunge
 * attacks, and a death run-off. Each stage is a BossPhase wired in Init to this class's callbacks,
 * and each phase's exit method returns the next one: Intro to Distant to Open, Open to Narrow or
 * Dying, Narrow back to Open, Dying to none. Phase updates, coroutines started on the level and
 * Spine animation events all read and write the same fields (currentState, attackTimer, idleTimer,
 * angerMeter, canAttack, invincible), so laser and web timing follows the animation. The
 * background body is created in EventBehaviour, while the foreground body and its cached parts
 * exist only after PhaseDistant_ExitTransition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Spine;
using Event = Spine.Event;

public class CavernBoss_SpiderQueen : CavernBossGenerator
{
    public override ShopItem_Map HomePlanet {
        get { return ShopItem_Map.CentaruiMap; }
    }

    [SerializeField]
    SpiderQueenState currentState;

    [SerializeField]
    protected Transform prefabForeground;

    [SerializeField]
    protected Transform prefabBackground;

    #region Minion variables
    [SerializeField]
    protected Transform prefabWebShot;

    [SerializeField]
    CavernEnemyGenerator prefabMinionGenerator;

    List<CavernEnemy> activeMinions;

    /// <summary>
    /// Seconds between minion spawns during the open phase.
    /// </summary>
    [SerializeField]
    float minionTimer = 10;

    /// <summary>
    /// Minion cap set on each entry to the open phase; RegisterHit raises the working cap
    /// (curMinionMax) by one per hit.
    /// </summary>
    [SerializeField]
    int maxMinionAmount;
    #endregion

    #region Attack variables
    /// <summary>
    /// Head bone of the foreground body; the laser renderer, animator, particles and hitbox below
    /// are all found under it when the foreground body is built.
    /// </summary>
    protected Transform head;
    protected SpriteRenderer laserRenderer;
    protected Animator laserAnimator;
    protected ParticleSystem laserParticles;
    protected Collider2D laserHitbox;
    #endregion

    protected CavernBoss fgBody;
    protected CavernBoss bgBody;
    protected Animator fgAnimator;
    protected Animator bgAnimator;
    protected BoxCollider2D fgCollider;
    protected Spine.Unity.SkeletonAnimation fgSkeleton;
    protected Spine.Unity.SkeletonAnimation bgSkeleton;
    protected MovementTrait_Pursuit fgMovement;
    /// <summary>
    /// Handle to the Close_LungeAttack coroutine, kept so RegisterHit can stop it mid-run.
    /// </summary>
    Coroutine lungeAttack;
    #region Phase variables
    [SerializeField]
    BossPhase introPhase;
    [SerializeField]
    BossPhase distantPhase;
    [SerializeField]
    BossPhase openPhase;
    [SerializeField]
    BossPhase narrowPhase;
    [SerializeField]
    BossPhase dyingPhase;

    #endregion

    #region Distant variables
    float encounterStartPoint;
    /// <summary>
    /// idleTimer and attackTimer hold Time.time deadlines, while obstacleTimer is measured in
    /// DistanceFallen times blackHoleHazardFreq.
    /// </summary>
    float idleTimer;
    float startupTimer;
    float attackTimer;
    float obstacleTimer;

    [SerializeField]
    CavernObstacle_FreeFloatingObstacle rockObstacle;

    [SerializeField]
    CavernEvent_FallingDebris rockAttack;
    #endregion

    #region WebAttack
    AttackTrait_ShootProjectile webAttack;
    List<Transform> webAttackPool = new List<Transform>();
    #endregion

    public enum SpiderQueenBehaviour
    {
        Intro,
        Distant,
        Open,
        Narrow,
        Dying
    };

    #region Close variables
    [SerializeField]
    int maxHealth;

    [SerializeField]
    int weakeanedThreshold;

    [SerializeField]
    int hitLimit;

    [SerializeField]
    float distantMoveSpeed;
    [SerializeField]
    float distantTurnSpeed;
    [SerializeField]
    float closeMoveSpeed;

    [SerializeField]
    float oreFrequency;
    /// <summary>
    /// Ore reset value saved on intro entry and restored in PhaseDying_Exit.
    /// </summary>
    float standardOreFrequency;

    public enum SpiderQueenPursuitType
    {
        Top,
        Right,
        Left
    };
    /// <summary>
    /// Side the foreground body works from; Top is set for the open phase, and Left or Right pin it
    /// beyond a wall edge in the narrow phase.
    /// </summary>
    SpiderQueenPursuitType currentPursuitType;

    #region Movement variables
    [SerializeField]
    float idleCooldown;
    [SerializeField]
    float narrowMovementCooldown;
    /// <summary>
    /// In the distant phase targetPos holds a viewport point that MoveUpdate converts each frame;
    /// NarrowMoveUpdate stores world positions in it instead.
    /// </summary>
    Vector2 currentPos = Vector2.zero;
    Vector2 targetPos = Vector2.zero;
    /// <summary>
    /// World distance under which MoveUpdate treats the target as reached.
    /// </summary>
    float distanceChecker = 10f;

    [SerializeField]
    float rockAttackStartup;
    [SerializeField]
    float rockAttackCooldown;

    [SerializeField]
    float closeAttackCooldown;
    bool overrideMovement;
    /// <summary>
    /// Counts rock attacks in the distant phase; the phase ends once it exceeds
    /// phaseDistant1LoopLength.
    /// </summary>
    int phaseDistant1Counter;
    [SerializeField]
    float phaseIntroLength;
    [SerializeField]
    float phaseDyingLength;
    /// <summary>
    /// Shared deadline, in DistanceFallen units, for both the intro and the dying phase exits.
    /// </summary>
    float phaseIntroLengthCounter;

    /// <summary>
    /// True from a rock attack's wind-up until its impact; while set, the distant update picks no
    /// new move.
    /// </summary>
    bool attackReady = false;
    [SerializeField]
    int phaseDistant1LoopLength;

    #endregion

    #region Slam variables
    [SerializeField]
    float lungeAttackStartup;
    [SerializeField]
    float lungeAttackWindedCount;
    #endregion

    #region Narrow variables
    /// <summary>
    /// Viewport heights (0 bottom, 1 top) for the three narrow-phase positions chosen by
    /// sideSector.
    /// </summary>
    [SerializeField]
    float narrowYpos_sector1;
    [SerializeField]
    float narrowYpos_sector2;
    [SerializeField]
    float narrowYpos_sector3;

    /// <summary>
    /// Added to the narrow target height only while the laser is firing, picked by whether the
    /// player is boosting.
    /// </summary>
    [SerializeField]
    float boostOffset;
    [SerializeField]
    float brakeOffset;

    /// <summary>
    /// Narrow-phase position index, cycling 0, 1, 2.
    /// </summary>
    int sideSector;
    /// <summary>
    /// Wall side for the next minion; it flips after each spawn so minions alternate sides.
    /// </summary>
    bool spawnRight;
    #endregion

    [SerializeField]
    float zPlacement = -5f;

    [SerializeField]
    float obstacleCooldown;

    ParticleSystem closeEyeFlame;

    bool stunned;
    /// <summary>
    /// Set by AnimEvent_Idle and cleared when an open-phase attack starts, so one attack must reach
    /// its idle event before the next.
    /// </summary>
    bool canAttack;
    float minionSpawnTimer;
    int curMinionMax;
    #endregion

  

    #region One Hit Suggestions
    bool charging;
    #endregion

    /// <summary>
    /// Names used through ToString as Animator trigger and bool parameter names.
    /// </summary>
    public enum SpiderQueenAnimState
    {
        attack_web,
        attack_straightLaser,
        attack_sweepLaser,
        attack_lunge
    };

    public enum SpiderQueenState
    {
        Idle,
        Moving,
        Attacking_RockAttack,
        Attacking_Swipe,
        Attacking_LungeVulnerable,
        Attacking_StraightLaser,
        Attacking_Web,
        Stunned
    };


    float[] sideYPosDefault;
    float[] sideYPosBoost;
    float[] sideYPosBrake;

    /// <summary>
    /// One-shot exit request for the narrow phase, consumed by PhaseNarrow_ExitTrigger.
    /// </summary>
    bool narrowExit;

    protected override void Awake()
    {
        base.Awake();
        // Sets the starting phase before Init and EventBehaviour run.
        currentPhase = introPhase;
    }

    public override void Init(BaseLevelManager _level)
    {
        base.Init(_level);

        rockObstacle.Init(level);
        rockAttack.Init(level);

        
        #region BossPhase Inits
        // Each phase gets its enum name and this class's callbacks for its own stage; null leaves
        // a slot empty, such as the intro and dying phases having no per-frame update.
        introPhase.Init(SpiderQueenBehaviour.Intro.ToString(), () => { return PhaseIntro_ExitTrigger(); }, null, () => { return PhaseIntro_EnterTransition(); }, null, () => { return PhaseIntro_Exit(); }, null);
        distantPhase.Init(SpiderQueenBehaviour.Distant.ToString(), () => { return PhaseDistant_ExitTrigger(); }, null, () => { return PhaseDistant_EnterTransition(); }, () => { PhaseDistant_Update(); }, () => { return PhaseDistant_Exit(); }, () => { return PhaseDistant_ExitTransition(); });
        openPhase.Init(SpiderQueenBehaviour.Open.ToString(), () => { return PhaseClose_ExitTrigger(); }, null, () => { return PhaseClose_EnterTransition(); }, () => { PhaseClose_Update(); }, () => { return PhaseClose_Exit(); }, null);
        narrowPhase.Init(SpiderQueenBehaviour.Narrow.ToString(), () => { return PhaseNarrow_ExitTrigger(); }, () => { PhaseNarrow_Enter(); }, null, () => { PhaseNarrow_Update(); }, () => { return PhaseNarrow_Exit(); }, null);
        dyingPhase.Init(SpiderQueenBehaviour.Dying.ToString(), () => { return PhaseDying_ExitTrigger(); }, null, () => { return PhaseDying_EnterTransition(); }, null, () => { return PhaseDying_Exit(); }, null);
        #endregion

        activeMinions = new List<CavernEnemy>();
    }

    protected override void InitialPlacement()
    {
        bgBody.Wrapper.position = Camera.main.ViewportToWorldPoint(new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Resets per-encounter state, spawns the background body and then waits on the base behaviour,
    /// run as a coroutine on the level.
    /// </summary>
    protected override IEnumerator EventBehaviour()
    {
        isAlive = true;
        currentPhase = introPhase;
        currentState = SpiderQueenState.Idle;
        currentPursuitType = SpiderQueenPursuitType.Top;

        Transform _bgBody = Instantiate(prefabBackground) as Transform;
        bgBody = _bgBody.GetComponent<CavernBoss>();
        // Parenting to the camera makes the body move with the view, so its viewport position
        // changes only when this class moves it.
        bgBody.transform.parent = level.MainCamera.transform;
        bgBody.GetComponent<CavernBoss_AnimationEvents>().boss = this;
        bgAnimator = bgBody.GetComponent<Animator>();
        bgSkeleton = bgBody.GetComponent<Spine.Unity.SkeletonAnimation>();

        attackReady = false;
        encounterStartPoint = level.Player.DistanceFallen;

        phaseDistant1Counter = 0;

        angerMeter = 0;
        currentHealth = maxHealth;
        yield return level.StartCoroutine(base.EventBehaviour());
    }

    /// <summary>
    /// Subscribed to the foreground skeleton when it is built; maps Spine event names to the laser,
    /// web and idle steps. Events are dropped while stunned, so a hit that shut the laser down is
    /// not undone by a late laser event.
    /// </summary>
    void SpineEventHandler(Spine.AnimationState state, int trackIndex, Event e)
    {
        if (currentState != SpiderQueenState.Stunned)
        {
            if (e.Data.name == "Laser Charge")
            {
                Close_StraightLaser_Enter();
            }
            else if (e.Data.name == "Laser Fire Start")
            {
                Close_StraightLaser_Impact();
            }
            else if (e.Data.name == "Laser Fire End")
            {
                Close_StraightLaser_Exit();
            }
            else if (e.Data.name == "Web Shot")
            {
                Close_WebAttack();
            }
            else if (e.Data.name == "Is Idle")
            {
                AnimEvent_Idle();
            }
        }
    }

    Vector2 DistantNewMove()
    {
        // Random viewport point with x in 0.4–0.6 and y in 0.1–0.9, keeping the body near the
        // centre column.
        return DistantNewMove(new Vector2(UnityEngine.Random.Range(0.4f, 0.6f), UnityEngine.Random.Range(0.1f, 0.9f)));
    }

    /// <summary>
    /// Switches to Moving and returns dest unchanged, so callers assign the result to targetPos.
    /// </summary>
    Vector2 DistantNewMove(Vector2 dest)
    {
        currentState = SpiderQueenState.Moving;
        bgAnimator.SetTrigger("Moving");

        return dest;
    }

    /// <summary>
    /// Converts the viewport target to world space each frame, so a moving camera moves the target
    /// too. On arrival within distanceChecker it switches to Idle once, starts the idle cooldown
    /// and returns the position unchanged that frame; otherwise it lerps by deltaTime times
    /// moveSpeed, for example speed 3 at 60 fps covers 5% of the remaining gap per frame. Once Idle
    /// it keeps lerping toward the target.
    /// </summary>
    Vector2 MoveUpdate(Vector2 targetPos, Vector2 startPos, float moveSpeed, Animator anim)
    {
        Vector2 target = Camera.main.ViewportToWorldPoint(targetPos);

        Vector2 value = startPos;
        if (Vector2.Distance(value, target) < distanceChecker && currentState != SpiderQueenState.Idle)
        {
            idleTimer = Time.time + idleCooldown;
            currentState = SpiderQueenState.Idle;
            anim.SetTrigger("Idle");
        }
        else
            value = Vector2.Lerp(value, target, Time.deltaTime * moveSpeed);

        return value;
    }

    Vector2 DistantMoveUpdate(Vector2 targetPos)
    {
        return MoveUpdate(targetPos, bgBody.Wrapper.position, distantMoveSpeed, bgAnimator);
    }

    Vector2 CloseMoveUpdate(Vector2 targetPos)
    {
        return MoveUpdate(targetPos, fgBody.Wrapper.position, closeMoveSpeed, fgAnimator);
    }

    /// <summary>
    /// Pins x 15 units outside the nearest wall row on the pursuit side and eases y toward the
    /// viewport height of the current sector, returning the result at zPlacement depth.
    /// </summary>
    Vector3 NarrowMoveUpdate()
    {
        float curYPos = fgBody.Wrapper.position.y;
        
        float xPos = fgBody.Wrapper.position.x;

        // Nearest wall row to the body's height; with no row, x stays where it is.
        LevelRow row = UtilityManager.GetNearestRow(curYPos, level.layoutManager.ActiveWall.ToArray());
        if (row != null)
        {
            if (currentPursuitType == SpiderQueenPursuitType.Left)
            {
                xPos = row.GetLeftEdge().x - 15f;
            }
            else if (currentPursuitType == SpiderQueenPursuitType.Right)
            {
                xPos = row.GetRightEdge().x + 15f;
            }
        }

        float targetYPos = 0;
        if (sideSector == 0)
        {
            targetYPos = Camera.main.ViewportToWorldPoint(new Vector2(0.5f, narrowYpos_sector1)).y;
        }
        else if (sideSector == 1)
        {
            targetYPos = Camera.main.ViewportToWorldPoint(new Vector2(0.5f, narrowYpos_sector2)).y;
        }
        else
        {
            targetYPos = Camera.main.ViewportToWorldPoint(new Vector2(0.5f, narrowYpos_sector3)).y;
        }

        // While the laser fires, the height shifts by boostOffset or brakeOffset depending on
        // whether the player is boosting.
        if (currentState == SpiderQueenState.Attacking_StraightLaser)
        {
            if (level.Player.State == Player.PlayerState.Boost)
            {
                targetYPos = targetYPos + boostOffset;
            }
            else
            {
                targetYPos = targetYPos + brakeOffset;
            }
        }

        currentPos = new Vector2(xPos, curYPos);
        targetPos = new Vector2(xPos, targetYPos);

        Vector2 value = currentPos;
        // Within 10 units of the target height the position is left as is; beyond that y moves by
        // the closeMoveSpeed lerp and x snaps to the wall offset.
        if (Mathf.Abs(curYPos - targetYPos) > 10)
        {
            value = Vector2.Lerp(currentPos, targetPos, Time.deltaTime * (closeMoveSpeed));
        }

        return new Vector3(value.x, value.y, zPlacement);
    }

    /// <summary>
    /// Handles a hit unless invincible: stuns, turns off the body collider, costs one health and
    /// raises the minion cap by one. The laser shutdown inside also sets invincible back to false,
    /// and the collider stays off until AnimEvent_Idle turns it back on.
    /// </summary>
    public override void RegisterHit()
    {
        if (!invincible)
        {
            invincible = true;

            currentState = SpiderQueenState.Stunned;
            fgBody.GetComponent<Collider2D>().enabled = false;
            currentHealth--;
            hitMeter++;
            curMinionMax++;

            Close_StraightLaser_Exit();

            fgAnimator.SetBool("stunned", true);

            // The lunge coroutine's own cleanup will not run once stopped, so its camera offset,
            // lunge bool and pursuit lock are undone here.
            if (lungeAttack != null) { level.StopCoroutine(lungeAttack); }
            LevelCameraScript.instance.TriggerYOffsetOverride(LevelCameraScript.TargetY.Mid, null);
            fgAnimator.SetBool(SpiderQueenAnimState.attack_lunge.ToString(), false);
            fgMovement.DisablePursuit = false;
        }
    }

    /// <summary>
    /// Does nothing if an attack is already pending or the loop count is exceeded. Otherwise it
    /// waits rockAttackStartup seconds, sets the next cooldown deadline and freezes the background
    /// skeleton until Distant_RockAttack_Impact resumes it. With loop length 3 the update raises
    /// the counter to 1, 2 and 3 with an attack each, and at 4 this guard fails and the phase exit
    /// fires.
    /// </summary>
    public IEnumerator Distant_RockAttack_Trigger()
    {
        if (!attackReady && phaseDistant1Counter < phaseDistant1LoopLength)
        {
            attackReady = true;
            
            attackTimer = Time.time + rockAttackStartup;
            while (attackTimer > Time.time)
            {
                yield return null;
            }

            attackTimer = Time.time + rockAttackCooldown;

            currentState = SpiderQueenState.Attacking_RockAttack;
            bgAnimator.SetTrigger("Attack");
            bgSkeleton.timeScale = 0f;
        }
        yield break;
    }

    /// <summary>
    /// Ends the pending attack: unfreezes the skeleton, starts the falling debris and shakes the
    /// screen; clearing attackReady lets the distant update pick moves again.
    /// </summary>
    public void Distant_RockAttack_Impact()
    {
        AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.spiderQueenJump);

        attackReady = false;
        bgSkeleton.timeScale = 1f;
        rockAttack.Setup(new CavernEvent_FallingDebris.ComponentConfig(false, false));
        RaiseScreenShakeHit();
    }

    /// <summary>
    /// Sets the Animator aimDir float to 0, 0.5 or 1 and returns a ±45 degree z rotation. From the
    /// top it aims only when the player is more than 3 units away horizontally, toward the player's
    /// side; from a side wall during a web attack it uses whether the player is above or below and
    /// which wall. Other cases keep 0.5 and 0 degrees.
    /// </summary>
    public Quaternion AimPrep()
    {
        float aimDir = 0.5f;
        float angle = 0f;

        if (currentPursuitType == SpiderQueenPursuitType.Top)
        {
            if (Mathf.Abs(level.Player.transform.position.x - fgBody.Wrapper.position.x) > 3f)
            {
                if (fgBody.Wrapper.position.x < level.Player.transform.position.x)
                {
                    aimDir = 1;
                    angle = 45;
                }
                else
                {
                    aimDir = 0;
                    angle = -45;
                }
            }
        }
        else if (currentState == SpiderQueenState.Attacking_Web)
        {
            if (fgBody.Wrapper.position.y < level.Player.transform.position.y)//Below 
            {
                if (currentPursuitType == SpiderQueenPursuitType.Left) { aimDir = 1f; }
                else { aimDir = 0f; }

                angle = 45;
            }
            else//Above
            {
                if (currentPursuitType == SpiderQueenPursuitType.Left) { aimDir = 0f; }
                else { aimDir = 1f; }

                angle = -45;
            }
        }

        fgAnimator.SetFloat("aimDir", aimDir);

        return Quaternion.Euler(new Vector3(0, 0, angle));
    }

    /// <summary>
    /// Laser charge step from the "Laser Charge" Spine event; the boss is invincible until
    /// Close_StraightLaser_Exit.
    /// </summary>
    public void Close_StraightLaser_Enter()
    {
        invincible = true;
        AimPrep();
        RaiseScreenShakeHit();
        AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.SpiderQueenLaser);

        if (closeEyeFlame != null)
        {
            closeEyeFlame.Play();
        }

        if (laserParticles != null)
        {
            laserParticles.Play();
        }
    }

    /// <summary>
    /// Turns on the visible beam and its hitbox, and marks the state the narrow movement uses for
    /// its boost or brake offset.
    /// </summary>
    public void Close_StraightLaser_Impact()
    {
        laserRenderer.enabled = true;
        laserHitbox.enabled = true;

        if (laserParticles != null)
        {
            laserParticles.Stop();
        }

        currentState = SpiderQueenState.Attacking_StraightLaser;
        RaiseScreenShakeHit();
    }
    /// <summary>
    /// Returns early while no foreground body exists, because every laser part lives on it. It
    /// resets animation speeds, hides the beam and clears invincible; RegisterHit, AnimEvent_Idle
    /// and the open update all call it.
    /// </summary>
    public void Close_StraightLaser_Exit()
    {
        if (fgBody == null) { return; }

        fgAnimator.speed = 1f;
        laserAnimator.speed = 1f;
        fgSkeleton.timeScale = 1f;

        laserRenderer.enabled = false;
        laserHitbox.enabled = false;
        if (laserParticles != null) { laserParticles.Stop(); }
        invincible = false;
        if (closeEyeFlame != null) { closeEyeFlame.Stop(); }
    }

    /// <summary>
    /// Started only from the open update with state Attacking_Swipe. It winds up for
    /// lungeAttackStartup seconds with pursuit off and the skeleton at double speed, charges at
    /// speed ratio 5 until the body is below the bottom of the view, then runs a vulnerable stretch
    /// at ratio 0.5 until it is back above the top. Each while block runs at most once because of
    /// its break, and is skipped if the state has changed.
    /// </summary>
    public IEnumerator Close_LungeAttack()
    {
        fgAnimator.SetBool(SpiderQueenAnimState.attack_lunge.ToString(), true);
        float timer = Time.time + lungeAttackStartup;

        AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.spiderQueenWalking);

        fgMovement.DisablePursuit = true;
        fgMovement.OverrideSpeedRatio = 1f;
        fgMovement.SpeedReset(0, 1f);
        fgSkeleton.timeScale = 2f;
        if (closeEyeFlame != null) { closeEyeFlame.Play(); }
        LevelCameraScript.instance.TriggerYOffsetOverride(LevelCameraScript.TargetY.Mid, null);
        AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.spiderQueenRoar);

        bool breakout = false;
        while (currentState == SpiderQueenState.Attacking_Swipe)
        {
            while (Time.time < timer)
            {
                yield return null;
            }

            // The camera moves to Top only if the wait overran its deadline by more than 0.5
            // seconds.
            if (!breakout && Time.time - timer > 0.5f)
            {
                breakout = true;
                LevelCameraScript.instance.TriggerYOffsetOverride(LevelCameraScript.TargetY.Top, null);
            }

            fgSkeleton.timeScale = 1f;
            fgMovement.OverrideSpeedRatio = 5f;
            fgMovement.SpeedReset(0, 5f);

            while (Camera.main.WorldToViewportPoint(fgBody.Wrapper.position).y > 0f)
            {
                yield return null;
            }

            currentState = SpiderQueenState.Attacking_LungeVulnerable;
            break;
        }

        while (currentState == SpiderQueenState.Attacking_LungeVulnerable)
        {
            AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.spiderQueenWalking);
            if (closeEyeFlame != null) { closeEyeFlame.Stop(); }
            // The lunge is the stretch in which the boss is not invincible.
            invincible = false;
            fgAnimator.SetBool(SpiderQueenAnimState.attack_lunge.ToString(), false);
            fgAnimator.SetFloat("hurt", 1);

            fgMovement.OverrideSpeedRatio = 0.5f;
            fgMovement.SpeedReset(0, 0f);


            timer = Time.time + lungeAttackWindedCount;

            while (Camera.main.WorldToViewportPoint(fgBody.Wrapper.position).y < 1f)
            {
                yield return null;
            }

            currentState = SpiderQueenState.Idle;
            break;
        }

        if (currentHealth < weakeanedThreshold)
        {
            fgAnimator.SetFloat("hurt", 0);
            AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.spiderQueenGettingHit);
        }
        if (closeEyeFlame != null) { closeEyeFlame.Stop(); }

        LevelCameraScript.instance.TriggerYOffsetOverride(LevelCameraScript.TargetY.Mid, null);

        fgAnimator.SetBool(SpiderQueenAnimState.attack_lunge.ToString(), false);
        // Invincible stays on after the lunge until AnimEvent_Idle runs Close_StraightLaser_Exit.
        invincible = true;

        fgMovement.DisablePursuit = false;
    }

    /// <summary>
    /// Runs on the "Web Shot" Spine event. The state is set first because AimPrep's side-wall
    /// branch checks for Attacking_Web; the shot sound is parented to the body so it follows it.
    /// </summary>
    public void Close_WebAttack()
    {
        currentState = SpiderQueenState.Attacking_Web;

        AimPrep();

        GameObject obj = AudioHelper.CreatePlayAudioObject_Mod(MyAudioManager.instance.enemyShot);
        obj.transform.parent = fgBody.transform;
        obj.transform.localPosition = Vector3.zero;

        webAttack.Attack();
    }

    #region Animation Event triggers
    /// <summary>
    /// Runs on the "Is Idle" Spine event and from the stun recovery. Unless the boss is already
    /// idle, able to attack and has its collider on, it returns to Idle, starts the
    /// closeAttackCooldown deadline, shuts the laser and turns attacks and the collider back on.
    /// </summary>
    public void AnimEvent_Idle()
    {
        if (currentState != SpiderQueenState.Idle || !canAttack || !fgBody.GetComponent<Collider2D>().enabled)
        {
            currentState = SpiderQueenState.Idle;
            attackTimer = Time.time + closeAttackCooldown;

            currentState = SpiderQueenState.Idle;
            if (fgBody != null)
            {
                Close_StraightLaser_Exit();
                canAttack = true;
                fgBody.GetComponent<Collider2D>().enabled = true;
            }
        }
    }
    #endregion

    #region Phase methods
    /// <summary>
    /// Sets the intro deadline phaseIntroLength below the current DistanceFallen, starts the biome
    /// shift and layout, swaps in the boss ore frequency while saving the old one, and centres the
    /// background body once the camera size is 7 or less.
    /// </summary>
    IEnumerator PhaseIntro_EnterTransition()
    {
        phaseIntroLengthCounter = level.Player.DistanceFallen - phaseIntroLength;

        biomeTransitioner.Setup(new CavernEvent_BiomeShift.BiomeShiftConfig(true, BiomeType.NULL, true), null, false);
        level.layoutManager.DetermineLayout(biomeResizer, new CavernLayout.LayoutConfig(5, true));

        level.DisableOre = false;
        standardOreFrequency = level.starStuffManager.OreReset;
        level.starStuffManager.OreReset = oreFrequency;

        Camera cam = Camera.main;
        while (cam.orthographicSize > 7f)
        {
            yield return null;
        }

        bgBody.Wrapper.position = Camera.main.ViewportToWorldPoint(new Vector2(0.5f, 0.5f));
    }

    bool PhaseIntro_ExitTrigger()
    {
        // Ends the intro when DistanceFallen has dropped below the deadline, the camera is not
        // resizing and its size is above 7.
        if (level.Player.DistanceFallen < phaseIntroLengthCounter && !LevelCameraScript.instance.ShiftingCameraSize && Camera.main.orthographicSize > 7f)
        {
            return true;
        }
        return false;
    }
    BossPhase PhaseIntro_Exit()
    {
        return distantPhase;
    }

    /// <summary>
    /// Brings the background body in toward viewport (0.5, 0.4) while it is above the top of the
    /// view, then arms the first rock attack at a third of the usual cooldown and sets the obstacle
    /// baseline.
    /// </summary>
    IEnumerator PhaseDistant_EnterTransition()
    {
        AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.spiderQueenRoar);
        level.MainCamera.CurY = LevelCameraScript.TargetY.MidTop;
        bgBody.gameObject.SetActive(true);

        idleTimer = Time.time + idleCooldown;
        currentPos = bgBody.Wrapper.position;
        targetPos = Vector2.zero;
        targetPos = DistantNewMove(new Vector2(0.5f, 0.4f));
        phaseDistant1Counter = 0;

        while (Camera.main.WorldToViewportPoint(bgBody.Wrapper.position).y > 1f)
        {
            bgBody.Wrapper.position = DistantMoveUpdate(targetPos);
            yield return null;
        }
        attackTimer = Time.time + (rockAttackCooldown / 3f);
        obstacleTimer = level.Player.DistanceFallen * level.blackHoleHazardFreq;

        level.layoutManager.DetermineLayout(biomeResizer, new CavernLayout.LayoutConfig(7, true));
    }

    bool PhaseDistant_ExitTrigger()
    {
        if (phaseDistant1Counter > phaseDistant1LoopLength)
        {
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// When idle, past the idle cooldown and with no debris running, it starts a rock attack if the
    /// cooldown has passed, or else picks a new random move unless an attack is pending. The body
    /// is moved every frame either way.
    /// </summary>
    void PhaseDistant_Update()
    {
        if (currentState == SpiderQueenState.Idle && idleTimer < Time.time && !rockAttack.IsRunning)
        {
            if (attackTimer < Time.time)
            {
                phaseDistant1Counter++;
                level.StartCoroutine(Distant_RockAttack_Trigger());
            }
            else if (!attackReady)
            {
                targetPos = DistantNewMove();
            }
        }

        bgBody.Wrapper.position = DistantMoveUpdate(targetPos);


        // From the second attack on, a floating obstacle spawns once the scaled distance drops
        // below obstacleTimer, which then moves obstacleCooldown lower. For example, with
        // frequency 1 and cooldown 50, a spawn at 990 makes the next one wait for a value under
        // 940.
        if (phaseDistant1Counter > 1 && (level.Player.DistanceFallen * level.blackHoleHazardFreq) < obstacleTimer)
        {
            obstacleTimer = (level.Player.DistanceFallen * level.blackHoleHazardFreq) - obstacleCooldown;
            rockObstacle.Setup(level.layoutManager.LatestWall,null);
        }
    }

    BossPhase PhaseDistant_Exit()
    {
        return openPhase;
    }

    /// <summary>
    /// Sends the background body to viewport (0.5, 1.5), above the view, turning it toward the
    /// Atan2 heading plus 90 degrees; the loop ends when MoveUpdate marks arrival with Idle. It
    /// then builds the foreground body and caches its parts for the open and narrow phases.
    /// </summary>
    IEnumerator PhaseDistant_ExitTransition()
    {
        currentPos = bgBody.Wrapper.position;
        targetPos = DistantNewMove(new Vector2(0.5f, 1.5f));
        
        level.layoutManager.DetermineLayout(biomeResizer, new CavernLayout.LayoutConfig(9, true));

        while (currentState == SpiderQueenState.Moving)
        {
            bgBody.Wrapper.position = DistantMoveUpdate(targetPos);

            Vector2 target = Camera.main.ViewportToWorldPoint(targetPos);
            float diffX = target.x - bgBody.Wrapper.position.x;
            float diffY = target.y - bgBody.Wrapper.position.y;
            float angle = Mathf.Atan2(diffY, diffX) * Mathf.Rad2Deg;

            bgBody.Wrapper.rotation = Quaternion.Slerp(bgBody.Wrapper.rotation, Quaternion.Euler(new Vector3(0, 0, angle + 90f)), Time.deltaTime * distantTurnSpeed);

            yield return null;
        }


        bgBody.gameObject.SetActive(false);
        Transform _fgBody = Instantiate(prefabForeground) as Transform;
        fgBody = _fgBody.GetComponent<CavernBoss>();
        fgBody.Init(this);
        fgBody.GetComponentInChildren<CavernBoss_AnimationEvents>().boss = this;

        webAttack = fgBody.GetComponent<AttackTrait_ShootProjectile>();

        fgAnimator = fgBody.Wrapper.FindChild("Spider Queen Close Body").GetComponent<Animator>();
        fgCollider = UtilityManager.GetComponentAll<BoxCollider2D>(fgBody.gameObject);
        fgSkeleton = UtilityManager.GetComponentAll<Spine.Unity.SkeletonAnimation>(fgBody.gameObject);
        fgMovement = UtilityManager.GetComponentAll<MovementTrait_Pursuit>(fgBody.gameObject);
        // Start is called by hand on the pursuit component right after the body is created.
        fgMovement.Start();

        AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.spiderQueenWalking);

        bgBody.gameObject.SetActive(false);

        head = UtilityManager.FindInChildren(fgBody.gameObject, "Head bone").transform;
        ParticleSystem[] particles = head.GetComponentsInChildren<ParticleSystem>();
        // Particle systems under the head are matched by name; a missing one leaves its field
        // null, which the laser and lunge code check for.
        foreach (ParticleSystem particle in particles)
        {
            if (particle.name == "Eye Trail")
            {
                closeEyeFlame = particle;
            }
            if (particle.name == "Laser Particles")
                laserParticles = particle;
        }

        laserAnimator = head.GetComponentInChildren<Animator>();
        laserRenderer = laserAnimator.GetComponent<SpriteRenderer>();
        laserHitbox = laserAnimator.GetComponent<Collider2D>();

        // Pursuit stays off until the open phase.
        fgMovement.SetActive(false,true);

        // Links Spine events to SpineEventHandler; laser and web attacks depend on this
        // subscription.
        fgSkeleton.state.Event += SpineEventHandler;
    }
    #endregion

    #region Open
    /// <summary>
    /// Zooms and offsets the camera to frame the foreground body, waits until the player sits
    /// within 0.05 viewport of the Mid height, then drops the body in from above the view five
    /// lanes from the lane offset. It resets the Top pursuit, the first attack one second later,
    /// the minion timer and the cap.
    /// </summary>
    IEnumerator PhaseClose_EnterTransition()
    {
        pushInAmount = 0;
        level.MainCamera.TriggerCameraZoomOverride(45, 15);

        level.MainCamera.TriggerYOffset(LevelCameraScript.TargetY.Mid, fgBody.gameObject);
        while (Mathf.Abs((Camera.main.WorldToViewportPoint(level.Player.transform.position).y - level.MainCamera.CurScreenY(LevelCameraScript.TargetY.Mid))) > 0.05f)
        {
            yield return null;
        }

        canAttack = false;
        fgBody.gameObject.SetActive(true);
        AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.spiderQueenWalking);
        fgBody.Init(new Vector3(BaseLevelManager.CalculatedLane(level.LaneOffset + 5), Camera.main.ViewportToWorldPoint(new Vector2(0.5f, 1.5f)).y, zPlacement));
        fgBody.Wrapper.rotation = Quaternion.Euler(0, 0, 0);

        currentPursuitType = SpiderQueenPursuitType.Top;
        canAttack = true;
        attackTimer = Time.time + 1f;
        idleTimer = Time.time + idleCooldown;
        minionSpawnTimer = Time.time + minionTimer;
        curMinionMax = maxMinionAmount;
    }

    /// <summary>
    /// Spawns minions on alternating walls while the count of live enemies with the minion prefab's
    /// name is below the cap; those on the left wall are turned 180 degrees about y.
    /// </summary>
    void PhaseClose_Update()
    {
        //Spawning minions
        if (minionSpawnTimer < Time.time && level.enemyManager.ActiveEnemies(prefabMinionGenerator.EnemyPrefab.name) < curMinionMax)
        {
            Vector3 spawnPos = Vector3.zero;
            if (spawnRight)
            {
                spawnPos = level.layoutManager.LatestWall.GetRightEdge();
            }
            else
            {
                spawnPos = level.layoutManager.LatestWall.GetLeftEdge();
            }

            CavernEnemy minion = EnemyManager.SpawnEnemy(prefabMinionGenerator, spawnPos, spawnRight);
            float offsetAngle = 0;
            if (!spawnRight) { offsetAngle = 180; }

            minion.Init(spawnPos, prefabMinionGenerator, Quaternion.Euler(0, offsetAngle, 180f));
            spawnRight = !spawnRight;
            minionSpawnTimer = Time.time + minionTimer;
        }

        // A stunned body drifts up at 15 units per second until it is above the view, then
        // recovers through AnimEvent_Idle, resets its speed and clears angerMeter.
        if (currentState == SpiderQueenState.Stunned)
        {
            if (Camera.main.WorldToViewportPoint(fgBody.Wrapper.position).y > 1)
            {
                fgAnimator.SetBool("stunned", false);
                AnimEvent_Idle();
                fgMovement.SpeedReset(0, 3);
                angerMeter = 0;
            }
            else
            {
                fgBody.transform.Translate(Vector3.up * 15f * Time.deltaTime);
            }
        }
        else
        {
            if (currentState == SpiderQueenState.Idle)
            {
                if (Camera.main.WorldToViewportPoint(fgBody.Wrapper.position).y < 1.2)
                {
                    // A webbed player starts a laser straight away, apart from the normal attack
                    // cycle.
                    if (level.Player.State == Player.PlayerState.Webbed)
                    {
                        fgAnimator.SetTrigger(SpiderQueenAnimState.attack_straightLaser.ToString());
                        currentState = SpiderQueenState.Attacking_StraightLaser;
                    }

                    if (canAttack && attackTimer < Time.time)
                    {
                        Close_StraightLaser_Exit();
                        canAttack = false;


                        // angerMeter picks the attack after its increment: 1 and 2 give a web, 3 a
                        // laser and 4 the lunge with a reset to 0, so an unstunned cycle runs web,
                        // web, laser, lunge.
                        int rand = UtilityManager.rand.Next(0, angerMeter);
                        angerMeter++;

                        AimPrep();

                        if (angerMeter <= 2)
                        {
                            fgAnimator.SetTrigger(SpiderQueenAnimState.attack_web.ToString());
                            currentState = SpiderQueenState.Attacking_Web;
                        }
                        else if (angerMeter <= 3)
                        {
                            fgAnimator.SetTrigger(SpiderQueenAnimState.attack_straightLaser.ToString());
                            currentState = SpiderQueenState.Attacking_StraightLaser;
                        }
                        else
                        {
                            currentState = SpiderQueenState.Attacking_Swipe;
                            angerMeter = 0;
                            lungeAttack = level.StartCoroutine(Close_LungeAttack());
                        }
                    }
                    else
                    {
                        fgMovement.MovementBehaviour();
                    }
                }
            }
            fgAnimator.SetBool("stunned", false);

            fgMovement.MovementBehaviour();
        }   
    }

    /// <summary>
    /// The open phase ends when the pursuit side is no longer Top or health reaches 0.
    /// </summary>
    bool PhaseClose_ExitTrigger()
    {
        if (currentPursuitType != SpiderQueenPursuitType.Top || currentHealth <= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Blocks attacks and chooses the narrow phase while health remains, or dying at 0 or below.
    /// </summary>
    BossPhase PhaseClose_Exit()
    {
        canAttack = false;
        if (currentHealth > 0)
        {
            return narrowPhase;
        }
        else
        {
            return dyingPhase;
        }
    }
    #endregion

    #region Narrow
    /// <summary>
    /// Moves the camera to Top, starts at sector 0 and a narrow layout, and shifts the body 12
    /// units outward with a ±90 degree turn for a side wall.
    /// </summary>
    void PhaseNarrow_Enter()
    {
        level.MainCamera.CurY = LevelCameraScript.TargetY.Top;
        currentState = SpiderQueenState.Idle;
        narrowExit = false;

        sideSector = 0;
        float xPos = fgBody.Wrapper.position.x;

        level.layoutManager.DetermineLayout(biomeResizer, new CavernLayout.LayoutConfig(3, true));

        if (currentPursuitType == SpiderQueenPursuitType.Left)
        {
            xPos -= 12f;
            fgBody.Wrapper.rotation = Quaternion.Euler(0, 0, 90);
        }
        else if (currentPursuitType == SpiderQueenPursuitType.Right)
        {
            xPos += 12f;
            fgBody.Wrapper.rotation = Quaternion.Euler(0, 0, -90);
        }
        canAttack = false;
        fgBody.Wrapper.position = new Vector3(xPos, fgBody.Wrapper.position.y, zPlacement);
    }

    /// <summary>
    /// When idle and the attack timer has passed, it exits if angerMeter is above 3; otherwise it
    /// adds anger and fires a web (0) or a laser (1) from Random.Range(0, 2). When idle between
    /// attacks it moves to the next sector every narrowMovementCooldown seconds.
    /// </summary>
    void PhaseNarrow_Update()
    {
        if (currentState == SpiderQueenState.Idle)
        {
            if (attackTimer < Time.time)
            {
                if (angerMeter > 3)//Exit
                {
                    narrowExit = true;
                }
                else
                {
                    attackTimer = closeAttackCooldown;
                    int rand = UnityEngine.Random.Range(0, 2);
                    angerMeter++;

                    if (rand <= 0)
                    {
                        fgAnimator.SetTrigger(SpiderQueenAnimState.attack_web.ToString());
                        currentState = SpiderQueenState.Attacking_Web;
                    }
                    else if (rand <= 1)
                    {
                        fgAnimator.SetTrigger(SpiderQueenAnimState.attack_straightLaser.ToString());
                        currentState = SpiderQueenState.Attacking_StraightLaser;
                    }
                    else if (rand <= 2)
                    {
                        narrowExit = true;
                    }
                }
            }
            else if(idleTimer < Time.time)
            {
                idleTimer = Time.time + narrowMovementCooldown;
                sideSector++;
                if (sideSector > 2) { sideSector = 0; }
            }
            
        }
        fgBody.Wrapper.position = NarrowMoveUpdate();
    }

    /// <summary>
    /// Returns the exit request and clears it, so each request ends the phase once.
    /// </summary>
    bool PhaseNarrow_ExitTrigger()
    {
        bool re = narrowExit;
        narrowExit = false;
        return re;
    }

    BossPhase PhaseNarrow_Exit()
    {
        return openPhase;
    }
    #endregion

    #region Dying
    /// <summary>
    /// Shuts off the collider, plays the death animation and lets the body move at speed ratio 4
    /// without pursuit until it leaves the view band between -0.5 and 1.5. It then sets the exit
    /// deadline phaseDyingLength below the current DistanceFallen and destroys the foreground body.
    /// </summary>
    IEnumerator PhaseDying_EnterTransition()
    {
        phaseIntroLengthCounter = level.Player.DistanceFallen + phaseDyingLength;
        level.MainCamera.TriggerCameraYSpeedOverride(0.2f);

        level.starStuffManager.OreReset = 3;
        fgCollider.enabled = false;
        fgAnimator.SetTrigger("die");
        AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.spiderQueenDeath);

        fgMovement.OverrideSpeedRatio = 4f;
        fgMovement.SpeedReset(0, 4f);

        fgMovement.DisablePursuit = true;

        canExit = false;

        while (Camera.main.WorldToViewportPoint(fgBody.Wrapper.position).y > -0.5f && Camera.main.WorldToViewportPoint(fgBody.Wrapper.position).y < 1.5f)
        {
            fgMovement.MovementBehaviour();
            yield return null;
        }
        canExit = true;

        phaseIntroLengthCounter = level.Player.DistanceFallen -phaseDyingLength;

        LevelCameraScript.instance.TriggerYOffsetReset(fgBody.gameObject);

        fgBody.gameObject.SetActive(false);
        Destroy(fgBody.gameObject);
    }

    bool PhaseDying_ExitTrigger()
    {
        // canExit holds the exit back until the body has left the view.
        if (level.Player.DistanceFallen < phaseIntroLengthCounter && canExit)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Restores the ore frequency saved on intro entry, marks the boss dead and returns no next
    /// phase.
    /// </summary>
    BossPhase PhaseDying_Exit()
    {
        level.starStuffManager.OreReset = standardOreFrequency;
        isAlive = false;
        return null;
    }
    #endregion
}

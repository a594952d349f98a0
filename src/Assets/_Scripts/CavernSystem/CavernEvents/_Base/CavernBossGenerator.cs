/*
 * Runs a boss fight as a coroutine that steps through a chain of phases, each built from optional
 * delegates given to BossPhase.Init. EventBehaviour turns off level events, enemies and obstacles
 * and enters the first phase. On each physics step it then either runs the phase update or, once
 * the exit trigger fires, plays the exit transition and takes the next phase from the exit
 * delegate. A missing exit delegate or a null next phase marks the boss dead, but the loop ends
 * only when canExit is also true; it then raises OnBossKill and restores the level. EventLayout
 * hands out the current phase's layout overrides in shuffled rounds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public abstract class CavernBossGenerator : CavernEvent {
    public delegate void BossKill(BossTypes type);
    /// <summary>
    /// Static, so handlers hear about every boss; raised with bossType after the fight loop ends.
    /// </summary>
    public static event BossKill OnBossKill;

    public delegate void ScreenShakeHit();
    /// <summary>
    /// Raised only through RaiseScreenShakeHit.
    /// </summary>
    public static event ScreenShakeHit OnScreenShakeHit;

    #region Variables

    public abstract ShopItem_Map HomePlanet { get; }

    [System.Serializable]
    public class BossPhase {
        [SerializeField]
        private CavernLayout[] layoutOverrides;
        [SerializeField]
        private string phaseName;
        private Action phaseBehaviourEnter;
        private Action phaseBehaviourUpdate;
        private Func<IEnumerator> phaseBehaviourEnterTransition;
        private Func<IEnumerator> phaseBehaviourExitTransition;
        private Func<BossPhase> phaseBehaviourExit;
        private Func<bool> phaseExitTrigger;

        public BossPhase() { }

        /// <summary>
        /// Only the exit trigger is required; every other delegate may stay null, and
        /// EventBehaviour skips null ones. Each layout override is also initialized for the current
        /// level.
        /// </summary>
        public void Init(string _name, Func<bool> _exitTrigger, Action _behaviourEnter = null, Func<IEnumerator> _behaviourEnterTransition = null, Action _behaviourUpdate = null, Func<BossPhase> _behaviourExit = null, Func<IEnumerator> _behaviourExitTransition = null) {
            phaseName = _name;
            phaseBehaviourEnter = _behaviourEnter;
            phaseBehaviourEnterTransition = _behaviourEnterTransition;
            phaseBehaviourUpdate = _behaviourUpdate;
            phaseBehaviourExit = _behaviourExit;
            phaseBehaviourExitTransition = _behaviourExitTransition;
            phaseExitTrigger = _exitTrigger;

            //Initialize Layouts
            if (layoutOverrides.Length > 0) {
                for (int i=0; i<layoutOverrides.Length; i++) {
                    layoutOverrides[i].Init(UtilityManager.GetLevel());
                }
            }
        }

        public string PhaseName {
            get { return phaseName; }
        }

        public Action PhaseBehaviourEnter {
            get { return phaseBehaviourEnter; }
        }

        public Func<IEnumerator> PhaseBehaviourEnterTransition {
            get { return phaseBehaviourEnterTransition; }
        }

        public Func<IEnumerator> PhaseBehaviourExitTransition {
            get { return phaseBehaviourExitTransition; }
        }

        public Action PhaseBehaviourUpdate {
            get { return phaseBehaviourUpdate; }
        }

        public Func<BossPhase> PhaseBehaviourExit {
            get { return phaseBehaviourExit; }
        }

        public Func<bool> PhaseExitTrigger {
            get { return phaseExitTrigger; }
        }

        public CavernLayout[] LayoutOverrides {
            get { return layoutOverrides; }
        }

        /// <summary>
        /// Gives each element a random key and sorts by it, replacing the array with a new order.
        /// </summary>
        public void ShuffleLayouts() {
            layoutOverrides = layoutOverrides.OrderBy(x => UtilityManager.rand.Next()).ToArray();
        }
    }

    protected bool isAlive;
    protected int currentHealth;
    /// <summary>
    /// Both meters are cleared to zero whenever a phase's exit trigger fires.
    /// </summary>
    protected int angerMeter;
    protected int hitMeter;
    protected bool invincible;
    [SerializeField]
    protected BossTypes bossType;
    [SerializeField]
    protected CavernEvent_BiomeShift biomeTransitioner;
    [SerializeField]
    protected CavernLayout_Resize biomeResizer;
    [SerializeField]
    protected BossPhase currentPhase;
    /// <summary>
    /// Index of the next override to hand out in the current phase; reset to 0 on each phase
    /// change.
    /// </summary>
    private int cachedLayout;
    public Biome bossBiomeOverride;
    public Biome bossBiomeOverride2;

    protected bool transitioning;
    protected bool canExit;

    #endregion

    #region Methods

    public abstract void RegisterHit();

    protected abstract void InitialPlacement();

    public float override2TriggerVal = -24000;

    #endregion

    #region Properties

    /// <summary>
    /// Reading this advances state. With three overrides, reads return indices 0, 1 and 2; after
    /// index 2 the index wraps to 0 and the array is reshuffled, so the next round uses a new
    /// order. One override is always returned as is; no overrides or no phase gives the default
    /// layout.
    /// </summary>
    public override CavernLayout EventLayout {
        get {
            if (currentPhase != null) {
                if (currentPhase.LayoutOverrides.Length > 0) {
                    //If there's variation to choose from
                    if (currentPhase.LayoutOverrides.Length > 1) {
                        CavernLayout layout = currentPhase.LayoutOverrides[cachedLayout];
                        ++cachedLayout;
                        if (cachedLayout >= currentPhase.LayoutOverrides.Length) {
                            cachedLayout = 0;
                            currentPhase.ShuffleLayouts();
                        }
                        return layout;
                    } else { //Otherwise, just pick the default layout
                        return currentPhase.LayoutOverrides[0];
                    }
                } else {
                    return level.layoutManager.DefaultLayout;
                }
            } else {
                return level.layoutManager.DefaultLayout;
            }
        }
    }

    #endregion

    #region Init

    public override void Init(BaseLevelManager _level) {
        base.Init(_level);
        
        if (bossBiomeOverride != null) {
            bossBiomeOverride.Init(level);
        }
        if (bossBiomeOverride2 != null) {
            bossBiomeOverride2.Init(level);
        }

        adj = level.blackHoleBossFreq;
    }

    /// <summary>
    /// The null check avoids invoking an event that has no subscribers, which would throw.
    /// </summary>
    protected virtual void RaiseScreenShakeHit() {
        if (OnScreenShakeHit != null) {
            OnScreenShakeHit();
        }
    }

    protected virtual void Awake() {
        isAlive = true;
        angerMeter = 0;
    }

    public bool Invincible {
        get { return invincible; }
    }

    /// <summary>
    /// canExit starts false here, so the loop below cannot finish until other code sets it.
    /// </summary>
    protected override IEnumerator EventBehaviour() {
        isRunning = true;
        canExit = false;

        biomeTransitioner.Init(level, null);
        biomeResizer.Init(level);

        Debug.LogWarning("boss loop intro 1");

        Biome cachedBiome = level.CurrentBiome;

        // Regular spawning stays off for the whole fight and is turned back on after the loop.
        level.DisableEvents = true;
        level.DisableEnemies = true;
        level.DisableObstacles = true;

        // The enter delegate runs before the enter transition, and yielding on the started
        // coroutine waits for that transition to finish.
        if (currentPhase.PhaseBehaviourEnter != null) {
            currentPhase.PhaseBehaviourEnter();
        }

        if (currentPhase.PhaseBehaviourEnterTransition != null) {
            yield return level.StartCoroutine(currentPhase.PhaseBehaviourEnterTransition());
        }

        // Continues until canExit is true and the boss is dead or has no phase. A dead boss keeps
        // looping, one fixed step at a time, until canExit is set.
        while (!(canExit && (!isAlive || currentPhase == null))) {
            if (currentPhase == null) {
                // Keeps isAlive consistent once the phase chain has run out.
                isAlive = false;
            }

            Debug.LogWarning("boss loop 1");

            //If we should exit to another state
            if (currentPhase != null && currentPhase.PhaseExitTrigger()) {
                angerMeter = 0;
                hitMeter = 0;

                Debug.LogError("boss loop 2");

                //Make sure the phase has one set, otherwise the boss dies
                if (currentPhase.PhaseBehaviourExit != null) {
                    Debug.LogError("boss loop 3");

                    //Phase specific animation loop
                    if (currentPhase.PhaseBehaviourExitTransition != null) {

                        Debug.LogError("boss loop 4");
                        yield return level.StartCoroutine(currentPhase.PhaseBehaviourExitTransition());
                    }

                    //New Phase!
                    currentPhase = currentPhase.PhaseBehaviourExit();
                    cachedLayout = 0;
                    // A null next phase skips entering; the next iteration then marks the boss
                    // dead.
                    if (currentPhase != null) {
                        Debug.LogError("boss loop 5");
                        //New phase, new loop
                        if (currentPhase.PhaseBehaviourEnter != null) {
                            Debug.LogError("boss loop 6");
                            currentPhase.PhaseBehaviourEnter();
                        }

                        if (currentPhase.PhaseBehaviourEnterTransition != null) {
                            Debug.LogError("boss loop 7");
                            yield return level.StartCoroutine(currentPhase.PhaseBehaviourEnterTransition());
                        }
                    }
                } else {
                    //Just die
                    Debug.LogError("boss loop 8");
                    isAlive = false;
                }
            } else if (currentPhase != null) { //Otherwise, just loop in the current phase
                if (currentPhase.PhaseBehaviourUpdate != null) {
                    currentPhase.PhaseBehaviourUpdate();
                }
            }
            // Paces the loop to one iteration per physics step.
            yield return new WaitForFixedUpdate();
        }

        if (OnBossKill != null) {
            OnBossKill(bossType);
        }

        level.DisableEvents = false;
        level.DisableEnemies = false;
        level.DisableObstacles = false;

        level.MainCamera.CurY = LevelCameraScript.TargetY.Top;

        //Bump the Black Holle biome shift ahead to near now
        level.eventManager.BiomeShift.Setup(new BaseCavernGeneratorComponent.ComponentConfig(true, true));

        // The cooldown for the biome shift is stored under its event name. For example, distance
        // 1000, frequency 2 and activation cooldown 500 give 1500.
        EventManager.activationCooldowns[level.eventManager.BiomeShift.CavernEventName] = level.Player.DistanceFallen * level.blackHoleBiomeFreq - level.eventManager.BiomeShift.ActivationCooldown;

        //Reset running-ness
        isRunning = false;
    }

    #endregion
}

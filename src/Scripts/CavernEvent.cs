/*
 * Base for cavern events that run as coroutines on the level manager. Setup marks the event
 * running, raises OnEventStarted unless it is a hazard, stores a config and starts EventBehaviour.
 * When that coroutine ends, Cleanup clears the running flag and raises OnEventFinished.
 * Availability adds a distance cooldown kept per event type in EventManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class CavernEvent : BaseCavernGeneratorComponent, ICavernGenerationObject {

    public enum CavernEventDurationType {
        Durational,
        Behavioural
    }

    public delegate void EventStarted(CavernEvent _event);
    public delegate void EventFinished(CavernEvent _event);

    public static event EventStarted OnEventStarted;
    public static event EventFinished OnEventFinished;

    [SerializeField] protected CavernEventType eventType;

    protected bool isHazard;
    protected bool isRunning;

    [SerializeField] protected bool overrideRowLayout;
    [SerializeField] protected CavernLayout eventLayout;

    [SerializeField] protected bool overridePushIn;
    [SerializeField] protected int pushInAmount;

    [SerializeField] protected bool overrideCameraSize;
    [SerializeField] protected int overrideCameraSizeValue = 50;
    [SerializeField] protected bool overrideCameraPosition;
    [SerializeField] protected LevelCameraScript.TargetY overrideCameraPositionValue;

    public bool IsRunning { get { return isRunning; } }
    public CavernEventType CavernEventName { get { return eventType; } }

    public bool OverrideRowLayout { get { return overrideRowLayout; } }
    public virtual CavernLayout EventLayout { get { return eventLayout; } }
    public bool OverridePushIn { get { return overridePushIn; } }
    public int PushInAmount { get { return pushInAmount; } }
    public bool OverrideCameraSize { get { return overrideCameraSize; } }
    public int OverrideCameraSizeValue { get { return overrideCameraSizeValue; } }
    public bool OverrideCameraPosition { get { return overrideCameraPosition; } }
    public LevelCameraScript.TargetY OverrideCameraPositionValue { get { return overrideCameraPositionValue; } }

    public override void Init(BaseLevelManager _level) {
        base.Init(_level);

        isRunning = false;

        // Scales fallen distance for cooldown and duration checks; subclasses may set a different
        // frequency.
        adj = level.blackHoleEventFreq;
    }

    public float adj { get; protected set; }
    /// <summary>
    /// A missing cooldown entry is added as 0, so an event type is ready from the start. Otherwise
    /// it is ready only when the stored cooldown is at least the scaled distance: with adj 1 and a
    /// cooldown of -300, once DistanceFallen reaches -300.
    /// </summary>
    public override bool Available {
        get {
            if (!EventManager.activationCooldowns.ContainsKey(eventType))
                EventManager.activationCooldowns[eventType] = 0; 

            bool result = base.Available;

            if (result && EventManager.activationCooldowns[eventType] >= level.Player.DistanceFallen * adj)
                result = true;
            else
                result = false;

            return result;
        }
    }

    /// <summary>
    /// Calls while already running are ignored, and a missing config becomes ComponentConfig(false,
    /// true). The coroutine is started on the level manager, so it is tied to that object rather
    /// than to this component.
    /// </summary>
    public virtual void Setup(ComponentConfig config = null) {
        if (!isRunning) {
            isRunning = true;

            if (!isHazard)
                if (OnEventStarted != null)
                    OnEventStarted(this);

            if (config == null) {
                eventConfig = new ComponentConfig(false, true);
            }
            else
                eventConfig = config;

            level.StartCoroutine(EventTrigger());
        }
    }

    protected ComponentConfig eventConfig;

    private IEnumerator EventTrigger() {
        yield return level.StartCoroutine(EventBehaviour());

        Debug.LogError("CLEANING UP!!!");
        Cleanup();
    }

    protected abstract IEnumerator EventBehaviour();

    /// <summary>
    /// Clearing isRunning lets Setup start the event again.
    /// </summary>
    public virtual void Cleanup() {
        isRunning = false;

        if (!isHazard)
            if (OnEventFinished != null)
                OnEventFinished(this);
    }

    /// <summary>
    /// Satisfies ICavernGenerationObject with this component's own GameObject.
    /// </summary>
    GameObject ICavernGenerationObject.gameObject
    {
        get
        {
            return base.gameObject;
        }
    }
}

public abstract class CavernDurationalEvent : CavernEvent {
    [SerializeField] protected ModifieableStat duration;

    /// <summary>
    /// Computed from the stat using the activation distance and the scaled fallen distance.
    /// </summary>
    public float Duration {
        get {
            return duration.CalculatedValue(ActivationDistance, level.Player.DistanceFallen * adj);
        }
    }
}

/*
 * Runs the level's event sequence. Init binds a level, resets the shared cooldowns and may pick a
 * dive boss; after that, UpdateEvents is called once per generated row. A running non-default
 * event gets that row through Upkeep. When the event stops, cooldown marks are taken from the
 * player's fallen distance and control returns to the default event. Once the scaled fallen
 * distance drops below the placement counter, DetermineNextEvent chooses a boss, a biome shift or
 * a random biome event, and ActivateEvent sets it up. Init must run first, because it assigns
 * level, the dictionary and curEvent.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

[Serializable()]
public class EventManager : MonoBehaviour {
    
    /// <summary>
    /// Static and shared by all instances; Init replaces it with a new dictionary, so per-type
    /// marks from an earlier level are dropped.
    /// </summary>
    public static Dictionary<CavernEventType, float> activationCooldowns;
    
    private BaseLevelManager level;
    private CavernEvent curEvent;
    public CavernEvent DefaultEvent {
        get { return defaultEvent; }
    }
    
    public CavernHazard DefaultHazard {
        get { return defaultHazard; }
    }
    
    public CavernEvent CurEvent {
        get { return curEvent; }
    }
    
    public CavernEventType CurEventType {
        get { return curEventType; }
    }
    
    public List<CavernEvent> availabeEvents {
        get { return level.CurrentBiome.AvailableEvents; }
    }
    
    private CavernEventType curEventType;
    
    public float CurEventCounter {
        get { return curEventCounter; }
    }
    
    private float curEventCounter;
    
    [SerializeField]
    private CavernEvent defaultEvent;
    
    [SerializeField]
    private CavernHazard defaultHazard;
    
    [SerializeField]
    private CavernEvent_BiomeShift biomeShift;
    
    public CavernEvent_BiomeShift BiomeShift {
        get { return biomeShift; }
    }
    
    [SerializeField]
    private CavernBossGenerator bossEvent;
    
    public CavernBossGenerator BossEvent {
        get { return bossEvent; }
    }
    
    /// <summary>
    /// Boss threshold compared with DistanceFallen * blackHoleBossFreq; it starts at the boss's
    /// ActivationDistance and is moved on by ActivationCooldown whenever a boss event ends.
    /// </summary>
    private float bossCooldown;

    private float freqMultiplier = 1;

    /// <summary>
    /// Index of the last chosen dive boss, so a later pick can avoid repeating it; -1 until one is
    /// chosen.
    /// </summary>
    private int lastBossIndex = -1;
    
    public void Init(BaseLevelManager _level) {
        level = _level;
        
        activationCooldowns = new Dictionary<CavernEventType,float>();
        
        curEvent = defaultEvent;
        curEventType = CavernEventType.None;
        curEventCounter = 0f;
        
        if (biomeShift != null) {
            biomeShift.Init(level);
        }

        if (level.blackHoleDive && level.blackHoleBossesInUse.Count > 0)
        {

            int id = UnityEngine.Random.Range(0, level.blackHoleBossesInUse.Count);
            lastBossIndex = id;
            bossEvent = level.blackHoleBossesInUse[id];
            freqMultiplier = BlackholeSelectionsWrapper.GetEventFrequency();
        }
        else
        {
            freqMultiplier = 1;
        }

        if (bossEvent != null) {
            bossEvent.Init(level);
            bossCooldown = bossEvent.ActivationDistance;
        }
    }
    
    /// <summary>
    /// Called from UpdateEvents only while curEvent is the default event, so on that path the
    /// cleanup step does nothing.
    /// </summary>
    private void DetermineNextEvent() {
        
        // clean up current event if not a default event
        if (curEvent != null && curEvent != defaultEvent) {
            curEvent.Cleanup();
        }
        
        // randomly pick next event
        if (biomeShift != null && biomeShift.Available) {
            // A boss wins when one is available and the scaled distance is below bossCooldown;
            // otherwise the available biome shift runs.
            if (level.Player.DistanceFallen * level.blackHoleBossFreq < bossCooldown && (bossEvent != null || (level.blackHoleDive && level.blackHoleBossesInUse.Count > 0))) {
                if (level.blackHoleDive)
                {
                    int id = 0;
                    // With two or more dive bosses the index is rerolled until it differs from the
                    // last, e.g. three bosses and last index 1 loops until it gets 0 or 2; with
                    // one boss, index 0 is reused.
                    if (level.blackHoleBossesInUse.Count > 1)
                    {
                        while (id == lastBossIndex)
                        {
                            id = UnityEngine.Random.Range(0, level.blackHoleBossesInUse.Count);
                        }

                        lastBossIndex = id;
                    }

                    bossEvent = level.blackHoleBossesInUse[id];
                }
                
                curEvent = bossEvent;

                if (bossEvent.bossBiomeOverride != null)
                {
                    // The second biome override applies only while the scaled distance is still
                    // below override2TriggerVal.
                    if(bossEvent.bossBiomeOverride2 != null && level.Player.DistanceFallen * level.blackHoleBossFreq < bossEvent.override2TriggerVal)
                    {
                        level.BossBiome = bossEvent.bossBiomeOverride2;
                    }
                    else
                    {
                        level.BossBiome = bossEvent.bossBiomeOverride;
                    }
                }
            } else {
                curEvent = biomeShift;
            }
        } else {
            curEvent = level.CurrentBiome.RandomlyPickEvent();
        }
        if (curEvent == null) {
            curEvent = level.CurrentBiome.RandomlyPickEvent();
        }
    }
    
    private void ActivateEvent() {
        
        if (curEvent != null && curEvent.CavernEventName != CavernEventType.None) {
            curEventType = curEvent.CavernEventName;
            
            // Layout-overriding events get a fresh layout decision before their own setup.
            if (curEvent.OverrideRowLayout) {
                level.layoutManager.DetermineLayout();
            }
            
            curEvent.Setup(new BaseCavernGeneratorComponent.ComponentConfig(true, true));
        }
    }
    
    public void UpdateEvents(LevelRow row) {
        // update current event
        if (curEvent != defaultEvent) {
            if (curEvent.IsRunning) {
                curEvent.Upkeep(row);
            } else {
                // Stamps the finished type, e.g. DistanceFallen 400, adj 1, ActivationCooldown 100
                // gives 300.
                activationCooldowns[curEvent.CavernEventName] = (level.Player.DistanceFallen * curEvent.adj) - curEvent.ActivationCooldown;
                // The next event may start once DistanceFallen * blackHoleEventFreq falls below
                // this; 400 minus a placement cooldown of 50 gives 350.
                curEventCounter = (level.Player.DistanceFallen * curEvent.adj) - level.CurrentBiome.GenerationValues.EventPlacementCooldown;
                if (curEvent.CavernEventName == CavernEventType.Boss 
                || curEvent.CavernEventName == CavernEventType.Boss_SpiderQueen
                || curEvent.CavernEventName == CavernEventType.Boss_ArchonEel
                || curEvent.CavernEventName == CavernEventType.Boss_LordLoki) {
                    bossCooldown = (level.Player.DistanceFallen * level.blackHoleBossFreq) - bossEvent.ActivationCooldown;
                }
                curEvent = defaultEvent;
                curEventType = CavernEventType.None;
            }
        } else {
            if (level.Player.DistanceFallen * level.blackHoleEventFreq < curEventCounter) {
                DetermineNextEvent();
                ActivateEvent();
            }
        }
    }
    
}

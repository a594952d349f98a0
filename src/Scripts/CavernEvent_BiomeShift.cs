/*
 * Moves the level from one biome to another as a single coroutine event. Setup records a start
 * depth 70 units below the latest wall row's y. EventBehaviour waits for the player to pass that
 * depth and picks the next biome. It then resets enemies and obstacles, zooms the camera and fades
 * in a full-screen sprite. It swaps the biome while covered, fades out, and re-enables generation
 * three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CavernEvent_BiomeShift : CavernEvent {
    public delegate void ChangingBiomes(Biome biome);
    public static event ChangingBiomes OnChangingBiomes;

    [SerializeField] private float triggerTime = 5f;

    [Header("Biome Shift Properties")]
    private SpriteRenderer biomeTransitioner;
    [SerializeField] private AudioClip transitionAudio;
    [SerializeField] private CC_Blend overlayBlend;
    [SerializeField] private float blendLimit = 0.4f;

    [SerializeField] private float colorChangeRate = 0.01f;
    [SerializeField] private float intensityIncrement = 0.05f;

    [SerializeField] private float introductionDiveLength = 250f;
    [SerializeField] private BiomeShiftConfig biomeConfig;
    [SerializeField] private bool singleUse;
    [SerializeField] private bool ignoreCameraMovement;
    private bool toggled;

    private BiomeShiftConfig privConfig;
    private bool overrideBiomeSelection;
    private Biome overridingBiome;
    private int activeState;

    public SpriteRenderer BiomeTransitioner { get { return biomeTransitioner; } }

    /// <summary>
    /// A single-use shift is unavailable once it has run.
    /// </summary>
    public override bool Available { get {
            if (singleUse && toggled)
                return false;

            return base.Available;
        }
    }

    /// <summary>
    /// The transition sprite starts transparent, white for the Loki biomes and black for all
    /// others. The cooldown uses the biome frequency instead of the event one.
    /// </summary>
    public void Init(BaseLevelManager _level, BiomeShiftConfig _config = null) {
        base.Init(_level);
        privConfig = _config;
        biomeTransitioner = level.MainCamera.BiomeShiftObj;
        if (level.CurrentBiome.biomeType == BiomeType.Loki_Crater || level.CurrentBiome.biomeType == BiomeType.Loki_Space || level.CurrentBiome.biomeType == BiomeType.Loki_Station) {
            biomeTransitioner.color = new Color(1f, 1f, 1f, 0f);
        }
        else
            biomeTransitioner.color = new Color(0f, 0f, 0f, 0f);
        toggled = false;
        adj = level.blackHoleBiomeFreq;
    }

    /// <summary>
    /// Like the other Setup, plus an optional forced next biome. The start distance and layout are
    /// set even if base Setup then ignores the call because the event is running.
    /// </summary>
    public void Setup(BiomeShiftConfig config = null, Biome _override = null, bool _ignoreCamera = false) {
        _initialStartDist = (int)level.layoutManager.LatestWall.RowYPos - 70;
        Debug.LogError("START DISTANCE: " + _initialStartDist);
        level.layoutManager.DetermineLayout(null, null);
        ignoreCameraMovement = _ignoreCamera;
        if (_override != null) {
            overrideBiomeSelection = true;
            overridingBiome = _override;
        }
        base.Setup(config);
    }

    public override void Setup(ComponentConfig config = null) {
        _initialStartDist = (int)level.layoutManager.LatestWall.RowYPos - 70;
        Debug.LogError("START DISTANCE: " + _initialStartDist);
        level.layoutManager.DetermineLayout(null, null);
        base.Setup(config);
    }

    private int _initialStartDist;

    protected override IEnumerator EventBehaviour() {
        Player player = UtilityManager.GetPlayer();

        if (biomeConfig.disableGeneration) {
            level.DisableEnemies = true;
            level.DisableObstacles = true;
            level.DisableEvents = true;
        }

        toggled = true;

        activeState = 1;

        // Waits until DistanceFallen is at or below the start depth.
        while (player.DistanceFallen > _initialStartDist) {
            yield return null;
        }

        activeState = 2;

        Biome newBiome = level.DefaultBiome;

        // A forced biome wins once and is then cleared. Otherwise, if another biome exists, the
        // boss flag, then a fixed type, then a random different biome decides; a type with no
        // match gives null and falls back to the default below.
        if (overrideBiomeSelection && overridingBiome != null) {
            newBiome = overridingBiome;
            overrideBiomeSelection = false;
            overridingBiome = null;
        }
        else {
            Biome[] biomeOptions = level.CavernBiomes.Where(x => x != level.CurrentBiome).ToArray();

            if (biomeOptions.Length > 0) {
                if (biomeConfig.isBoss) {
                    newBiome = level.BossBiome;
                }
                else if (biomeConfig.overwritetype != BiomeType.NULL) {
                    newBiome = level.CavernBiomes.Find(x => x.biomeType == biomeConfig.overwritetype);
                }
                else {
                    newBiome = biomeOptions[UnityEngine.Random.Range(0, biomeOptions.Length)];
                }
            }
        }

        activeState = 3;

        if (newBiome == null) {
            newBiome = level.DefaultBiome;
        }

            level.enemyManager.ResetEnemies();
            level.obstacleManager.ResetObstacles();

        // Fade in overlay, woot.
        LevelCameraScript camScript = level.MainCamera;

        activeState = 4;

        float cachedCol = 0f; 

        int camTarget = 3;
        
            camScript.TriggerCameraYSpeedOverride(30f);
            camScript.TriggerYOffsetOverride(LevelCameraScript.TargetY.Mid, null);
            camScript.TriggerCameraZoomOverride_BiomeShift(camTarget, 35f);

        activeState = 5;

        AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.windTransition);

        // Hides every biome's particles and front object, and the boss biome's particles, before
        // the fade.
        foreach(Biome _biome in level.biomes) {
            _biome.BiomeParticles.SetActive(false);
            _biome.FrontObject.SetActive(false);
        }
        if (level.BossBiome != null)
            level.BossBiome.BiomeParticles.SetActive(false);

        activeState = 6;

        level.enemyManager.ResetEnemies();

		Color fullCol = biomeTransitioner.color;
		fullCol.a = 1f;
		Color noCol = biomeTransitioner.color;
		noCol.a = 0f;

        activeState = 7;

        float startTime = Time.time;
        float colorChangeDur = 0.5f;
        float timer = 0f;

        // The fade-in lasts 0.5 seconds but keeps looping while the camera is still changing size
        // or offset, so the swap never happens mid-move; Color.Lerp clamps t past 1.
        while (timer < colorChangeDur || (camScript.ShiftingCameraSize || camScript.ShiftingYOffset)) {
            timer += Time.deltaTime;
            biomeTransitioner.color = Color.Lerp(noCol, fullCol, timer / colorChangeDur);
            Debug.LogWarning(timer / colorChangeDur);
            yield return null;
        }

        activeState = 8;

        biomeTransitioner.color = fullCol;

        // Input is off only within the frame in which the biome is swapped.
        UtilityManager.GetPlayerController().enabled = false;

        if (OnChangingBiomes != null)
            OnChangingBiomes(newBiome);

        overlayBlend.amount = 0f;
        overlayBlend.enabled = true;

        // The old biome is cleaned up before the new one is set, while the overlay is fully
        // opaque.
        level.CurrentBiome.CleanupBiome();
        level.CurrentBiome = newBiome;
        level.CurrentBiome.SetBiome(false, false);

        timer = 0f;

		UtilityManager.GetPlayerController().enabled = true;
		camScript.TriggerYOffsetReset();
		camScript.TriggerZoomReset();

		while (timer < colorChangeDur) {
            timer += Time.deltaTime;
            biomeTransitioner.color = Color.Lerp(fullCol, noCol, timer / colorChangeDur);
            Debug.LogWarning(colorChangeDur / timer);
            yield return null;
        }

        biomeTransitioner.color = noCol;

        camScript.TriggerYOffsetOverride(LevelCameraScript.TargetY.Top, null);
        camScript.TriggerZoomReset();
        timer = 0f;

        // Generation stays off three more seconds after the fade-out. Then every disable flag is
        // cleared, including layouts and ore, which this event does not set.
        while (timer < 3f) {
            timer += Time.deltaTime;
            yield return null;
        }

        level.DisableLayouts = false;

        level.DisableEnemies = false;
        level.DisableObstacles = false;
        level.DisableEvents = false;
        level.DisableOre = false;
    }

    /// <summary>
    /// Each call raises the blend by intensityIncrement until it reaches blendLimit; with 0.05 and
    /// 0.4, about eight calls.
    /// </summary>
    public override void Upkeep(LevelRow row) {
        if (overlayBlend.amount < blendLimit)
            overlayBlend.amount += intensityIncrement;
    }

    /// <summary>
    /// Per-shift settings: a forced biome type (NULL for none) and whether to go to the boss biome.
    /// Both constructors pass true as the second base argument.
    /// </summary>
    [System.Serializable]
    public class BiomeShiftConfig : ComponentConfig {
        public BiomeType overwritetype;
        public bool isBoss;

        public BiomeShiftConfig() : base(false, true) {
            overwritetype = BiomeType.NULL;
        }

        public BiomeShiftConfig(bool _disableGeneration, BiomeType _type = BiomeType.NULL, bool _isBossBiome = false) : base(_disableGeneration, true) {
            overwritetype = _type;
            isBoss = _isBossBiome;
        }
    }
}

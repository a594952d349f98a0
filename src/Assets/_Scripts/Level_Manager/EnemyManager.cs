/*
 * Pools, spawns and retires cavern enemies for a level. The pool is static and keyed by prefab
 * name, so the static spawn methods can reuse any inactive instance of the same prefab. Awake and
 * Init each replace the pool with an empty one. UpdateEnemies picks an available generator by
 * weight and lets it place enemies once the player has fallen far enough since the last placement.
 * CleanupEnemyPool switches off enemies that stay out of view, and ResetEnemies sends active
 * enemies into retreat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyManager : MonoBehaviour {

    /// <summary>
    /// Seconds an enemy that was once visible must stay unseen before CleanupEnemyPool deactivates
    /// it.
    /// </summary>
    [SerializeField] private float enemyRemovalTimer = 5f;

    private BaseLevelManager level;
    private Player player;
    private CavernEnemy defaultEnemy;

    public static Dictionary<string, List<CavernEnemy>> enemyPool;
    /// <summary>
    /// Holds 0 while an enemy is visible, or the Time.time deadline after which an unseen enemy is
    /// removed; only enemies seen at least once get an entry.
    /// </summary>
    private Dictionary<CavernEnemy, float> removalCandidates;

    private Dictionary<EnemyTypes, float> activationCooldowns;

    private static List<CavernEnemy> activeEnemiesList = new List<CavernEnemy>();

    /// <summary>
    /// An unseen enemy whose y exceeds this plus the player's DistanceFallen is switched off at
    /// once.
    /// </summary>
    private float recycleDist;
    /// <summary>
    /// Scaled fallen distance the player must drop below before the next placement; starts at 0.
    /// </summary>
    private float cooldownTimer;

    [SerializeField] private int enemyPlaceBufferVariance;

    public CavernEnemy DefaultEnemy { get { return defaultEnemy; } }

    public Dictionary<string, List<CavernEnemy>> EnemyPool { get { return enemyPool; } }
    public List<CavernEnemyGenerator> LevelEnemies { get { return level.CurrentBiome.EnemyGenerators; } }
    public Dictionary<EnemyTypes, float> ActivationCooldowns { get { return activationCooldowns; } }

    private void Awake() {
        activationCooldowns = new Dictionary<EnemyTypes, float>();
        enemyPool = new Dictionary<string, List<CavernEnemy>>();
    }

    public void Init(BaseLevelManager _level) {
        level = _level;
        player = level.Player;

        recycleDist = LayoutManager.backgroundRecycleOffset;

        enemyPool = new Dictionary<string, List<CavernEnemy>>();
    }

    /// <summary>
    /// Makes a weighted random pick among available generators. With weights 3 and 1 the roll is 1
    /// to 4, so 1 to 3 picks the first and 4 the second. With none available the total is 0, the
    /// roll is 1, nothing reaches it, and null is returned.
    /// </summary>
    private CavernEnemyGenerator DetermineEnemyGenerator() {
        int totalWeight = 0;

        foreach (CavernEnemyGenerator generator in LevelEnemies) {
            if (!generator.Available)
                continue;

            totalWeight += generator.ActivationWeight;
        }

        int choice = UnityEngine.Random.Range(1, totalWeight + 1);
        totalWeight = 0;

        foreach (CavernEnemyGenerator generator in LevelEnemies) {
            if (!generator.Available)
                continue;

            totalWeight += generator.ActivationWeight;

            if (totalWeight >= choice) {
                return generator;
            }
        }
        return null;
    }

    /// <summary>
    /// Nothing spawns until DistanceFallen is -150 or lower. A successful placement in curRow's
    /// previous row moves the threshold one biome cooldown further down.
    /// </summary>
    public void UpdateEnemies(LevelRow curRow) {
        if (player.DistanceFallen > -150f)
            return;


        CavernEnemyGenerator chosenOne = DetermineEnemyGenerator();

        if (player.DistanceFallen * level.blackHoleEnemyFreq < cooldownTimer && chosenOne != null) {            
            if (chosenOne.GenerateEnemy(curRow.PreviousRow)) {
                cooldownTimer = player.DistanceFallen * level.blackHoleEnemyFreq - level.CurrentBiome.GenerationValues.EnemyPlacementCooldown;
            }
        }
    }

    /// <summary>
    /// A visible enemy gets its deadline reset to 0. An unseen one is kept if it ignores cleanup or
    /// its audio is playing. Otherwise it is switched off above the recycle line, and, if seen
    /// before, its first unseen pass sets a deadline (5 s at t=10 gives 15) and a later pass
    /// deactivates and unparents it.
    /// </summary>
    public void CleanupEnemyPool() {
        if (removalCandidates == null)
            removalCandidates = new Dictionary<CavernEnemy, float>();

        foreach (string name in enemyPool.Keys) {
            foreach (CavernEnemy ce in enemyPool[name]) {
                if (ce.CharRenderer.isVisible) {
                    if (!removalCandidates.ContainsKey(ce))
                        removalCandidates.Add(ce, 0f);
                    else
                        removalCandidates[ce] = 0f;
                    continue;
                }

                if (ce.IgnoreCleanup) {
                    continue;
                }

                AudioSource source = ce.GetComponentInChildren<AudioSource>();

                if (source != null && source.isPlaying) {
                    continue;
                }

                if (ce.transform.position.y > recycleDist + player.DistanceFallen) {
                    ce.gameObject.SetActive(false);
                }
                if (removalCandidates.ContainsKey(ce)) {
                    if (removalCandidates[ce] == 0f) {
                        removalCandidates[ce] = Time.time + enemyRemovalTimer;
                    }
                    else if (removalCandidates[ce] <= Time.time) {
                        removalCandidates.Remove(ce);
                        ce.gameObject.SetActive(false);
                        ce.transform.parent = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns 1 to MaxPlaceable unpositioned enemies; MaxPlaceable is itself random, so a stat of
    /// 3 gives a cap of 1 to 3 and a count up to that cap.
    /// </summary>
    public static CavernEnemy[] SpawnEnemies(CavernEnemyGenerator _enemyGenerator) {
        int numEnemies = UnityEngine.Random.Range(1, Mathf.Max(1, _enemyGenerator.MaxPlaceable + 1));

        List<CavernEnemy> enemies = new List<CavernEnemy>();

        for (int i = 0; i < numEnemies; i++) {
            enemies.Add(NewEnemy(_enemyGenerator));
        }

        return enemies.ToArray();
    }

    public static CavernEnemy SpawnEnemy(CavernEnemyGenerator _enemyGenerator, Vector3 position = new Vector3(), bool facingRight = false) {
        CavernEnemy enemy = NewEnemy(_enemyGenerator, position);

        return enemy;
    }

    /// <summary>
    /// Reuses the first inactive instance pooled under the prefab's name, or instantiates and pools
    /// a new one; either way the body scale comes from the generator.
    /// </summary>
    private static CavernEnemy NewEnemy(CavernEnemyGenerator _enemyGenerator, Vector3 pos = new Vector3(), bool init = false) {
        CavernEnemy enemy = null;

        if (!enemyPool.ContainsKey(_enemyGenerator.EnemyPrefab.name)) {
            enemyPool.Add(_enemyGenerator.EnemyPrefab.name, new List<CavernEnemy>());
        }

        if (enemyPool.ContainsKey(_enemyGenerator.EnemyPrefab.name)) {
            foreach (CavernEnemy ce in enemyPool[_enemyGenerator.EnemyPrefab.name]) {
                if (!ce.gameObject.activeInHierarchy) {
                    enemy = ce;
                    ce.Body.localScale = new Vector3(_enemyGenerator.ScaleX, _enemyGenerator.ScaleY, 1f);
                    ce.gameObject.SetActive(true);
                    break;
                }
            }
        }

        if (enemy == null) {
            enemy = Instantiate(_enemyGenerator.EnemyPrefab);
            enemy.Body.localScale = new Vector3(_enemyGenerator.ScaleX, _enemyGenerator.ScaleY, 1f);
            enemyPool[_enemyGenerator.EnemyPrefab.name].Add(enemy);
        }

        return enemy;
    }

    public static List<CavernEnemy> ActiveEnemiesList { get{ return activeEnemiesList; } }

    /// <summary>
    /// Counts active pooled instances for a prefab name; unknown names give 0.
    /// </summary>
    public int ActiveEnemies(string type) {
        if (enemyPool.ContainsKey(type)) {
            return enemyPool[type].FindAll(x => x.GO.activeInHierarchy).Count;
        }

        return 0;
    }

    /// <summary>
    /// Active enemies with viewport y outside 0..1 are deactivated, but Retreat is still called on
    /// every active enemy, including those just switched off.
    /// </summary>
    public void ResetEnemies() {
        foreach(List<CavernEnemy> enemySubPool in enemyPool.Values) {
            foreach(CavernEnemy e in enemySubPool) {
                if (e.gameObject.activeInHierarchy) {
                    float v = UnityEngine.Camera.main.WorldToViewportPoint(e.transform.position).y;
                    if (v > 1f || v < 0f)
                        e.gameObject.SetActive(false);
                    e.Retreat();
                }
            }
        }

    }
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BaseLevelManager : MonoBehaviour {

	// How many rows stand at once; the oldest goes when a new one comes.
	public static int _maxBlockCount = 40;
	// How far below the player the rows are generated.
	public float generationDistance = 60f;

	public Player Player;
	public LevelCameraScript MainCamera;
	public LayoutManager layoutManager;
	public EventManager eventManager;
	public EnemyManager enemyManager;
	public ObstacleManager obstacleManager;
	public StarStuffManager starStuffManager;
	public StoryGoals goal;

	public Biome DefaultBiome;
	public Biome[] biomes;
	Biome currentBiome;
	Biome bossBiome;

	public int totalLanes = 5;
	public int LaneOffset;
	public LayerMask WallLayer;

	public bool DisableEnemies;
	public bool DisableObstacles;
	public bool DisableEvents;
	public bool DisableLayouts;
	public bool DisableOre;

	public bool blackHoleDive;
	public float blackHoleEnemyFreq = 1f;
	public float blackHoleHazardFreq = 1f;
	public float blackHoleEventFreq = 1f;
	public float blackHoleBiomeFreq = 1f;
	public float blackHoleBossFreq = 1f;
	public List<CavernBossGenerator> blackHoleBossesInUse;

	public RowBlock placeholderBlockFull;
	public GameObject[] LeftBorderPool;
	public GameObject[] RightBorderPool;
	public GameObject levelBackground;
	public GameObject levelBackgroundParent;
	public GameObject levelWallParent;
	public GameObject levelWallBorderParent;
	public GameObject levelOreParent;
	// The pause and results menu, made when it is first needed.
	public CrashMenu2 crashMenu;

	bool levelEnded;

	public Biome CurrentBiome {
		get { return currentBiome; }
		set { currentBiome = value; }
	}

	public Biome BossBiome {
		get { return bossBiome; }
		set { bossBiome = value; }
	}

	public List<Biome> CavernBiomes {
		get { return new List<Biome>(biomes); }
	}

	// The x of a lane's centre: lanes are a row block (4 units) wide, as CavernLayout places them.
	public static float CalculatedLane (int lane) {
		return lane * 4f + 1f;
	}

	// The row the given number of rows above this one.
	public static LevelRow GetRowAncestor (LevelRow row, int generations) {
		for (int i = 0; i < generations && row.PreviousRow != null && row.PreviousRow != row; i++) {
			row = row.PreviousRow;
		}
		return row;
	}

	void Start () {
		if (blackHoleDive) {
			blackHoleEnemyFreq = BlackholeSelectionsWrapper.GetEnemyFrequency();
			blackHoleHazardFreq = BlackholeSelectionsWrapper.GetHazardFrequency();
			blackHoleEventFreq = BlackholeSelectionsWrapper.GetEventFrequency();
			blackHoleBiomeFreq = BlackholeSelectionsWrapper.GetBiomeFrequency();
			blackHoleBossFreq = BlackholeSelectionsWrapper.GetBossFrequency();
			blackHoleBossesInUse = blackHoleBossesInUse.FindAll(b => BlackholeSelectionsWrapper.GetDiveParameter(b.HomePlanet));
			biomes = System.Array.FindAll(biomes, b => BlackholeSelectionsWrapper.GetDiveParameter(b.biomeType));
			if (biomes.Length > 0 && System.Array.IndexOf(biomes, DefaultBiome) < 0) {
				DefaultBiome = biomes[UtilityManager.rand.Next(biomes.Length)];
			}
		}

		currentBiome = DefaultBiome;
		DefaultBiome.Init(this);
		foreach (Biome b in biomes) {
			b.Init(this);
		}
		foreach (CavernBossGenerator b in blackHoleBossesInUse) {
			b.Init(this);
		}

		layoutManager.Init(this);
		eventManager.Init(this);
		enemyManager.Init(this);
		obstacleManager.Init(this);
		starStuffManager.Init(this);

		layoutManager.StartWall();
		currentBiome.SetBiome(true);

		if (goal != null) {
			goal.Init();
		}
		Player_Control.OnCancel += Pause;
	}

	void OnDestroy () {
		Player_Control.OnCancel -= Pause;
	}

	// Opens the pause menu unless it is open.
	public void Pause () {
		if (CrashMenu2.instance == null && !levelEnded) {
			Instantiate(crashMenu);
			CrashMenu2.instance.ActivateMenu();
		}
	}

	void Update () {
		if (levelEnded) {
			return;
		}

		// The rows below the player, with what each new row brings
		while (layoutManager.LatestWall.RowYPos > Player.DistanceFallen - generationDistance) {
			LevelRow row = layoutManager.UpdateWalls();
			if (!DisableEvents) {
				eventManager.UpdateEvents(row);
			}
			if (!DisableEnemies) {
				enemyManager.UpdateEnemies(row);
			}
			if (!DisableObstacles) {
				obstacleManager.UpdateObstacles(row);
			}
			currentBiome.UpdateHazards(row);
			if (!DisableOre) {
				starStuffManager.UpdateOre(row);
			}
			layoutManager.UpdateWallGarnishes(row);
		}

		layoutManager.UpdateBackground();
		enemyManager.CleanupEnemyPool();
		obstacleManager.CleanupPool();
		starStuffManager.CleanupOre();

		bool ended = goal != null ? goal.EndingCriteria() : !Player.IsAlive;
		if (ended) {
			levelEnded = true;
			StartCoroutine(EndLevel());
		}
	}

	// The results menu, made first if the dive was never paused, and started once it has.
	IEnumerator EndLevel () {
		if (CrashMenu2.instance == null) {
			Instantiate(crashMenu);
			yield return null;
		}
		CrashMenu2.instance.gameObject.SetActive(true);
		CrashMenu2.instance.StartCoroutine(CrashMenu2.instance.EndLevelActivate(goal));
	}

	// Returns the pooled enemies, obstacles and ore before the level is left or reloaded.
	public void ClearLevelPools () {
		enemyManager.ResetEnemies();
		obstacleManager.ResetObstacles();
		starStuffManager.CleanupOre();
		layoutManager.CleanupGarnishPool();
	}

	public void UnsubscribeEvents () {
		starStuffManager.ResetEvents();
	}
}

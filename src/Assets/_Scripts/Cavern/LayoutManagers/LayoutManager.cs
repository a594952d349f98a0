/*
 * Builds the falling cavern one LevelRow at a time and keeps its scenery moving. Init measures the
 * block size, creates the pools and selects the default layout. StartWall then makes the first
 * row. Each UpdateWalls call recycles the oldest row, adjusts the push amount, may pick a new
 * layout through DetermineLayout, and appends a row two units below the last. Blocks, background
 * tiles, garnishes and rows are pooled by deactivating and reusing them. curSegmentPush,
 * curSegmentCounter and the active row queue are static, so every instance shares them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class LayoutManager : MonoBehaviour {
#region Vars
	public const float backgroundAssetHeight = 85.0f;
	public const float backgroundWallSpeed = 0.05f;
	public static int backgroundLength = 4;
	public static int backgroundRecycleOffset = 100;
	public Transform staticBackground;
	public static int segmentBuffer = 3;
	public static int		segmentBufferMax = 3;
	public static int curSegmentPush = 0;
	public static float	curSegmentCounter = 0;
	private int			_curSegmentPush;
	private float		_curSegmentCounter;
	[SerializeField]
	private CavernLayout defaultLayout;
	[SerializeField]
	private bool useDefault;
	private BaseLevelManager level;
	private int				rowCounter = 0;

	private CavernLayout 				currentLayout;
	private LevelRow					latestWall;
	private List<RowBlock> 				levelBlocksPool;
	private List<Transform>				wallBackgroundsPool;
	private List<CavernGarnish>			wallGarnishPool;
	private static Queue<LevelRow>			_activeWall;
	private Queue<Transform>			_activeBackgrounds;
	private float						cachedBackgroundPosition;
	private float _blockW, _blockH;
	private bool						pushIn;

	public int RowCounter{get{return rowCounter;}}
	public BaseCavernGeneratorComponent.ModifieableStat columnLanePush;
	public BaseCavernGeneratorComponent.ModifieableStat columnLaneBasePush;

	public List<RowBlock> LevelBlocksPool{get{return levelBlocksPool;}}
	public List<Transform> WallBackgroundsPool{get{return wallBackgroundsPool;}}
	public List<CavernGarnish> WallGarnishPool{get{return wallGarnishPool;}}
	public Queue<LevelRow> ActiveWall{get{return _activeWall;}}
	public LevelRow LatestWall{get{return latestWall;}}
	public CavernLayout CurrentLayout{get{return currentLayout;}}
	public CavernLayout DefaultLayout{get{return defaultLayout;}}
	public float CurSegmentCounter { get { return curSegmentCounter; } }
	public int CurSegmentPush { get { return curSegmentPush; } }
	public int SegmentBuffer{get{return segmentBufferMax;}}
	/// <summary>
	/// Indexed by the GarnishSize value to give each size a base horizontal gap from the wall,
	/// varied by wallBufferVariance either way.
	/// </summary>
	private float[]							wallBuffers = {30f, 20f, 15f};
	private float							wallBufferVariance = 5f;
	public int ColumnLanePush{ get { return columnLanePush.CalculatedValue(0, level.Player.DistanceFallen); } }
	public int ColumnLaneBasePush{ get { return columnLaneBasePush.CalculatedValue(0, level.Player.DistanceFallen); } }
#endregion Vars
	
	#region Init
	public void Init(BaseLevelManager _level){

		level = _level;

		// This block exists only so its collider bounds can be read. Unity defers Destroy to the
		// end of the frame, so bc is still readable on the following lines.
		RowBlock rb = (RowBlock)Instantiate (level.placeholderBlockFull);
		rb.name = "blocko";
		BoxCollider2D bc = rb.GetComponentInChildren<BoxCollider2D> ();
		Destroy (rb.gameObject);
		_blockW = bc.bounds.size.x * 5;
		_blockH = bc.bounds.size.y * 5;
		levelBlocksPool = new List<RowBlock>();
		wallBackgroundsPool = new List<Transform>();
		wallGarnishPool = new List<CavernGarnish>();
		_activeBackgrounds = new Queue<Transform>();
		_activeWall = new Queue<LevelRow>(backgroundRecycleOffset);
		inactiveRows = new Queue<LevelRow>();
		defaultLayout.Init(level);
		currentLayout = defaultLayout;
		// UpdateWalls compares DistanceFallen with this counter to decide when to retract the push
		// and choose a new layout. DetermineLayout resets it the same way.
		curSegmentCounter = level.Player.DistanceFallen - currentLayout.ActivationCooldown;//Set players distance fallen,
		curSegmentPush = 0;
		SpawnBackground();
	}

	public void StartWall(){
		// The first row sits at y 30, uses itself as its previous row and has a lane offset of 0.
		// UpdateWalls relies on latestWall being set here.
		LevelRow wall = new LevelRow();
		wall.Init(level.totalLanes, 
			30f, 
			level,
			wall,
		    defaultLayout,
		    curSegmentPush,
		    0);
		latestWall = wall;
		_activeWall.Enqueue(latestWall);
		rowCounter ++;
	}
	#endregion
	#region Wall Block Stuff
	public RowBlock SpawnRowBlock(){
		// The first inactive block is reused. A new one is instantiated only when all are active,
		// so the pool only grows.
		for(int i = 0; i < levelBlocksPool.Count; i++){
			if(!levelBlocksPool[i].gameObject.activeInHierarchy){
				levelBlocksPool[i].gameObject.SetActive(true);
				return levelBlocksPool[i];
			}
		}
		
		RowBlock rb = (RowBlock)Instantiate(level.placeholderBlockFull);
		rb.transform.parent = level.levelWallParent.transform;
		levelBlocksPool.Add(rb);
		return rb;
	}	
	#endregion

	public bool LayoutOverrideActive{
		get{
			if(level.eventManager.CurEvent != null && level.eventManager.CurEvent.OverrideRowLayout){
				// True only when the current event overrides the layout and every queued row was
				// built by a Resize layout. An empty queue also counts as true.
				int remainingNontransitionRows = _activeWall.ToList().FindAll (x=>x.RowLayout.CavernType != CavernLayoutType.Resize).Count;
				if(remainingNontransitionRows == 0)
					return true;
				else
					return false;
			}
			else
				return false;
		}
	}
	/// <summary>
	/// Picks the next layout in priority order: useDefault, then an explicit layout, then the
	/// event's layout when it overrides rows, then a random biome layout. A null result falls back
	/// to the default. Setup runs with the given config, and the segment counter restarts from the
	/// player's current distance.
	/// </summary>
	public void DetermineLayout(CavernLayout _layout = null, CavernLayout.LayoutConfig _config = null){
		
		//If level is forcing a layout
		if(useDefault)
			currentLayout = defaultLayout;
		else if(_layout != null)
			currentLayout = _layout;
		else if (level.eventManager.CurEvent != null){
			if(level.eventManager.CurEvent.OverrideRowLayout)
				currentLayout = level.eventManager.CurEvent.EventLayout;
			else
				currentLayout = level.CurrentBiome.RandomlyPickLayout();
		}
		else
			currentLayout = level.CurrentBiome.RandomlyPickLayout();
		if(currentLayout == null)
			currentLayout = defaultLayout;

		currentLayout.Setup(_config);
		curSegmentCounter = level.Player.DistanceFallen - currentLayout.ActivationCooldown;
	}
	
	#region Walls and Stuff
	public LevelRow UpdateWalls(){
		// Rows beyond _maxBlockCount are destroyed and parked in inactiveRows so the new row below
		// can reuse them.
		if(ActiveWall.Count > BaseLevelManager._maxBlockCount){
			LevelRow oldWall = ActiveWall.Dequeue();
			oldWall.Destroy();
			inactiveRows.Enqueue(oldWall);
		}
		if(level.Player.DistanceFallen <= curSegmentCounter){
			pushIn = false;
			// The postfix decrement means the clamp sees the old value. The push therefore shrinks
			// by one per row, and a new layout is chosen only on the call where it was already 0.
			// Starting from 2 this takes three calls: 2, then 1, then 0 triggers DetermineLayout.
			if(Mathf.Clamp(curSegmentPush--, 0, ColumnLanePush) <= 0){
				curSegmentPush = 0;
				DetermineLayout();
			}
		}
		else{
			// Otherwise the push is a random walk: pushIn is forced inward at or below the base
			// push and outward at or above the max.
			if(curSegmentPush <= ColumnLaneBasePush)
				pushIn = true;
			else if(curSegmentPush >= ColumnLanePush)
				pushIn = false;
			
			// A roll of 6 or 7 (2 in 8) moves the push by one. Strictly between the bounds, the
			// same roll first flips the direction.
			int pushRoll = Random.Range(0, 8);
			if(pushRoll > 5 && curSegmentPush < ColumnLanePush && curSegmentPush > ColumnLaneBasePush)
				pushIn = !pushIn;
			
			if(pushRoll > 5){
				if(pushIn)
					curSegmentPush++;
				else
					curSegmentPush--;
			}
		}
		_curSegmentPush = curSegmentPush;
		_curSegmentCounter = curSegmentCounter;
		int layoutSelect = CurSegmentPush;
		// An event that overrides push-in picks a random value from 0 to the current push, capped
		// at PushInAmount. For example, a push of 4 with PushInAmount 2 gives 0, 1 or 2.
		if(level.eventManager.CurEvent != null && level.eventManager.CurEvent.OverridePushIn)
			layoutSelect = Mathf.Clamp(Random.Range(0, layoutSelect + 1), 0, level.eventManager.CurEvent.PushInAmount);
		
		LevelRow newWall;
		if(inactiveRows.Count > 0)
			newWall = inactiveRows.Dequeue();
		else
			newWall = new LevelRow();
		// The new row is queued before Init and placed two units below latestWall, with latestWall
		// as its previous row.
		_activeWall.Enqueue(newWall);
		newWall.Init(
			level.totalLanes, 
		    latestWall.RowYPos - 2, 
		    level,
		    latestWall,
		    currentLayout, 
		    layoutSelect,
		    level.LaneOffset);

		// The old latest row is rendered only now, when both its previous and next rows exist.
		// This must happen before latestWall is reassigned.
		latestWall.Render(latestWall.PreviousRow, newWall);
		latestWall = newWall;
		return newWall;
	}
	#endregion
	#region Background, etc
	private Queue<LevelRow> inactiveRows;
	private Transform latestBGWall;

	private Transform SpawnBackground(){
		for(int i = 0; i < wallBackgroundsPool.Count; i++){
			if(!wallBackgroundsPool[i].gameObject.activeInHierarchy){
				// A reused tile gets a fresh random sprite from the biome's wallBGDynamic list.
				// New tiles are created at the origin under the background parent.
				wallBackgroundsPool[i].GetComponent<SpriteRenderer>().sprite = level.CurrentBiome.BiomeTileset.wallBGDynamic[Random.Range(0, level.CurrentBiome.BiomeTileset.wallBGDynamic.Count)];
				wallBackgroundsPool[i].gameObject.SetActive(true);
				return wallBackgroundsPool[i];
			}
		}
		
		GameObject bg = (GameObject)Instantiate(level.levelBackground, Vector3.zero, Quaternion.identity);
		bg.transform.parent = level.levelBackgroundParent.transform;
		bg.GetComponent<SpriteRenderer>().sprite = level.CurrentBiome.BiomeTileset.wallBGDynamic[Random.Range(0, level.CurrentBiome.BiomeTileset.wallBGDynamic.Count)];
		wallBackgroundsPool.Add(bg.transform);
		return bg.transform;
	}
	public void UpdateBackground(){
		if(!UtilityManager.cutsceneActive && !CrashMenu2.Paused)
			foreach(Transform bg in level.levelBackgroundParent.transform){
				bg.Translate(0, backgroundWallSpeed, 0);
			}
		// Once more than backgroundLength tiles are active, the call returns without spawning if
		// the ScreenToWorld point is above the oldest tile's y minus backgroundRecycleOffset, or
		// if the camera is flipping. Otherwise the oldest tile goes back to the pool. With
		// backgroundLength 4, the queue settles at five tiles.
		if(_activeBackgrounds.Count > backgroundLength){
			if(LevelCameraScript.ScreenToWorld(new Vector3(0.5f, 2, 1)).y > _activeBackgrounds.Peek().position.y - backgroundRecycleOffset || LevelCameraScript.instance.isFlipping)
				return;
			
			_activeBackgrounds.Dequeue().gameObject.SetActive(false); //Return old object to pool
			
		}
		Transform bgWall = SpawnBackground(); //Spawn bg asset
		
		float yPos = 0;
		// Each new tile is placed backgroundAssetHeight below the previous one, or at 0 for the
		// first tile.
		if(latestBGWall != null){
			yPos = latestBGWall.position.y - backgroundAssetHeight;
		}; //Determinne y-placement
		
		bgWall.transform.localPosition = new Vector3(0, yPos, 0); //Place bg asset
		latestBGWall = bgWall; //assign latest asset
		_activeBackgrounds.Enqueue(bgWall); //assign asset to pool
	}
	#endregion Background
	#region Wall Garnish
	private float				wallGarnishTimer;
	private int					wallGarnishTimerMax = 15;
	private int					wallGarnishTimerVariance = 5;
	
	public void UpdateWallGarnishes(LevelRow row){
		// Garnishes are placed only when the biome has small, medium and large decorations.
		if(!(level.CurrentBiome.BiomeTileset.biomeDecorationSmall.Count > 0 && level.CurrentBiome.BiomeTileset.biomeDecorationMedium.Count > 0 && level.CurrentBiome.BiomeTileset.biomeDecorationLarge.Count > 0))
			return;
		
		CleanupGarnishPool();

		if(row.RowYPos <= wallGarnishTimer){
			int direction = Random.Range (0, 2);

			// The roll covers 0 to 19. Values 0 to 2 give large (3 in 20), 3 to 5 give medium, and
			// the rest give small. Larger sizes also push the next placement further down.
			int growthSize = Random.Range(0, 20);
			int heightIncrement = 0;
			CavernGarnish.GarnishSize sizing = CavernGarnish.GarnishSize.small;
			List<CavernGarnish> garnishList = new List<CavernGarnish>();

			if(growthSize <= 2){
				heightIncrement = 4;
				garnishList = level.CurrentBiome.BiomeTileset.biomeDecorationLarge;
				sizing = CavernGarnish.GarnishSize.large;
			}
			else if(growthSize <= 5){
				heightIncrement = 3;
				garnishList = level.CurrentBiome.BiomeTileset.biomeDecorationMedium;
				sizing = CavernGarnish.GarnishSize.medium;
			}
			else{
				garnishList = level.CurrentBiome.BiomeTileset.biomeDecorationSmall;
				sizing = CavernGarnish.GarnishSize.small;
			}

			// The next garnish waits until a row reaches this y. With the default values the gap
			// is 10 to 19 units plus the size's height increment.
			wallGarnishTimer = row.RowYPos - Random.Range(wallGarnishTimerMax - wallGarnishTimerVariance, wallGarnishTimerMax + wallGarnishTimerVariance) - heightIncrement;
			Vector3 garnishSpawnCoords = new Vector3(0, 0, 0);
			float buffer = Random.Range(wallBuffers[(int)sizing] - wallBufferVariance, wallBuffers[(int)sizing] + wallBufferVariance);
			if(direction == 0){
				garnishSpawnCoords = new Vector3(BaseLevelManager.CalculatedLane(row.RightLaneOuterExtent) + buffer, row.RowYPos, -7);
			}else{
				garnishSpawnCoords = new Vector3(BaseLevelManager.CalculatedLane(row.LeftLaneOuterExtent) - buffer, row.RowYPos, -7);
			}
			
			CavernGarnish spawnedGarnish = garnishList[Random.Range(0, garnishList.Count)];
			// A free pooled garnish of the same size is reused as it is. The randomly chosen
			// spawnedGarnish is instantiated only when none is free.
			CavernGarnish selected = wallGarnishPool.Find(x=>x.Size == sizing && x.gameObject.activeInHierarchy == false);
			
			if(selected != null){
				selected.gameObject.SetActive(true);
				selected.Init(garnishSpawnCoords);
			}
			else{
				selected = (CavernGarnish)Instantiate(spawnedGarnish);
				wallGarnishPool.Add(selected);
				selected.Init(garnishSpawnCoords);
				selected.transform.parent = level.levelWallBorderParent.transform;
			}
		}
	}
	
	public void CleanupGarnishPool(){
		for(int i = 0; i < wallGarnishPool.Count; i++){
			if(wallGarnishPool[i].gameObject.activeInHierarchy)
				if(wallGarnishPool[i].Tr.position.y >  120f + LevelCameraScript.ScreenToWorld(new Vector2(.5f, 1)).y){

					wallGarnishPool[i].gameObject.SetActive(false);

				}
		}
	}
	#endregion
	
	/// <summary>
	/// Returns the active row whose RowYPos is nearest to yPos. OrderBy is stable, so a tie goes to
	/// the older row. An empty queue makes First throw InvalidOperationException.
	/// </summary>
	public LevelRow CalculateRow(float yPos){
		List<LevelRow> listVersion = _activeWall.ToList ();
		return listVersion
			.Select(n => 
			new
			{
				n,
				distance = System.Math.Abs(n.RowYPos - yPos)
			}) // Sort by the distance from the target.
			.OrderBy(p => p.distance)
			.First().n;
	}

}

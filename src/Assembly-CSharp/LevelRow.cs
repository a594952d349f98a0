using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// One horizontal slice of the cavern. Walls fill integer lane slots, each 4 world units wide, with
/// a pooled border at each outer extent.
/// </summary>
[System.Serializable] // this allows it to be loaded in the unity editor
public class LevelRow{
	#region Constants
	/// <summary>
	/// Every block and border of the row is placed at this z.
	/// </summary>
	public const float WallZ = -0.1f;

	#endregion
	#region MemberVariables
	/// this is a reference to the level manager in charge of level upkeep
	private BaseLevelManager _level;
	private LevelRow _previousRow;
	private CavernLayout rowLayout;

	private List<int> activeCenterColumns;
	/// this is the relative row height
	/// after adjustment
	private float _adjustedRowYPos;
	private float _xPos;
	/// this is set so a hidden gap is placed between each row
	private float _zPos = LevelRow.WallZ;
	/// these are the number of lanes available for movement
	private int rowLanes;
	/// these are the number of lanes that are closed off_Base
	private int rowPush;
	/// this is the offset
	private int laneOffset;
	/// this is the differnce in lanes in the row
	private int rowLaneDiff;
	private int rowOffsetDiff;
	/// this is the array of pooling objects this row uses for environment
	private GameObject[] _rowBorders = new GameObject[2];
	private Dictionary<int, RowBlock> _rowBlocks;
	public List<Transform> superBlocks;
	private Dictionary<int, Vector3> _rowBlockCors;
	private string Name = "Level Row";
	#endregion
	#region Accessors
	public BaseLevelManager Level{get{return _level;}}
	public CavernLayout RowLayout{get{return rowLayout;}}
	public List<int> ActiveCenterColumns{get{return activeCenterColumns;}}
	public float RowYPos{get{return _adjustedRowYPos;}}
	public float RowXPos{get{return _xPos;}}
	public int RowLanes{get{return rowLanes;}}
	/// <summary>
	/// Usable lanes plus the two outer wall lanes; 6 lanes give 8.
	/// </summary>
	public int RowExtents{get{return rowLanes + 2;}}
	public int RowPush{get{return rowPush;} set{rowPush = value;}}
	public int LaneOffset{get{return laneOffset;}}
	public Dictionary<int, RowBlock> RowBlocks{get{return _rowBlocks;}}
	public Dictionary<int, Vector3> RowBlockCors{get{return _rowBlockCors;}}
	public LevelRow PreviousRow{get{return _previousRow;}}
	/// <summary>
	/// Integer division takes the lower middle on an even count: 6 lanes at offset 2 give lane 5.
	/// </summary>
	public Vector3 RowCenter{get{return new Vector3(BaseLevelManager.CalculatedLane(((rowLanes / 2) + laneOffset)), RowYPos, 0f);}}
	public Vector3 RowCenterFixed{
		get{
			//row center fixed uses a bias offset in case an odd number center point is unavailable
			return new Vector3(BaseLevelManager.CalculatedLane(((rowLanes / 2) + laneOffset) + 1), RowYPos, 0f);
		}
	}
	/// this is the first column at the left
	public int LeftLaneExtent{get{return leftLaneExtent;}}
	/// <summary>
	/// Under PushLeft the first usable lane moves right by rowPush; extent 3 with push 2 gives 5.
	/// </summary>
	public int LeftLaneExtentAdjusted{
		get{
			int leLaneExtendAdjust = leftLaneExtent;
			if(rowLayout.CavernType == CavernLayoutType.PushLeft){
				leLaneExtendAdjust += rowPush;
			}
			return leLaneExtendAdjust;
		}
	}
	private int leftLaneExtent;
	/// this is the far right column
	public int RightLaneExtent{get{return rightLaneExtent;}}
	/// <summary>
	/// Under PushRight the last usable lane moves left by rowPush; extent 8 with push 2 gives 6.
	/// </summary>
	public int RightLaneExtentAdjusted{
		get{
			int riLaneExtendAdjust = rightLaneExtent;
			if(rowLayout.CavernType == CavernLayoutType.PushRight){
				riLaneExtendAdjust -= rowPush;
			}
			return riLaneExtendAdjust;
		}
	}

	private int rightLaneExtent;
	/// this is the outer column on the left, just before the far wall edge
	public int LeftLaneOuterExtent{get{return leftLaneOuterExtent;}}
	private int leftLaneOuterExtent;
	/// this is the outer right most column
	public int RightLaneOuterExtent{get{return rightLaneOuterExtent;}}
	private int rightLaneOuterExtent;

	#endregion
	/// this indicates that this item has been initialized
	private bool initd;
	/// use this enum for level row types when changing rows
	public enum LevelRowType{Open, PushLeft, PushRight, PushEven, CenterLane} 
	#region Methods 
	/// <summary>
	/// Only valid after Init, which creates _rowBlocks. Pooled blocks and borders are hidden so the
	/// pools can hand them out again, and clearing initd lets Init run again.
	/// </summary>
	public void Destroy(){
		initd = false;
		foreach (RowBlock block in _rowBlocks.Values) {
			if(block){
				block.gameObject.SetActive(false);
			}
		}
		if(_rowBorders[0] != null){
			_rowBorders[0].gameObject.SetActive(false);
		}
		if(_rowBorders[1] != null){
			_rowBorders[1].gameObject.SetActive(false);
		}
	}
	/// this seutp the variables within the row
	public void Init(int rowLength, float yPos, BaseLevelManager level, LevelRow prevRow, CavernLayout _layout, int hazardCount = 0, int offset = 0){
		// Replaced on every call, even when the row is already initialised.
		superBlocks = new List<Transform>();
		if(!initd){
			initd = true;
			Name = "Level Row Init'd";
			_level = level;
			_previousRow = prevRow;
			rowLayout = _layout;
			laneOffset = offset;
			rowLanes = rowLength;
			rowPush = hazardCount;
			_adjustedRowYPos = yPos;

			activeCenterColumns = new List<int>();
			// Positive when this row is wider: 6 lanes after 4 gives 2.
			if(RowLanes != _previousRow.RowLanes){
				this.rowLaneDiff = this.RowLanes - _previousRow.RowLanes;
			}else{
				this.rowLaneDiff = 0;
			}
			// Positive when the row shifted right: offset 3 after 1 gives 2.
			if(LaneOffset != _previousRow.LaneOffset){
				this.rowOffsetDiff = this.LaneOffset - _previousRow.LaneOffset;
			}else{
				this.rowOffsetDiff = 0;
			}
			_rowBlocks = new Dictionary<int, RowBlock>();
			_rowBlockCors = new Dictionary<int, Vector3>();

			// Add border positioning lines for next Row
			int tempLaneCount, tempDiff;
			// this is the far left lane
			leftLaneOuterExtent = laneOffset;
			// this is the start of useable lanes
			leftLaneExtent = laneOffset + 1;
			// this i the far right lane
			rightLaneExtent = laneOffset + rowLanes;
			// this is the far outer wall lane
			rightLaneOuterExtent = laneOffset + rowLanes + 1;
			tempLaneCount = leftLaneExtent;
			tempDiff = rightLaneExtent;
			if(Mathf.Abs(rowOffsetDiff) > 0){
				if(rowOffsetDiff> 0){
					tempDiff -= rowOffsetDiff;
				}else{
					tempLaneCount -= rowOffsetDiff;
				}
			}
			// Extents are already set, and RowYPos still equals yPos, when the layout's Upkeep
			// receives this row. Offset 2 with 6 lanes gives outer left 2, usable 3 to 8 and outer
			// right 9.
			_layout.Upkeep(this);
			// Position left wall
			float leftWallPos = 0f;
			float rightWallPos = 0f;
			// Takes the first inactive left border. If every border is active, none is placed,
			// _rowBorders[0] keeps its old value and leftWallPos stays 0.
			for(int rBrd =0; rBrd < _level.LeftBorderPool.Length; rBrd++){
				// if we find the first inactive border
				if(!_level.LeftBorderPool[rBrd].gameObject.activeInHierarchy){
					GameObject tempBorderObj = _level.LeftBorderPool[rBrd];
					// Border x is lane * 4, matching block placement; outer lane 2 gives x 8.
					tempBorderObj.transform.position = new Vector3(((leftLaneOuterExtent) * 4), yPos, _zPos);
					tempBorderObj.SetActive (true);
					// add this border game object to the row border array
					_rowBorders[0] = tempBorderObj;
					leftWallPos = tempBorderObj.transform.position.x;
					break;
				}
			}
			// Shifted right: fill from the previous offset up to this one, so previous 1 and now 3
			// fills lanes 1 and 2.
			if(rowOffsetDiff > 0){
				// move left
				for(int ti = _previousRow.LaneOffset; ti < laneOffset; ti++){
					AssignGridSlot(ti, yPos, "row offset-right diff left-side");
				}
			}
			AssignGridSlot(leftLaneOuterExtent, yPos, "leftLaneOuterExtentBoop");
			// Shifted left: fill from this row's first usable lane up to the previous one; offset
			// 3 after 5 fills lanes 4 and 5.
			if(rowOffsetDiff < 0){
				// occupy right
				for(int ti = leftLaneExtent; ti < _previousRow.leftLaneExtent; ti++){
					AssignGridSlot(ti, yPos, "row offset-right diff right-side");
				}
			}
			// Wider row: fill from the previous outer right lane up to this one; previous 7 and
			// now 9 fills 7 and 8.
			if(this.rowLaneDiff > 0){
				// occupy previous Right wall
				for(int ti = _previousRow.RightLaneOuterExtent; ti < this.RightLaneOuterExtent;ti++){
					AssignGridSlot(ti, yPos, "resize 2");
				}
			}
			// A lane filled by more than one pass keeps only the last block, because
			// AssignGridSlot hides the earlier one.
			AssignGridSlot(this.rightLaneOuterExtent, yPos, "rightLaneOuterExtent");

			// Narrower row: fill past this outer right lane up to and including the previous one;
			// now 7 and previous 9 fills 8 and 9.
			if(this.rowLaneDiff < 0){
				// occupy new Right wall
				for(int ti = RightLaneOuterExtent + 1; ti < _previousRow.RightLaneOuterExtent + 1;ti++){
					AssignGridSlot(ti, yPos, "resize 1");
				}
			}
			if(this.rowOffsetDiff < 0){
				// move right
				for(int ti = rightLaneOuterExtent + 1; ti < _previousRow.rightLaneOuterExtent + 1;ti++){
					AssignGridSlot(ti, yPos, "row offset-left diff right-side");
				}
			}
			if(this.rowOffsetDiff > 0){
				// move right
				for(int ti = _previousRow.rightLaneOuterExtent; ti < this.rightLaneOuterExtent;ti++){
					AssignGridSlot(ti, yPos, "row offset-left diff left-side");
				}
			}
			// position right wall
			for(int rBrd =0; rBrd < _level.RightBorderPool.Length; rBrd++){
				// if we find the first inactive border
				if(!_level.RightBorderPool[rBrd].gameObject.activeInHierarchy){
					GameObject tempBorderObj = _level.RightBorderPool[rBrd];
					// The right border sits at lane * 4 + 1; outer lane 9 gives x 37.
					tempBorderObj.transform.position = new Vector3(((rightLaneOuterExtent) * 4) + 1, yPos, _zPos);
					tempBorderObj.SetActive (true);
					// add this border game object to the row border array
					_rowBorders[1] = tempBorderObj;
					// The row's X is the midpoint of both borders: 8 and 37 give 22.5. A border
					// that was not found counts as 0.
					rightWallPos = tempBorderObj.transform.position.x;
					break;
				}
			}

			// From here on RowYPos is 2 below the placement height. Blocks and borders keep yPos.
			_adjustedRowYPos = yPos - 2f;
			// In the Loki_Space biome the row's block colliders are switched off.
			bool spaceBiome = (level.CurrentBiome.biomeType == BiomeType.Loki_Space);
			SetCollisions(!spaceBiome);

			// set the position
			_xPos = (leftWallPos + rightWallPos) / 2f;
		}	
	}
	/// <summary>
	/// Spawns a fresh block at x = index * 4. Any block already in the slot is hidden first, so a
	/// lane never shows two blocks. The stored coordinate is the block's position after the move.
	/// </summary>
	public void AssignGridSlot(int index, float _yPos, string _name = "row block", RowBlock.BlockConfigurationType _type = RowBlock.BlockConfigurationType.Full){
		if(_rowBlocks.ContainsKey(index)){
			_rowBlocks[index].gameObject.SetActive(false);
		}
		_rowBlocks[index] = _level.layoutManager.SpawnRowBlock();
		_rowBlocks[index].UpdateBlock(new Vector3(index * 4, _yPos, _zPos), _type, _name);
		_rowBlockCors[index] = _rowBlocks[index].BlockCenterAdjusted();
	}
	/// <summary>
	/// Records the slot position without spawning a block. Any block already in the lane is hidden.
	/// </summary>
	public void AssignSpaceSlot(int index, float _yPos, string _name = "row block"){
		if(_rowBlocks.ContainsKey(index)){
			_rowBlocks[index].gameObject.SetActive(false);
		}
		_rowBlockCors[index] = new Vector3(index * 4, _yPos, _zPos);

	}
	/// <summary>
	/// Picks a sprite for each quarter tile of every block from which neighbouring columns are
	/// active. preRow supplies the top neighbours and nextRow the bottom ones, so both must be
	/// non-null. When isVisible is false, every quarter gets the all-false combination, which draws
	/// wallCenter.
	/// </summary>
	public void Render(LevelRow preRow, LevelRow nextRow, bool isVisible = true){
		if (isVisible) {
			foreach (int index in _rowBlocks.Keys) {
				int neighborDist = 1;
				bool topAssignment = false;
				bool botAssignment = false;
				bool leftAssignment = false;
				bool rightAssignment = false;
				bool adjTileTopLeftAss = false;
				bool adjTileTopRightAss = false;
				bool adjTileBotLeftAss = false;
				bool adjTileBotRightAss = false;
				// top of the row render
				// LEFT COLUMN TILES ___________________________________________________________
				if(_rowBlocks[index].LeftColumn){
					// Each lane has two columns. A left column's left neighbour is the right
					// column of index - 1, and its right neighbour is the right column of the same
					// block.
					botAssignment = AssignWallFacing(this, index, false);
					leftAssignment = AssignWallFacing(this, index - neighborDist, true);
					rightAssignment = AssignWallFacing(this, index, true);
					adjTileBotLeftAss = AssignWallFacing(this, index - neighborDist, true);
					adjTileBotRightAss = AssignWallFacing(this, index, true);

					// Top neighbours for the upper-left tile come from the row above.
					topAssignment = AssignWallFacing(preRow, index, false);
					adjTileTopRightAss = AssignWallFacing(preRow, index, true);
					adjTileTopLeftAss = AssignWallFacing(preRow, index - neighborDist, true);
				//   T __________________________________________________________________________ T
					_rowBlocks[index].BlockTL.sprite = RenderWall(topAssignment, botAssignment, leftAssignment, rightAssignment,
						adjTileTopLeftAss, adjTileTopRightAss, adjTileBotLeftAss, adjTileBotRightAss);
					//   L __________________________________________________________________________ R
					topAssignment = AssignWallFacing(this, index, false);
					// The lower-left tile uses this row for its sides and the next row for its
					// bottom.
					leftAssignment = AssignWallFacing(this, index - neighborDist, true);
					rightAssignment = AssignWallFacing(this, index, true);
					adjTileTopLeftAss = AssignWallFacing(this, index - neighborDist, true);
					adjTileTopRightAss = AssignWallFacing(this, index, true);

					botAssignment = AssignWallFacing(nextRow, index, false);
					adjTileBotRightAss = AssignWallFacing(nextRow, index, true);
					adjTileBotLeftAss = AssignWallFacing(nextRow, index - neighborDist, true);
					_rowBlocks[index].BlockBL.sprite = RenderWall(topAssignment, botAssignment,
						leftAssignment, rightAssignment, adjTileTopLeftAss, adjTileTopRightAss,
						adjTileBotLeftAss, adjTileBotRightAss);
					//   L __________________________________________________________________________ R
				}
				// RIGHT COLUMN _______________________________________________________________
				if(_rowBlocks[index].RightColumn){
					// A right column's left neighbour is this block's left column, and its right
					// neighbour is the left column of index + 1.
					botAssignment = AssignWallFacing(this, index, true);
					leftAssignment = AssignWallFacing(this, index, false);
					rightAssignment = AssignWallFacing(this, index + neighborDist, false);
					adjTileBotLeftAss = AssignWallFacing(this, index, false);
					adjTileBotRightAss = AssignWallFacing(this, index + neighborDist, false);

					topAssignment = AssignWallFacing(preRow, index, true);
					adjTileTopLeftAss = AssignWallFacing(preRow, index, false);
					adjTileTopRightAss = AssignWallFacing(preRow, index + neighborDist, false);
				//   T __________________________________________________________________________ T
					_rowBlocks[index].BlockTR.sprite = RenderWall(topAssignment, botAssignment,
						leftAssignment, rightAssignment, adjTileTopLeftAss, adjTileTopRightAss,
						adjTileBotLeftAss, adjTileBotRightAss);
					//   R __________________________________________________________________________ R
					topAssignment = AssignWallFacing(this, index, true);
					leftAssignment = AssignWallFacing(this, index, false);
					rightAssignment = AssignWallFacing(this, index + neighborDist, false);
					adjTileTopLeftAss = AssignWallFacing(this, index, false);
					adjTileTopRightAss = AssignWallFacing(this, index + neighborDist, false);

					botAssignment = AssignWallFacing(nextRow, index, true);
					adjTileBotLeftAss = AssignWallFacing(nextRow, index, false);
					adjTileBotRightAss = AssignWallFacing(nextRow, index + neighborDist, false);
					_rowBlocks[index].BlockBR.sprite  = RenderWall(topAssignment, botAssignment,
						leftAssignment, rightAssignment,
						adjTileTopLeftAss, adjTileTopRightAss,
						adjTileBotLeftAss, adjTileBotRightAss);
					//   R __________________________________________________________________________ R
				}
			}
		}else{
			foreach (int index in _rowBlocks.Keys) {
				_rowBlocks[index].BlockTL.sprite = RenderWall(
					false, false, false,
					false,
					false, false, false,
					false
				);
				// BL furthest left bottom tile
				_rowBlocks[index].BlockBL.sprite = RenderWall(
					false, false, false,
					false,
					false, false, false,
					false
				);
				// TR
			 	_rowBlocks[index].BlockTR.sprite = RenderWall(
					false, false, false,
					false,
					false, false, false,
					false
				);
				// BR
				_rowBlocks[index].BlockBR.sprite = RenderWall(
					false, false, false,
					false,
					false, false, false,
					false

				);
			}
		}
	}
	/// <summary>
	/// Passing true reaches colliders on inactive children, so hidden columns are switched as well.
	/// </summary>
	public void SetCollisions(bool active){
		foreach (RowBlock block in _rowBlocks.Values){
			// turn on all the col boxes
			block.SetBlockCollision(active);
		}
	}
	/// this helper function assings proper row positioning for looped rows
	private bool AssignWallFacing(LevelRow row, int index, bool rightCol){
		// A lane with a block reports the requested column's active state. An empty lane inside
		// the outer extents is open. An empty lane at or beyond them reads as wall, except in
		// Loki_Station, where it reads as open.
		if(row.RowBlocks.ContainsKey(index)){
			if(rightCol){
				return (row.RowBlocks[index].RightColumn.activeInHierarchy);
			}else{
				return (row.RowBlocks[index].LeftColumn.activeInHierarchy);
			}
		}else{
			// if it aint exist'eng 
			if((index > row.LeftLaneOuterExtent && index < row.RightLaneOuterExtent)){
				// and is within the wall extends
				return false;
			}
			if(_level.CurrentBiome.biomeType == BiomeType.Loki_Station){
				// end game
				return false;
			}
			// dxisplay the wall if off the boundries
			return (true);
		}
	}
	/// <summary>
	/// Branches run in order and the first match wins: straight edges, then outer corners (one
	/// diagonal missing), then inner corners. Any other combination, including all false, gives
	/// wallCenter. The chosen list must not be empty.
	/// </summary>
	private Sprite RenderWall(bool top = false, bool bottom = false, bool left = false, bool right = false, 
		bool tLeft = false, bool tRight = false, bool bLeft = false, bool bRight = false){
		Sprite _renderWall = new Sprite();
		if(!top && bottom && left && right && bLeft && bRight){
			_renderWall = _level.CurrentBiome.BiomeTileset.wallTop[Random.Range(0, _level.CurrentBiome.BiomeTileset.wallTop.Count)];
		}else if(top && !bottom && left && right && tLeft && tRight){
			_renderWall = _level.CurrentBiome.BiomeTileset.wallBottom[Random.Range(0, _level.CurrentBiome.BiomeTileset.wallBottom.Count)];

		}else if(top && bottom && left && !right && tLeft && bLeft){
			_renderWall = _level.CurrentBiome.BiomeTileset.wallRight[Random.Range(0, _level.CurrentBiome.BiomeTileset.wallRight.Count)];

		}else if(top && bottom && !left && right && tRight && bRight){
			_renderWall = _level.CurrentBiome.BiomeTileset.wallLeft[Random.Range(0, _level.CurrentBiome.BiomeTileset.wallLeft.Count)];

		}else if(top && bottom && left && right && !tLeft && tRight && bLeft && bRight){
			_renderWall = _level.CurrentBiome.BiomeTileset.wallTopLeftExt[Random.Range(0, _level.CurrentBiome.BiomeTileset.wallTopLeftExt.Count)];
		}

		else if(top && bottom && left && right && tLeft && !tRight && bLeft && bRight){
			_renderWall = _level.CurrentBiome.BiomeTileset.wallTopRightExt[Random.Range(0, _level.CurrentBiome.BiomeTileset.wallTopRightExt.Count)];

		}else if(top && bottom && left && right && tLeft && tRight && bLeft && !bRight){
			_renderWall = _level.CurrentBiome.BiomeTileset.wallBottomRightExt[Random.Range(0, _level.CurrentBiome.BiomeTileset.wallBottomRightExt.Count)];

		}else if(top && bottom && left && right && tLeft && tRight && !bLeft && bRight){
			_renderWall = _level.CurrentBiome.BiomeTileset.wallBottomLeftExt[Random.Range(0, _level.CurrentBiome.BiomeTileset.wallBottomLeftExt.Count)];
		}
		else if(!top && bottom && !left && right && !tLeft && bRight){
			_renderWall = _level.CurrentBiome.BiomeTileset.wallTopLeftInt[Random.Range(0, _level.CurrentBiome.BiomeTileset.wallTopLeftInt.Count)];
		}else if(!top && bottom && left && !right && !tRight && bLeft){
			_renderWall = _level.CurrentBiome.BiomeTileset.wallTopRightInt[Random.Range(0, _level.CurrentBiome.BiomeTileset.wallTopRightInt.Count)];
		}else if(top && !bottom && !left && right && tRight && !bLeft){
			_renderWall = _level.CurrentBiome.BiomeTileset.wallBottomLeftInt[Random.Range(0, _level.CurrentBiome.BiomeTileset.wallBottomLeftInt.Count)];

		}else if(top && !bottom && left && !right && tLeft && !bRight){
			_renderWall = _level.CurrentBiome.BiomeTileset.wallBottomRightInt[Random.Range(0, _level.CurrentBiome.BiomeTileset.wallBottomRightInt.Count)];

		}else{
			_renderWall = _level.CurrentBiome.BiomeTileset.wallCenter[Random.Range(0, _level.CurrentBiome.BiomeTileset.wallCenter.Count - 1)];

		}
		return _renderWall;
	}
	/// this helper function returns open ground spaces
	public int[] OpenSlots(bool checkDown = false, bool checkUp = false, float checkDist = 100f, bool wallCheck = false, bool excludeLane = false, int excludedLane = 0){
		List<int> hitSlotOccupied = new List<int>();
		foreach(int index in _rowBlockCors.Keys){
			if(excludeLane && index == excludedLane){
				// do not look
			}else{
				if(CheckSlot(index, checkDown, checkUp, checkDist)){
					// dont open open spaces blocked by other walls
					if(wallCheck && (_rowBlocks.ContainsKey(index - 1) || _rowBlocks.ContainsKey(index + 1))){
						continue;
					}
					// otherwise, add em
					hitSlotOccupied.Add(index);
				// else is occuped and is disregarded
				}
			}
		}
		return hitSlotOccupied.ToArray();

	}
	/// <summary>
	/// True only for a lane without a block whose ray finds nothing on WallLayer within checkDist.
	/// The lane must be a key of _rowBlockCors or the lookup throws. With checkDown and checkUp
	/// both set, a hit either way makes it false.
	/// </summary>
	public bool CheckSlot(int lane, bool checkDown = false, bool checkUp = false, float checkDist = 100f){
		// for each possible decision
		bool isWin = false;
		if(!_rowBlocks.ContainsKey(lane)){
			Vector2 center2D = _rowBlockCors[lane];
			bool hitAlt = false;
			if(checkDown || checkUp){
				// use the ray up and ray down methods
				if(checkDown){
					// if no one is sprounting from the ground
					if(Physics2D.Raycast(center2D, new Vector3(0f, -1f, 0f),checkDist, _level.WallLayer)){
						// hitAlt = full stop, die
						hitAlt = true;
					}
				}
				if(checkUp){
					// if no one is poking from the sky
					if(Physics2D.Raycast(center2D, new Vector3(0f, 1f, 0f),checkDist, _level.WallLayer)){
						// hitAlt = full stop, die
						hitAlt = true;
					}
				}
			}else{
				// use the ray forward method
				if(Physics2D.Raycast(center2D, new Vector3(0f, 0f, 1f),checkDist, _level.WallLayer)){
					// uh oh trouble
					hitAlt = true;
				}
			}
			if(!hitAlt){
				// it's clear for all to see
				isWin = true;
			}
		}
		return isWin;
	}
	/// this returns a vector3 wor
	public Vector3 RandomOpenSlot(bool checkDown = false, bool checkUp = false, float checkDist = 300f, int[] optionalList = null, bool wallCheck = false){
		//Get a random slot in the row that matches the previous options
		int[] tempList = new int[0];
		if(optionalList == null){
			tempList = OpenSlots(checkDown,checkUp,checkDist, wallCheck, false, 0);
		}else{
			tempList = optionalList;
		}
		if(tempList.Length > 0){
			int result = tempList.ElementAtOrDefault(UtilityManager.rand.Next(0, (tempList.Length - 1)));
			return _rowBlockCors[result];
		}
		return Vector3.zero;
	}
	public int RandomLane(int[] slots){
		return slots.ElementAtOrDefault(UtilityManager.rand.Next(0, slots.Length - 1));
	}
	/// <summary>
	/// True for an empty lane with a block on either side, such as an empty lane 5 beside a block
	/// at 4.
	/// </summary>
	public static bool IsRowEdge(LevelRow row, int position){
		if(row._rowBlocks.ContainsKey(position -1) && !row._rowBlocks.ContainsKey(position)){
			return true;
		}else if(row._rowBlocks.ContainsKey(position +1) && !row._rowBlocks.ContainsKey(position)){
			return true;
		}
		return false;
	}
	public Vector3 GetLeftEdge2(){
		// get the left edge the player can navigate no matter what
		Vector3 tempLeft = new Vector3(BaseLevelManager.CalculatedLane(leftLaneExtent), RowYPos);
		if(rowLayout.CavernType != CavernLayoutType.PushCenter){
			// run one more rethinking on the left edge
			// first, cast the ray out an passed it just in case
			RaycastHit2D[] leftCheck = Physics2D.RaycastAll(RowCenter, -Vector2.right, 50f, Level.WallLayer);
			// if i hit it
			if(leftCheck.Length > 0){
				// reassign the left edge to that result
				tempLeft = leftCheck[0].point;
			}
		}
		return GetLeftEdge();
	}
	public Vector3 GetRightEdge2(){
		Vector3 tempRight = new Vector3(BaseLevelManager.CalculatedLane(rightLaneExtent), RowYPos);
		if(rowLayout.CavernType != CavernLayoutType.PushCenter){
			// run one more rethinking on the right edge
			// first, cast the ray out an passed it just in case
			RaycastHit2D[] rightCheck = Physics2D.RaycastAll(RowCenter, Vector2.right, 50f, Level.WallLayer);

			// if i hit it
			if(rightCheck.Length > 0){
				// reassign the right edge to that result
				tempRight = rightCheck[0].point;
			}
		}
		return GetRightEdge();
	}
	/// <summary>
	/// Defaults to the first usable lane. Under PushLeft it walks lanes in dictionary order and
	/// stops at the first HalfLeft block, moved 2 units (half a slot) right, or at the first empty
	/// lane just right of a Full block. Any exception yields Vector3.zero.
	/// </summary>
	public Vector3 GetLeftEdge(){
		try{
			Vector3 tempLeft = new Vector3(BaseLevelManager.CalculatedLane(leftLaneExtent), RowYPos);
			if(rowLayout.CavernType == CavernLayoutType.PushLeft){
				foreach (int index in _rowBlockCors.Keys) {
				// foreach (int index in active row cols as index)
					if(_rowBlocks.ContainsKey(index) && _rowBlocks[index].BlockConfigType == RowBlock.BlockConfigurationType.HalfLeft){
						// if half col does not exist to the left
						tempLeft = new Vector3(
							_rowBlockCors[index].x + 2f,
							_rowBlockCors[index].y,
							_rowBlockCors[index].z);
						break;
					}else if( _rowBlocks.ContainsKey(index - 1) && !_rowBlocks.ContainsKey(index) && _rowBlocks[index- 1].BlockConfigType == RowBlock.BlockConfigurationType.Full){
						// if full col does not exist to the left
						tempLeft = _rowBlockCors[index];
						break;
					}
				}
			}
			return tempLeft;
		}catch(System.Exception){
			return Vector3.zero;
		}

	}
	/// <summary>
	/// Mirror of GetLeftEdge for PushRight. It walks lanes in reverse enumeration order and moves a
	/// HalfRight block 2 units left.
	/// </summary>
	public Vector3 GetRightEdge(){
		try{

			Vector3 tempRight = new Vector3(BaseLevelManager.CalculatedLane(rightLaneExtent), RowYPos);
			if(rowLayout.CavernType == CavernLayoutType.PushRight){
				foreach (int index in this._rowBlockCors.Keys.Reverse()) {
				// foreach (int index in active row cols as index)
					if(_rowBlocks.ContainsKey(index) && _rowBlocks[index].BlockConfigType == RowBlock.BlockConfigurationType.HalfRight){
						// if half col does not exist to the right
						tempRight = new Vector3(
							_rowBlockCors[index].x - 2f,
							_rowBlockCors[index].y,
							_rowBlockCors[index].z);
						break;
					}else if(_rowBlockCors.ContainsKey(index) && _rowBlocks.ContainsKey(index + 1 ) && !_rowBlocks.ContainsKey(index) && _rowBlocks[index + 1].BlockConfigType == RowBlock.BlockConfigurationType.Full){
						// if full col does not exist to the right
						tempRight = _rowBlockCors[index];
						break;
					}

				}
			}	
			return tempRight;
		}catch(System.Exception){
			return Vector3.zero;
		}

	}
	#endregion
}

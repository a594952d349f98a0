/*
 * Places one kind of cavern obstacle into generated level rows. Available gates it by a cooldown
 * entry stored under Key in the obstacle manager, by lane-count limits and by restricted layouts.
 * For wall obstacles CheckPlacement picks a side and stores it in faceRight, which Setup later
 * reads when it spawns. Setup branches on placementType to spawn a wall piece, a floating block
 * with an optional child enemy, a beam row with some gaps broken, or a custom behaviour prefab.
 * Each obstacle piece is spawned through GenerateObject.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CavernObstacle : BaseCavernGeneratorComponent, ICavernGenerationObject {

	public CavernObstacleObjectType obstacleType;

	/// <summary>
	/// Used in object categorizing and pooling to denote subtypes of obstacle (i.e. webbed block vs webbed block with spider egg)
	/// </summary>
	[Tooltip("Used in object categorizing and pooling to denote subtypes of obstacle (i.e. webbed block vs webbed block with spider egg)")]
	public string subTypeModifier;

	/// <summary>
	/// Pool and cooldown key: the type name followed by subTypeModifier, so each subtype gets its
	/// own pool and cooldown entry; an empty modifier leaves just the type name.
	/// </summary>
	public string Key
	{
		get
		{
			return obstacleType.ToString() + subTypeModifier;
		}
	}

	public Transform obstaclePrefab;
	public enum PlacementType { Wall, FloatingLane, Row, Custom }
	public PlacementType placementType;
	public string objectKey;

	public int rowDelay;
	public int rowHeight;
	[SerializeField]
	bool enableLaneMin;
	[SerializeField]
	int laneMin;
	[SerializeField]
	bool enableLaneMax;
	[SerializeField]
	int laneMax;
	[SerializeField]
	bool enableSubEnemy;
	[SerializeField]
	CavernEnemyGenerator subEnemyGenerator;
	[SerializeField]
	Vector3 positionOverride;
	[SerializeField]
	Vector3 rotationOverride;
	[SerializeField]
	Vector3 scaleOverride;

	/// <summary>
	/// The cooldown entry is created with ActivationCooldown on first query. The obstacle is
	/// available only if the base check passes and the entry is at least the fall distance times
	/// blackHoleHazardFreq; e.g. entry 100 against a scaled distance of 80 passes, against 120 it
	/// fails. Later checks can only turn the result to false.
	/// </summary>
	public override bool Available
	{
		get
		{
			if (!level.obstacleManager.CooldownTimers.ContainsKey(Key))
			{
				level.obstacleManager.CooldownTimers[Key] = ActivationCooldown;
			}

			bool avail = base.Available;
			if (avail && level.obstacleManager.CooldownTimers[Key] >= (level.Player.DistanceFallen * level.blackHoleHazardFreq))
			{
				avail = true;
			}
			else
			{
				avail = false;
			}

			if (enableLaneMax)
			{
				if (level.totalLanes > laneMax)
				{
					avail = false;
				}
			}
			if (enableLaneMin)
			{
				if (level.totalLanes < laneMin)
				{
					avail = false;
				}
			}
			// Checked against the latest wall row's cavern type, not the row being placed.
			if (restrictedLayoutTypes.Length > 0)
			{
				for (int i = 0;i<restrictedLayoutTypes.Length;i++)
				{
					if (restrictedLayoutTypes[i] == level.layoutManager.LatestWall.RowLayout.CavernType)
					{
						avail = false;
					}
				}
			}
			return avail;
		}
	}
	public float initialFacing;
	/// <summary>
	/// Setup reads the side chosen by the last CheckPlacement unless a push layout forces it.
	/// </summary>
	bool faceRight = true;
	public bool enableFlipping;
	public float flippingAngle = 90f;

	public CavernLayoutType[] restrictedLayoutTypes;

	[SerializeField]
	bool limitedBreakPoints;
	[SerializeField]
	Transform beamWhole;
	[SerializeField]
	Transform beamBroken;
	[SerializeField]
	Transform beamEdgeWhole;

	[SerializeField]
	CavernObstacleObjectType edgeType;
	[SerializeField]
	CavernObstacleObjectType breakType;
	[SerializeField]
	CavernObstacleObjectType wholeType;

	[SerializeField]
	ModifieableStat breakPoints;
	/// <summary>
	/// Recomputed on every read from the stat, using the activation distance and the scaled fall
	/// distance.
	/// </summary>
	int BreakPoints
	{
		get { return breakPoints.CalculatedValue(ActivationDistance, level.Player.DistanceFallen * level.blackHoleHazardFreq); }
	}

	public CavernObstacleObjectType ObstacleType { get { return obstacleType; } }

	/// <summary>
	/// For Wall, a coin flip picks the side and takes that edge's x on the anchor row. The
	/// placement fails unless the next rowHeight ancestors of the anchor share exactly that x. Row
	/// placement is refused on PushCenter rows, and other types always pass.
	/// </summary>
	public override bool CheckPlacement(LevelRow row)
	{
		bool result = true;
		if (placementType == PlacementType.Wall)
		{
			int _rightLane = row.RightLaneExtent;
			int _leftLane = row.LeftLaneExtent;

			LevelRow rowAnchor = BaseLevelManager.GetRowAncestor(row, rowDelay);
			float wPlaceX = 0f;
			if (Random.Range(0, 2) == 1)
			{
				faceRight = true;
				wPlaceX = rowAnchor.GetLeftEdge2().x;
			}
			else
			{
				faceRight = false;
				wPlaceX = rowAnchor.GetRightEdge2().x;
			}

			for (int i = 0; i < rowHeight; i++)
			{
				if (faceRight)
				{
					if (wPlaceX != BaseLevelManager.GetRowAncestor(rowAnchor, i + 1).GetLeftEdge2().x)
					{
						result = false;
					}
				}
				else
				{
					if (wPlaceX != BaseLevelManager.GetRowAncestor(rowAnchor, i + 1).GetRightEdge2().x)
					{
						result = false;
					}
				}
			}
		}
		else if (placementType == PlacementType.Row)
		{
			if (row.RowLayout.CavernType == CavernLayoutType.PushCenter)
			{
				result = false;
			}
		}
		else
		{
			result = true;
		}

		return result;
	}

	/// <summary>
	/// Normal, Resize and Offset rows keep the current faceRight. PushLeft and PushRight force the
	/// right or left edge and set faceRight to match, and any other layout yields Vector3.zero.
	/// </summary>
	Vector3 GetWallPlacementEdge(LevelRow row)
	{
		Vector3 wPlace = Vector3.zero;
		if (row.RowLayout.CavernType == CavernLayoutType.Normal || row.RowLayout.CavernType == CavernLayoutType.Resize || row.RowLayout.CavernType == CavernLayoutType.Offset)
		{
			if (faceRight)
			{
				wPlace = row.GetLeftEdge2();
			}
			else
			{
				wPlace = row.GetRightEdge2();
			}
		}
		else if (row.RowLayout.CavernType == CavernLayoutType.PushLeft)
		{
			faceRight = false;
			wPlace = row.GetRightEdge2();
		}
		else if (row.RowLayout.CavernType == CavernLayoutType.PushRight)
		{
			faceRight = true;
			wPlace = row.GetLeftEdge2();
		}

		return wPlace;
	}

	/// <summary>
	/// The side comes from _faceRight, not from CheckPlacement. The row offset uses integer
	/// halving, e.g. rowDelay 4 and rowHeight 3 give 4 - 3/2 = 3.
	/// </summary>
	public void ObstacleWallPlacement(LevelRow row, Transform objPrefab,  ComponentConfig config = null, bool _faceRight = false)
	{
		row = BaseLevelManager.GetRowAncestor(row, rowDelay - (rowHeight/2));
		base.Setup(row, config);
		faceRight = _faceRight;

		Vector3 wPlace = GetWallPlacementEdge(row);

		Transform obj = GenerateObject(wPlace, Key, objPrefab);
		if (faceRight)
		{
			obj.transform.rotation = Quaternion.Euler(0f, initialFacing + 180f, 0f);
		}
		else
		{
			obj.transform.rotation = Quaternion.Euler(0f, initialFacing, 0f);
		}
	}

	public override void Setup(LevelRow row, ComponentConfig config = null)
	{
		Vector3 wPlace = Vector3.zero;
		if (placementType == PlacementType.Wall)
		{
			row = BaseLevelManager.GetRowAncestor(row, rowDelay - (rowHeight / 2));
			base.Setup(row, config);
			if (row.RowLayout.CavernType == CavernLayoutType.Normal || row.RowLayout.CavernType == CavernLayoutType.Resize || row.RowLayout.CavernType == CavernLayoutType.Offset)
			{
				if (faceRight)
				{
					wPlace = row.GetLeftEdge2();
				}
				else
				{
					wPlace = row.GetRightEdge2();
				}
			}
			else if (row.RowLayout.CavernType == CavernLayoutType.PushLeft)
			{
				faceRight = false;
				wPlace = row.GetRightEdge2();
			}
			else if (row.RowLayout.CavernType == CavernLayoutType.PushRight)
			{
				faceRight = true;
				wPlace = row.GetLeftEdge2();
			}

			Transform obj = GenerateObject(wPlace, Key, obstaclePrefab);
			// Facing right adds 180 degrees of yaw to initialFacing.
			if (faceRight)
			{
				obj.transform.rotation = Quaternion.Euler(0f, initialFacing + 180f, 0f);
			}
			else
			{
				obj.transform.rotation = Quaternion.Euler(0f, initialFacing, 0f);
			}
		}
		else if (placementType == PlacementType.FloatingLane)
		{
			// Only lanes returned by OpenSlots are candidates; if there are none, nothing spawns.
			int[] validLanes = row.OpenSlots(true, true, 40f, true, false, 0);
			if (validLanes.Length > 0)
			{
				int chosenLane = row.RandomLane(validLanes);
				Vector3 obsLoc = row.RowBlockCors[chosenLane];
				Transform obj = GenerateObject(obsLoc, Key, this.obstaclePrefab);
				if (enableSubEnemy)
				{
					// overrideFacing is on only around this spawn; overrideFacingValue stays set
					// afterwards.
					subEnemyGenerator.overrideFacing = true;
					subEnemyGenerator.overrideFacingValue = true;
					CavernEnemy enemy = EnemyManager.SpawnEnemy(subEnemyGenerator, default(Vector3), false);
					enemy.name = "blergh";
					// The enemy is parented to the obstacle, and its local position, rotation and
					// scale come from the override fields.
					enemy.transform.parent = obj.transform;
					enemy.Init(new Vector3(), null, new Quaternion(), true);
					enemy.transform.localPosition = positionOverride;
					enemy.transform.localRotation = Quaternion.Euler(rotationOverride);
					enemy.transform.localScale = scaleOverride;
					subEnemyGenerator.overrideFacing = false;
				}
				if (enableFlipping)
				{
					// Integer Random.Range excludes its maximum, so the multiplier is 1 to 4; with
					// an angle of 90 the result is 90, 180, 270 or 360.
					obj.rotation = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(1, 5) * flippingAngle);
				}
			}
		}
		else if (placementType == PlacementType.Row)
		{
			row = row.PreviousRow.PreviousRow;
			base.Setup(row, config);

			// Maps each outer-extent lane that has a coordinate but no block (an open gap) to
			// whether its beam is broken.
			Dictionary<int, bool> brokenFlag = new Dictionary<int, bool>();
			Transform breakpoint;

			int startLane = row.LeftLaneExtent;
			int endLane = row.RightLaneExtent;
			int pushStart = Mathf.FloorToInt(row.RowPush / 2);
			if (row.RowLayout.CavernType == CavernLayoutType.PushLeft)
			{
				startLane += pushStart;
			}
			if (row.RowLayout.CavernType == CavernLayoutType.PushRight)
			{
				endLane += pushStart * (-1);
			}
			for (int i = row.LeftLaneOuterExtent; i < row.RightLaneOuterExtent; i++)
			{
				if (row.RowBlockCors.ContainsKey(i))
				{
					if (!row.RowBlocks.ContainsKey(i))
					{
						brokenFlag.Add(i, false);
					}
				}
			}
			// Breaks are capped at the gap count, so 5 break points over 3 gaps becomes 3. The
			// loop then draws random keys and flags only unflagged ones until breakAmount reaches
			// zero.
			int breakAmount = BreakPoints;
			int maxIts = 50;
			if (breakAmount > brokenFlag.Keys.Count)
			{
				breakAmount = brokenFlag.Keys.Count;
			}

			do
			{
				foreach (int lane in UtilityManager.RandomKeys<int, bool>(brokenFlag).Take<int>(breakAmount))
				{
					if (!brokenFlag[lane])
					{
						brokenFlag[lane] = true;
						breakAmount--;
					}
				}
			}
			while (breakAmount > 0);

			bool firstCheck = false;
			int firstSlot = 0;
			int secondSlot = 0;
			foreach (int key in brokenFlag.Keys)
			{
				// Without limitedBreakPoints every gap gets a broken beam; otherwise only flagged
				// gaps do.
				if (!limitedBreakPoints || brokenFlag[key])
				{
					breakpoint = GenerateObject(new Vector3(BaseLevelManager.CalculatedLane(key), row.RowYPos, -5f), breakType.ToString(), beamBroken);
				}
				else
				{
					breakpoint = GenerateObject(new Vector3(BaseLevelManager.CalculatedLane(key), row.RowYPos, -5f), wholeType.ToString(), beamWhole);
				}

				// Gaps 3, 4 and 5 give edge slots 2 and 6.
				if (!firstCheck)
				{
					firstSlot = key - 1;
					firstCheck = true;
				}
				secondSlot = key + 1;

				breakpoint.name = row.RowYPos.ToString();
			}
			// Edge caps close both ends, and the right cap is mirrored with an x scale of -1.
			breakpoint = GenerateObject(new Vector3(BaseLevelManager.CalculatedLane(firstSlot), row.RowYPos, -5f), edgeType.ToString(), beamEdgeWhole);
			breakpoint.localScale = new Vector3(1f, 1f, 1f);
			breakpoint = GenerateObject(new Vector3(BaseLevelManager.CalculatedLane(secondSlot), row.RowYPos, -5f), edgeType.ToString(), beamEdgeWhole);
			breakpoint.localScale = new Vector3(-1f, 1f, 1f);
		}
		else if (placementType == PlacementType.Custom)
		{
			// Each behaviour found on the prefab spawns its own instance, so a prefab carrying two
			// of these components spawns twice.
			if (obstaclePrefab.GetComponent<WallCrusherBehavior>())
			{
				Transform wl = GenerateObject(row.RowCenter, obstaclePrefab.name, obstaclePrefab);
				WallCrusherBehavior wc = wl.GetComponent<WallCrusherBehavior>();
				wc.Init(row.PreviousRow, true);
			}
			if (obstaclePrefab.GetComponent<WallPusherBehavior>())
			{
				Transform wp = GenerateObject(row.RowCenter, obstaclePrefab.name, obstaclePrefab);
				WallPusherBehavior wp2 = wp.GetComponent<WallPusherBehavior>();
				wp2.Init(row.PreviousRow, true);
			}
			if (obstaclePrefab.GetComponent<PortalTrait>())
			{
				Transform ports = GenerateObject(row.RowCenter, obstaclePrefab.name, obstaclePrefab);
				PortalTrait ports2 = ports.GetComponent<PortalTrait>();
				ports2.Init(row.PreviousRow, this);
			}
			
		}

	}

	/// <summary>
	/// An empty key falls back to Key and a null prefab to obstaclePrefab; the result is activated
	/// recursively.
	/// </summary>
	Transform GenerateObject(Vector3 pos, string key = "", Transform prefab = null)
	{
		if (prefab == null)
		{
			prefab = obstaclePrefab;
		}
		if (key == string.Empty)
		{
			key = this.Key;
		}

		Transform spawnedObstacle = ObstacleManager.SpawnObstacle(key, pos, prefab, true);
		UtilityManager.SetActiveRecursively(spawnedObstacle.gameObject, true);
		return spawnedObstacle;
	}

	GameObject ICavernGenerationObject.gameObject
	{
		get
		{
			return base.gameObject;
		}
	}
}

/*
 * Older, simpler obstacle placer. It keeps its cooldown entry under the object name, compares it
 * against the unscaled fall distance and supports only a minimum lane count. Wall placement works
 * like CavernObstacle: CheckPlacement picks a side into faceRight, and Setup spawns at that edge
 * by obstacleType with the matching yaw.
 */
using UnityEngine;

public class CavernObstacleGenerator : BaseCavernGeneratorComponent {

	protected CavernObstacleObjectType obstacleType;

	public Transform obstaclePrefab;
	public enum PlacementType { Wall, FloatingLane }
	public PlacementType placementType;

	public int rowDelay;
	public int rowHeight;
	[SerializeField]
	bool enableLaneMin;
	[SerializeField]
	int laneMin;
	[Header("Base Obstacle Properties")]
	[SerializeField]
	protected int obstacleCooldown = 15;

	/// <summary>
	/// Creates the entry on first query, then requires base availability and an entry no lower than
	/// DistanceFallen; a lane count below laneMin then blocks it.
	/// </summary>
	public override bool Available
	{
		get
		{
			if (!level.obstacleManager.CooldownTimers.ContainsKey(this.name))
			{
				level.obstacleManager.CooldownTimers[this.name] = ActivationCooldown;
			}

			bool avail = base.Available;
			if (avail && level.obstacleManager.CooldownTimers[this.name] >= level.Player.DistanceFallen)
			{
				avail = true;
			}
			else
			{
				avail = false;
			}

			if (enableLaneMin)
			{
				if (level.totalLanes < laneMin)
				{
					avail = false;
				}
			}
			return avail;
		}
	}
	float height;
	public float initialFacing;
	bool faceRight = true;

	public CavernObstacleObjectType ObstacleType{get{return obstacleType;}}
	public int ObstacleCooldown{get{return obstacleCooldown;}}

	/// <summary>
	/// Empty overrides replace the base enable and disable behaviour.
	/// </summary>
	public override void OnEnable ()
	{
	}

	public override void OnDisable()
	{
	}

	/// <summary>
	/// Wall placement needs the rowHeight ancestors of the anchor to share the chosen edge x; every
	/// other placement type passes.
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
		else
		{
			result = true;
		}

		return result;
	}

	public override void Setup(LevelRow row, ComponentConfig config)
	{
		Vector3 wPlace = Vector3.zero;
		// The row is shifted by rowDelay minus half of rowHeight, and push layouts override the
		// chosen side.
		if (placementType == PlacementType.Wall)
		{
			row = BaseLevelManager.GetRowAncestor(row, rowDelay - (rowHeight/2));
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

			Transform obj = ObstacleManager.SpawnObstacle(obstacleType, wPlace, obstaclePrefab, true);
			if (faceRight)
			{
				obj.transform.rotation = Quaternion.Euler(0f, initialFacing + 180f, 0f);
			}
			else
			{
				obj.transform.rotation = Quaternion.Euler(0f, initialFacing, 0f);
			}
		}
	}
}

/*
 * Spawns one pooled rock under the WebbedRock key in a random open slot of the row, and can mirror
 * it at random. lane and rock are kept for subclasses. When the row has no open slot, nothing
 * spawns and rock keeps its previous value.
 */
using UnityEngine;

public class CavernObstacle_FreeFloatingObstacle : CavernObstacle {
	[SerializeField]
	protected float sizeX;
	[SerializeField]
	protected float sizeY;
	[SerializeField]
	protected bool flip;

	protected int lane;
	protected Transform rock;

	#region implemented abstract members of CavernObstacle

	public override void Setup (LevelRow row, BaseCavernGeneratorComponent.ComponentConfig config = null){
	
		int[] freeSlots = row.OpenSlots();
		if(freeSlots.Length>0){
			lane = row.RandomLane(freeSlots);
			Vector3 pos = row.RowBlockCors[lane];
			rock = ObstacleManager.SpawnObstacle(CavernObstacleObjectType.WebbedRock,pos,obstaclePrefab);
			if(flip){
				int flipVal = 1;
				if(UtilityManager.rand.Next(0,2)==0){
					flipVal = -1;
				}
				// Multiplying the existing x scale means a reused rock's earlier flip carries
				// over. The result is still random either way.
				rock.transform.localScale = new Vector3(rock.transform.localScale.x*flipVal,rock.transform.localScale.y,rock.transform.localScale.z);
			}
		}
	}

	#endregion

	#region implemented abstract members of CavernObstacle

	public override void OnDisable(){
		base.OnDisable();
		StopAllCoroutines();
	}

	#endregion

}

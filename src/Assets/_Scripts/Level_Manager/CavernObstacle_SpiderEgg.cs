/*
 * Places a pooled spider egg on the row's left or right wall edge, chosen at random. A left-edge
 * egg is mirrored with x scale -1, and its Animator, if present, gets the Reset trigger so a
 * reused egg restarts its animation.
 */
using UnityEngine;

public class CavernObstacle_SpiderEgg : CavernObstacle {
	[SerializeField]
	private Transform eggPrefab;

	#region implemented abstract members of CavernObstacle
	public override void Setup (LevelRow row, BaseCavernGeneratorComponent.ComponentConfig config = null){
		base.Setup(row,config);
		Vector3 eggLoc = Vector3.zero;
		int flip = 1;
		if(UnityEngine.Random.Range(0,2)==1){
			eggLoc = row.GetLeftEdge();
			flip = -1;
		}else{
			eggLoc = row.GetRightEdge();
		}
		// A zero vector from the edge lookup is treated as "no edge", and nothing spawns.
		if(eggLoc != Vector3.zero){
			Transform egg = ObstacleManager.SpawnObstacle(CavernObstacleObjectType.SpiderEgg,eggLoc,eggPrefab);
			egg.name = egg.name + " : " + eggLoc.x;
			egg.localScale = new Vector3(flip,1,1);

			Animator anim = egg.GetComponentInChildren<Animator>();
			if(anim!=null){
				anim.SetTrigger("Reset");
			}
		}
	}
	public override bool CheckPlacement (LevelRow row){
		int right = row.RightLaneExtent;
		int left = row.LeftLaneExtent;
		// The left extent must match across this row and three before it, but the right extent
		// only has to match the previous row.
		if(row.PreviousRow.LeftLaneExtent == left && row.PreviousRow.PreviousRow.LeftLaneExtent == left && row.PreviousRow.PreviousRow.PreviousRow.LeftLaneExtent == left && 
			row.PreviousRow.RightLaneExtent == right){
			return true;
		}else{
			return false;
		}
	}
	#endregion

}

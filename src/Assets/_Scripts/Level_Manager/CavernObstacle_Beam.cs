/*
 * Builds a barrier across a cavern row from pooled pieces. Each open slot gets either a whole
 * piece or a broken piece, and a random set of slots are the broken ones. Two edge pieces cap the
 * ends, and the right-hand edge is mirrored. Available rules out caverns wider than maxCavernWidth
 * lanes. CheckPlacement only accepts rows whose extents match the three rows before them. Setup
 * moves placement two rows back before it spawns anything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class CavernObstacle_Beam : CavernObstacle {
	[SerializeField]
	private Transform beamWhole;
	[SerializeField]
	private Transform beamBroken;
	[SerializeField]
	private Transform beamEdgeWhole;
	public enum BeamType{
		Wooden,
		Webben
	}
	[SerializeField]
	private BeamType type;
	[SerializeField]
	private BaseCavernGeneratorComponent.ModifieableStat breakPoints;
	[SerializeField]
	private int maxCavernWidth = 8;
	private int BreakPoints{
		get{
			// The number of slots to break comes from the modifiable stat, evaluated against
			// ActivationDistance and the player's current DistanceFallen.
			return breakPoints.CalculatedValue(ActivationDistance,level.Player.DistanceFallen);
		}
	}
	public override bool Available{
		get{
			bool a = base.Available;
			if(level.totalLanes>maxCavernWidth){
				a = false;
			}
			return a;
		}
	}
	public override bool CheckPlacement (LevelRow row){
		int right = row.RightLaneExtent;
		int left = row.LeftLaneExtent;
		// The row and its three predecessors must all share the same left and right extents, so
		// the beam lies across a straight stretch. For example, extents 2..6 on all four rows
		// pass, but a change on any one of them fails. This reads three rows back, so those rows
		// must exist.
		if(row.PreviousRow.LeftLaneExtent == left && row.PreviousRow.PreviousRow.LeftLaneExtent == left && row.PreviousRow.PreviousRow.PreviousRow.LeftLaneExtent == left && 
			row.PreviousRow.RightLaneExtent == right && row.PreviousRow.PreviousRow.RightLaneExtent == right && row.PreviousRow.PreviousRow.PreviousRow.RightLaneExtent == right ){
			return true;
		}else{
			return false;
		}
	}
	public override void Setup (LevelRow row, BaseCavernGeneratorComponent.ComponentConfig config = null){
		// PushCenter layouts get no beam at all.
		if(row.RowLayout.CavernType != CavernLayoutType.PushCenter){
			CavernObstacleObjectType edgeSide;
			CavernObstacleObjectType broken;
			CavernObstacleObjectType whole;

			// Any type other than Wooden uses the Webben pool keys.
			if(type == BeamType.Wooden){
				edgeSide = CavernObstacleObjectType.WoodenBarrier_Edge;
				broken = CavernObstacleObjectType.WoodenBarrier_Break;
				whole = CavernObstacleObjectType.WoodenBarrier_Whole;
			}else{
				edgeSide = CavernObstacleObjectType.WebbenBarrier_Edge;
				broken = CavernObstacleObjectType.WebbenBarrier_Break;
				whole = CavernObstacleObjectType.WebbenBarrier_Whole;
			}	
			level.StartCoroutine(DistanceChecker(row.RowYPos-20));
			// The beam sits two rows above the row it was given, and base.Setup receives that
			// shifted row.
			row = row.PreviousRow.PreviousRow;
			base.Setup (row, config);

			Dictionary<int,bool> brokenFlag = new Dictionary<int, bool>();
			Transform obst;
			int left = row.LeftLaneExtent;
			int right = row.RightLaneExtent;
			int halfPush = Mathf.FloorToInt(row.RowPush/2);
			if(row.RowLayout.CavernType == CavernLayoutType.PushLeft){
				left+=halfPush;
			}
			if(row.RowLayout.CavernType == CavernLayoutType.PushRight){
				right+=halfPush*-1;
			}
			// Open lanes are the slots in the range [LeftLaneOuterExtent, RightLaneOuterExtent)
			// that have coordinates but no block. Each one starts out unbroken.
			for (int i = row.LeftLaneOuterExtent; i < row.RightLaneOuterExtent; i++) {
				if(row.RowBlockCors.ContainsKey(i) && !row.RowBlocks.ContainsKey(i)){
					brokenFlag.Add(i,false);
				}
			} 
			int breakAmount = BreakPoints;
			int failsafe = 50;
			// Clamping lets the loop below finish. For example, 5 break points with 3 open slots
			// become 3.
			if(breakAmount > brokenFlag.Keys.Count){
				breakAmount = brokenFlag.Keys.Count;
			}
			// Each pass takes breakAmount random keys and only counts the ones not already broken,
			// so repeated picks cause another pass. The loop ends once exactly the clamped number
			// of slots are broken.
			do {
					foreach (int item in UtilityManager.RandomKeys<int,bool>(brokenFlag).Take(breakAmount)) {
					if(!brokenFlag[item]){
						brokenFlag[item] = true;						
						breakAmount--;
					}
				}
			}while(breakAmount>0);

			bool spawnedFirst = false;	
			int firstSlot =0;
			int secondSlot = 0;
			foreach (int item in brokenFlag.Keys) {
				if(brokenFlag[item]){
					obst = ObstacleManager.SpawnObstacle(broken,new Vector3(BaseLevelManager.CalculatedLane(item),row.RowYPos,-5),beamBroken);
				}else{
					obst = ObstacleManager.SpawnObstacle(whole,new Vector3(BaseLevelManager.CalculatedLane(item),row.RowYPos,-5),beamWhole);
				}
				// firstSlot is one lane before the first key enumerated, and secondSlot ends one
				// lane past the last. For example, open slots 2..5 place the edges at lanes 1 and
				// 6.
				if(!spawnedFirst){	
					firstSlot = item-1;
					spawnedFirst = true;
				}
				secondSlot = item+1;
				obst.name = row.RowYPos.ToString();
			}
			obst = ObstacleManager.SpawnObstacle(edgeSide,new Vector3(BaseLevelManager.CalculatedLane(firstSlot),row.RowYPos,-5),beamEdgeWhole);
			obst.localScale = new Vector3(1,1,1);
			obst = ObstacleManager.SpawnObstacle(edgeSide,new Vector3(BaseLevelManager.CalculatedLane(secondSlot),row.RowYPos,-5),beamEdgeWhole);
			obst.localScale = new Vector3(-1,1,1);
		}
		}
	/// <summary>
	/// Polls once per frame and ends as soon as the player's DistanceFallen drops below yDest.
	/// Setup starts it 20 units below the row.
	/// </summary>
	IEnumerator DistanceChecker(float yDest){
		while (true) {
			if(level.Player.DistanceFallen < yDest){
				yield break;
			}
			yield return null;
		}
	}
}

using UnityEngine;

// A wall that pushes out of a row's side into its lanes, and pulls back when the player lands on it.
public class WallPusherBehavior : MonoBehaviour {

	public int pushLanes = 2;
	public float speed = 4f;

	float wallX;
	float pushedX;
	bool retracting;

	public void Init (LevelRow row, bool left) {
		float lane = BaseLevelManager.CalculatedLane(1) - BaseLevelManager.CalculatedLane(0);
		wallX = BaseLevelManager.CalculatedLane(left ? row.LeftLaneOuterExtent : row.RightLaneOuterExtent);
		pushedX = wallX + (left ? lane : -lane) * pushLanes;
		transform.position = new Vector3(wallX, row.RowYPos, transform.position.z);
		retracting = false;
	}

	public void Retract () {
		retracting = true;
	}

	void Update () {
		Vector3 p = transform.position;
		transform.position = new Vector3(Mathf.MoveTowards(p.x, retracting ? wallX : pushedX, speed * Time.deltaTime), p.y, p.z);
	}
}

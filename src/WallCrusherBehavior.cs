using UnityEngine;

// A wall that slides out from a row's side across its lanes and back, again and again.
public class WallCrusherBehavior : MonoBehaviour {

	public float speed = 6f;

	float wallX;
	float crushX;
	bool closing;

	public void Init (LevelRow row, bool left) {
		float leftX = BaseLevelManager.CalculatedLane(row.LeftLaneOuterExtent);
		float rightX = BaseLevelManager.CalculatedLane(row.RightLaneOuterExtent);
		wallX = left ? leftX : rightX;
		crushX = left ? rightX : leftX;
		transform.position = new Vector3(wallX, row.RowYPos, transform.position.z);
		closing = true;
	}

	void Update () {
		Vector3 p = transform.position;
		float target = closing ? crushX : wallX;
		transform.position = new Vector3(Mathf.MoveTowards(p.x, target, speed * Time.deltaTime), p.y, p.z);
		if (transform.position.x == target) {
			closing = !closing;
		}
	}
}

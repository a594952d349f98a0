/*
 * Coroutine that waits until the object has travelled a random number of lanes along x, snaps it
 * to a lane centre, then breaks it or deactivates it; disabling the object stops it midway.
 */
using UnityEngine;
using System.Collections;

public class LaneDeactivateProperty : MonoBehaviour {
	
	[SerializeField]
	private int laneMin = 2;
	[SerializeField]
	private int laneMax = 5;
	
	private int currentLane;
	private int targetLane;
	private int laneTracker;

	public void OnDisable () {
		StopAllCoroutines();
	}

    public IEnumerator SelfDestruct() {
		laneTracker = 0;
		// Integer Random.Range excludes laneMax, so the defaults give 2 to 4 lanes; 3 lanes gives
		// a distance of 13, and the inner check ends the wait once the object is past 12.75.
		targetLane = Random.Range(laneMin, laneMax);
		float startPoint = transform.position.x;
		//distance along the x axis to travel before deactivating
		float distance = (targetLane * 4) + 1;
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		while(Mathf.Abs(startPoint - transform.position.x) < distance) {
			if (Mathf.Abs(startPoint - transform.position.x) > distance - 0.25f) {
				break;
			}
			
			yield return new WaitForFixedUpdate();
		}
		
		if (sprite != null) {
			sprite.color = Color.white;
		}
		
		transform.position = new Vector3(BaseLevelManager.CalculatedLane(UtilityManager.ReturnLane(transform.position.x)), transform.position.y, transform.position.z);
		BreakableProperty breaker = GetComponent<BreakableProperty>();
		if (breaker != null) {
			breaker.Break();
		} else  {
			gameObject.SetActive(false);
		}
		yield break;
	}
}

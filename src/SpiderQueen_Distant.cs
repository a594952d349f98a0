/*
 * Chooses random patrol destinations within the size of a serialized box collider.
 */
using UnityEngine;
using System.Collections;

public class SpiderQueen_Distant : MonoBehaviour 
{
	Transform tr;

	Vector3 destination;

	[SerializeField]
	BoxCollider2D patrolBounds;

	void DetermineNewDestination()
	{
		// Each axis ranges over plus or minus half the box size around the origin, so a 10 by 4
		// box gives x in -5..5 and y in -2..2.
		destination = new Vector3(Random.Range(-patrolBounds.size.x / 2f, patrolBounds.size.x / 2f),
		                          Random.Range(-patrolBounds.size.y / 2f, patrolBounds.size.y / 2f),0);

	}

	IEnumerator MoveToPoint()
	{
		for(;;)
			yield return null;
	}
}

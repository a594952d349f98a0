/*
 * Breaks the linked BreakableProperty once the player's DistanceFallen is within a random distance
 * of this object's y. The distance is rolled between the min and max on each enable.
 */
using UnityEngine;

public class ProximityBreakTrigger : MonoBehaviour
{
	public BreakableProperty breakProp;

	public float activationDistanceMin = 3f;
	public float activationDistanceMax = 15f;
	private float dist;
	private Player target;
	private Transform tr;

	void Awake()
	{
		tr = transform;
		target = UtilityManager.GetPlayer();
	}

	void OnEnable()
	{
		dist = Random.Range(activationDistanceMin, activationDistanceMax);
	}

	// Update is called once per frame
	void Update () 
	{
		if(Mathf.Abs(target.DistanceFallen - tr.position.y) < dist)
		{
			// This runs every frame while the player is in range. Break ignores the repeats while
			// breaking or inactive.
			breakProp.Break();
		}
	}
}

/*
 * Breaks the linked BreakableProperty when any collider belonging to a Player enters or leaves
 * this trigger, depending on the selected trigger type.
 */
using UnityEngine;

public class BreakTrigger : MonoBehaviour
{
	private enum BreakTriggerType
	{
		OnEnter,
		OnExit,
		OnTimer,
	}

	public BreakableProperty breakProp;

	[SerializeField]
	private BreakTriggerType triggerType;

	public float triggerTimer;

	public bool randomizeProximityType;

	void OnEnable()
	{
		if(randomizeProximityType)
		{
			// Next(0, 2) returns 0 or 1, so OnEnter and OnExit are equally likely, rerolled on
			// every enable.
			if(UtilityManager.rand.Next(0, 2) == 0)
			{
				triggerType = BreakTriggerType.OnEnter;
			}
			else
			{
				triggerType = BreakTriggerType.OnExit;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D hit) 
	{
		if(triggerType == BreakTriggerType.OnEnter && hit.GetComponentInParent<Player>())
		{
			breakProp.Break();
		}
	}

	void OnTriggerExit2D(Collider2D hit)
	{
		if(triggerType == BreakTriggerType.OnExit && hit.GetComponentInParent<Player>())
		{
			breakProp.Break();
		}
	}
}

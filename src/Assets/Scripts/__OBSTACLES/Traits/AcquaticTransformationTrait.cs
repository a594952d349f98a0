/*
 * Swaps an object between a land form and a water form. Each mode activates one aspect GameObject
 * and enables its behaviour list while disabling the other pair, then sets the animator's InWater
 * float to 1 or 0. Shortly after each enable, LateInitialization picks the starting mode from the
 * current biome's permanent hazard type. If that is not water, it casts a ray through this
 * object's position and looks for any HazardTrait. OnWaterEnter and OnWaterExit are public, so
 * other code can switch modes later.
 */
using UnityEngine;

public class AcquaticTransformationTrait : MonoBehaviour
{
	[SerializeField]
	private GameObject terrianAspect;

	[SerializeField]
	private GameObject acquaticAspect;

	[SerializeField]
	private MonoBehaviour[] terrianBehaviors;

	[SerializeField]
	private MonoBehaviour[] acquaticBehaviors;

	[SerializeField]
	private Animator anim;

	private bool inWater;

	void OnEnable()
	{
		Invoke("LateInitialization", 0.1f);
	}

	void LateInitialization()
	{
		bool startWater = false;

		//Check existing water flag (which would be generally set in editor)
		if(UtilityManager.GetLevel().CurrentBiome.PermanentHazardType == BiomeHazardType.Water)
		{
			startWater = true;
		}
		else // If not, then check just in case?
		{
			// The ray starts at the camera's depth and points along +z, so it passes through
			// anything at this x and y within 50 units.
			Vector3 tarPos = new Vector3(transform.position.x, transform.position.y, Camera.main.transform.position.z);
			RaycastHit2D[] hLst = Physics2D.RaycastAll(tarPos, Vector3.forward, 50f);
			for(int i = 0; i < hLst.Length; i++)
			{
				// Any HazardTrait hit counts as water, whatever its type.
				HazardTrait hT = hLst[i].transform.GetComponent<HazardTrait>();
				if(hT != null)
				{
					startWater = true;
					break;
				}
			}
		}

		if(startWater)
		{
			OnWaterEnter();
		}
		else
		{
			OnWaterExit();
		}
	}

	public void OnWaterEnter()
	{
		inWater = true;

		if(terrianAspect != null)
		{
			terrianAspect.SetActive(false);
		}
		for(int i = 0; i < terrianBehaviors.Length; i++)
		{
			terrianBehaviors[i].enabled = false;
		}

		if(acquaticAspect != null)
		{
			acquaticAspect.SetActive(true);
		}
		for(int i = 0; i < acquaticBehaviors.Length; i++)
		{
			acquaticBehaviors[i].enabled = true;
		}

		if(anim != null)
		{
			anim.SetFloat("InWater", 1f);
		}
	}

	public void OnWaterExit()
	{
		inWater = false;

		if(terrianAspect != null)
		{
			terrianAspect.SetActive(true);
		}
		for(int i = 0; i < terrianBehaviors.Length; i++)
		{
			terrianBehaviors[i].enabled = true;
		}

		if(acquaticAspect != null)
		{
			acquaticAspect.SetActive(false);
		}
		for(int i = 0; i < acquaticBehaviors.Length; i++)
		{
			acquaticBehaviors[i].enabled = false;
		}

		if(anim != null)
		{
			anim.SetFloat("InWater", 0f);
		}
	}
}

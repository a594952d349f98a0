/*
 * Hides a referenced wrapper object. DeactivateMenu has no null check, so wrapper must be
 * assigned.
 */
using UnityEngine;

public class MenuAnimationUtility2 : MonoBehaviour 
{
	[SerializeField]
	private GameObject wrapper;

    public void DeactivateMenu()
    {
        wrapper.SetActive(false);
    }

    public void ActivateMenu()
    {
		
    }
}

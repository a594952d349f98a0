/*
 * Shows, hides or destroys a referenced wrapper object. Each method does nothing when wrapper is
 * unassigned, and Destroy takes effect at the end of the frame.
 */
using UnityEngine;

public class MenuAnimationUtility : MonoBehaviour
{
    [SerializeField]
    private GameObject wrapper;

    public void DeactivateMenu()
    {
        if (wrapper != null)
        {
            wrapper.SetActive(false);
        }
    }

    public void ActivateMenu()
    {
        if (wrapper != null)
        {
            wrapper.SetActive(true);
        }
    }

    public void DestroyWrapper()
    {
        if (wrapper != null)
        {
            Destroy(wrapper);
        }
    }
}

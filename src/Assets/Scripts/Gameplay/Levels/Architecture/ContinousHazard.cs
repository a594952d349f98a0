/*
 * Attaches a hazard to the main camera once its top edge gets near the screen, then releases it
 * after the player falls past a set depth. OnEnable caches the transform, box trigger, player and
 * level. Init sets whether the hazard stays attached for good and the release depth. Update
 * switches between waiting and following by changing the hazard's parent.
 */
using UnityEngine;

public class ContinousHazard : MonoBehaviour
{
    bool following;

    void OnEnable()
    {
        following = false;
        tr = transform;
        hazardTrigger = GetComponent<BoxCollider2D>();
        target = UtilityManager.GetPlayer();
        level = UtilityManager.GetLevel();
    }

    void Init(bool _constant = false, float _endDistance = -500)
    {
        if (target == null)
        {
            target = UtilityManager.GetPlayer();
        }
        constant = _constant;
        endDistance = _endDistance;
    }

    BaseLevelManager level;
    Player target;
    Transform tr;
    BoxCollider2D hazardTrigger;
    bool constant;
    float endDistance;
    // Update is called once per frame
    void Update()
    {
        if (following)
        {
            if (!constant && endDistance > target.DistanceFallen)
            {
                following = false;
                tr.parent = null;
            }
        } else
        {
            // Viewport y 1.5 is half a screen above the top edge, so the hazard starts following
            // just before its top comes into view.
            if (tr.position.y + hazardTrigger.size.y > Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 1.5f, 1)).y)
            {
                following = true;

                tr.parent = Camera.main.transform;


                if (!constant)
                {
                    // The release depth becomes relative to the fall at pickup, e.g. -500 with 120
                    // already fallen gives -620.
                    endDistance -= target.DistanceFallen;
                }
            }
        }
    }
}

using UnityEngine;

/// <summary>
/// A trait used for on-screen vertically phasing hazards to determine lethal interaction with the edge of the screen of
/// the space after the screen. (causes instant destruction when it crosses the line).
/// </summary>
public class WallDeathTrait : MonoBehaviour
{
    public void OnCollisionEnter2D(Collision2D coll)
    {
        // Only physical collisions count, not triggers, and only with these four tags.
        if (coll.gameObject.CompareTag("Wall") || coll.gameObject.CompareTag("LethalToPlayer")
            || coll.gameObject.CompareTag("Lethal") || coll.gameObject.CompareTag("Harmful"))
        {
            // Needs a CavernEnemy on this same object; damage is zero, with the last flag set.
            var cavernCheck = GetComponent<CavernEnemy>();
            if (cavernCheck != null)
            {
                cavernCheck.DealDamage(0, false, false, false, false, false, true);
            }
        }
    }
}

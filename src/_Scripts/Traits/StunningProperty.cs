using UnityEngine;

/// <summary>
/// Enables traits that will stun and thus limit control of the player for a time.
/// </summary>
public class StunningProperty : MonoBehaviour
{
    /// <summary>
    /// If set to <c>true</c> will not trigger if the player is in an attack frame.
    /// </summary>
    [SerializeField]
    private bool attackNegation;
    /// <summary>
    /// Organizes stunnning traits more programatically for specific traits to hook into.
    /// </summary>
    public string stunningTraitName;
    /// <summary>
    /// The type of stun this object will apply (assists the animator).
    /// </summary>
    [SerializeField]
    private StunType stunType;

    void OnTriggerEnter2D(Collider2D hit)
    {
        Player playerCheck = hit.GetComponentInParent<Player>();
        // Enemies are found on the hit collider itself, not its parents.
        CavernEnemy enemyCheck = hit.GetComponent<CavernEnemy>();
        // Only the player's collider named Body counts, so other player colliders never stun.
        if (playerCheck != null && hit.name.Equals("Body"))
        {
            // Invincibility turns the hit into an evade instead of a stun.
            if (playerCheck.IsInvincible)
            {
                playerCheck.Evade(null, this);
            }
            else if (!attackNegation || !playerCheck.IsAttacking)
            {
                playerCheck.Stun(hit, stunType);
            }
        }
        if (enemyCheck != null)
        {
            // Each stun type only affects enemies that accept it; damage is always zero.
            if (stunType == StunType.Webbed && enemyCheck.Webbable)
            {
                enemyCheck.DealDamage(0, false, true);
            }
            else if (stunType == StunType.Shocked && enemyCheck.Shockable)
            {
                enemyCheck.DealDamage(0, false, false, false, true);
            }
        }
    }
}

using UnityEngine;

/// <summary>
/// A trait for an object that pushes another object on contact - primarily Bumpers currently.
/// </summary>
public class PushingTrait : MonoBehaviour
{
    /// <summary>
    /// Whether this trait affects Cascade enemies.
    /// </summary>
    [SerializeField]
    private bool effectsEnemies;

    private Collider2D hitbox;

    public static event PushHit OnPushHit;

    public delegate void PushHit();

    /// <summary>
    /// True if Cascade Enemies are effected by this.
    /// </summary>
    public bool EffectsEnemies
    {
        get { return effectsEnemies; }
    }

    /// <summary>
    /// Gets the collider for later.
    /// </summary>
    void Start()
    {
        hitbox = GetComponent<Collider2D>();
    }

    void OnTriggerEnter2D(Collider2D hit)
    {
        // Colliders tagged CodeIgnore never push.
        if (hit.CompareTag("CodeIgnore"))
        {
            return;
        }
        // Parent lookup, so any child collider of the player counts.
        Player playerCheck = hit.GetComponentInParent<Player>();

        if (playerCheck != null)
        {
            // The direction flag depends on the root's rotation: identity pushes with true, and
            // any other rotation pushes with false.
            if (transform.root.rotation == Quaternion.identity)
            {
                playerCheck.Push(true);
            }
            else
            {
                playerCheck.Push(false);
            }
        }
    }
}

using UnityEngine;

/// <summary>
/// A trait that enables a user to surpass the natural acceleration limits for a time, flying off the respective
/// screen in the process.
/// </summary>
public class SuperBoostTrait : MonoBehaviour
{
    /// <summary>
    /// If set to <c>true</c> requires an attack to trigger, otherwise it is sufficient to simply collide.
    /// </summary>
    [SerializeField]
    bool requireAttack;

    public static event BoostTriggered OnBoostTriggered;

    public delegate void BoostTriggered();

    void OnTriggerEnter2D(Collider2D hit)
    {
		if (hit.CompareTag("CodeIgnore"))
        {
			return;
		}
        Player playerCheck = hit.GetComponentInParent<Player>();
        // Only the player's Body collider triggers.
        if (playerCheck != null && hit.name.Equals("Body"))
        {
		    if (requireAttack)
		    {
			    // With requireAttack, only the PreBoost, Boost or SuperBoost states trigger.
			    if (playerCheck.State == Player.PlayerState.Boost ||
			        playerCheck.State == Player.PlayerState.PreBoost ||
			        playerCheck.State == Player.PlayerState.SuperBoost)
			    {
				    AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.BounceDash);
			        // Subscribers hear the event before the super boost starts here, but after it
			        // in the branch below.
			        if (OnBoostTriggered != null)
			        {
			            OnBoostTriggered();
			        }
				    playerCheck.TriggerSuperBoost();
			    }
		    }
		    else
		    {
				AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.BounceDash);
                playerCheck.TriggerSuperBoost();
			    if (OnBoostTriggered != null)
		        {
		            OnBoostTriggered();
		        }
		    }
        }

        // Runs independently of the player check, for any boostable enemy in the parents.
        CavernEnemy cavernCheck = hit.GetComponentInParent<CavernEnemy>();
        if (cavernCheck != null && cavernCheck.Boostable)
        {
            cavernCheck.OnBoostEnter();
        }
    }
}

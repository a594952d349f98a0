using UnityEngine;

public class BounceTrait : MonoBehaviour 
{
	private enum BounceReactionTriggers
	{
		All,
		OnIdleContact,
		OnAttack,
	}

	[Tooltip("Type of contact which triggers the entities bounce reaction (like an attack)")]
	[SerializeField]
	private BounceReactionTriggers bounceReactionTrigger;

	[SerializeField]
	private AttackTrait BounceAttack;
	public bool boostBounceFromAttack;

	#region Code

	public void BouceReaction()
	{
		if(BounceAttack != null)
		{
			StartCoroutine(BounceAttack.AttackBehaviour());
		}
	}

	// CORE REACTION TO ALL AIRBORNE OBJECTS
	void OnCollisionEnter2D(Collision2D coll)
	{
		Collide(coll.collider);
	}

	void OnTriggerEnter2D(Collider2D hit)
	{
		Collide(hit);
	}

	private void Collide(Collider2D hit)
	{
		if(hit.CompareTag("CodeIgnore"))
		{
			return;
		}

		Player playerHit = hit.GetComponentInParent<Player>();
		// Only the player's collider named "Body" counts. Other player colliders never bounce or
		// break this object.
		if(playerHit != null && hit.name.Equals("Body"))
		{
			// If this is not an attacker, then there must be some other way of bouncing the player
			// or, this object may only be triggered by attacks
			switch(bounceReactionTrigger)
			{
				case BounceReactionTriggers.OnAttack:
				{
					if(playerHit.IsAttacking) // THIS IS THE ONLY PLACE THIS SHOULD HAPPEN
					{
						Bounce(playerHit);
					}
					break;
				}
				// An idle player bounces. An attacking player gets no bounce and instead breaks
				// this object, but only if it has a BreakableProperty.
				case BounceReactionTriggers.OnIdleContact:
				{
					if(!playerHit.IsAttacking)
					{
						Bounce(playerHit);
					}
					else
					{
						BreakableProperty breakable = GetComponent<BreakableProperty>();
						if(breakable != null)
						{
							breakable.Break(playerHit);
						}
					}
					break;
				}
				case BounceReactionTriggers.All:
				default:
				{
					Bounce(playerHit);
					break;
				}
			}
		}
	}

	private void Bounce(Player player)
	{
		player.Bounce();

		// The Animator is optional. The player's bounce above happens even when none is found.
		Animator anim = UtilityManager.GetComponentAll<Animator>(gameObject);
		if(anim != null)
		{
			anim.SetTrigger("Bounce");
		}
	}

	#endregion
}

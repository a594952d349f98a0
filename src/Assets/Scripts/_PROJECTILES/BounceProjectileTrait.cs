/*
 * Reflects a screen-bouncing projectile horizontally when it touches the player, a CavernEnemy or
 * a Wall-tagged collider, and shoves the player sideways on contact. It reads and writes
 * ShotDirection on the sibling ProjectileScreenBounceTrait, which must exist when Awake runs.
 */
using UnityEngine;

public class BounceProjectileTrait : MonoBehaviour
{
	public delegate void PushHit();
	public static event PushHit OnPushHit;

	private ProjectileScreenBounceTrait projectile;
	private Animator anim;

	private Vector3 dir;

	void Awake()
	{
		projectile = GetComponent<ProjectileScreenBounceTrait>();
		anim = GetComponent<Animator>();
	}

	void OnEnable()
	{
		dir = projectile.ShotDirection;
	}

	void OnTriggerEnter2D(Collider2D hit)
	{
		if(hit.CompareTag("CodeIgnore"))
		{
			return;
		}

		Player player = hit.GetComponentInParent<Player>();
		CavernEnemy enemy = hit.GetComponentInParent<CavernEnemy>();

		if(player != null || enemy != null || hit.CompareTag("Wall"))
		{
			if(player != null)
			{
				//Push the player aside
				if(OnPushHit != null)
				{
					OnPushHit();
				}

				// Push(false) when the player is to the right of the projectile, Push(true) when
				// level with it or to its left.
				if(hit.transform.position.x > transform.position.x)
				{
					player.Push(false);
				}
				else
				{
					player.Push(true);
				}
			}
			

			dir = projectile.ShotDirection;
			dir.x *= -1f;

			anim.SetTrigger("Bounce");

			projectile.ShotDirection = dir;
		}
	}
}

using UnityEngine;
using System.Collections.Generic;

public class DamagingTrait : MonoBehaviour {
	
	public delegate void BuddyHit();
	public static event BuddyHit OnBuddyHit;
	
	public delegate void AttackTypeHit(string tag);
	public static event AttackTypeHit OnAttackTypeHit;
	
	public Collider2D collide;
	[SerializeField]
	private bool damagesPlayer = true;
	public bool BuddyDamage {
		get { return buddyDamage; }
	}
	[SerializeField]
	[Tooltip("Indicates the object can't be boosted through.")]
	private bool lethal;
	[SerializeField]
	private bool damagesEnemies;
	public bool DamagesEnemies {
		get { return damagesEnemies; }
		set { damagesEnemies = value;}
	}
	[SerializeField]
	private bool buddyDamage;
	public bool DamagesPlayer {
		get { return damagesPlayer; }
	}
	[SerializeField]
	private bool breaksBreakables = true;
	public bool isBuddyShot;
	[SerializeField]
	private DamageDirection hitDir;
	public string damageTraitName;
	public bool breakOnOtherDamageTraits = true;
	public bool bubbleUpDamage = true;
	
	private List<GameObject> ignoreObjs;
	
	[SerializeField]
	private GameObject bubbleUpDamageObj;

	public enum DamageDirection : int {
		Unspecified = 0,
		HitDown = 1,
		HitUp = 2,
	}
	
	void Awake () {
		if (collide == null) {
			collide = GetComponentInChildren<Collider2D>();
		}
    }

    public void RegisterAsIgnored(GameObject obj) {
    	if (ignoreObjs == null) {
    		ignoreObjs = new List<GameObject>();
    	}
    	ignoreObjs.Add(obj);
    	return;
    }
    
    /// <summary>
    /// Guards run in this order: the CodeIgnore tag, the same root as this object, player attacks,
    /// then roots registered through RegisterAsIgnored.
    /// </summary>
    void OnTriggerEnter2D( Collider2D hit ) {
    	if (hit.CompareTag("CodeIgnore")) {
    		return;
    	}
    	
    	if (hit.transform.root == transform.root) {
    		return;
    	}
    	
    	if (hit.CompareTag("PlayerAttack")) {
			return;
		}
		
    	if (ignoreObjs != null && ignoreObjs.Contains(hit.transform.root.gameObject)) {
    		return;
    	}
    	
    	// Looked up on the hit before the player check. The final break below uses this value,
    	// because the player branch always returns.
    	BreakableProperty breakable = hit.GetComponentInParent<BreakableProperty>();
    	
    	if (damagesPlayer) {
            var player = hit.GetComponentInParent<Player>();
            if (player != null) {
                // If we're not lethal yet the player is attacking then let it hit without dealing damage.
                if (!lethal && player.IsAttacking) {
                    // Only pass.
                }
                // Player is invincible
                else if (player.IsInvincible && GetComponent<LavaTrait>() == null) {
                    player.Evade(this);
                }
                else {
                    // An object with LavaTrait reaches here even against an invincible player, and
                    // clears invincibility before the hit.
                    player.IsInvincible = false;
                    if (OnAttackTypeHit != null) {
                        OnAttackTypeHit(damageTraitName);
                    }
                    player.Hit(collide, hitDir);
                    breakable = GetComponent<BreakableProperty>();

                    // break this object, but only if it doesn't require an attack to break
                    if (breakable != null) {
                        if (!breakable.requireAttack && breaksBreakables){
                            breakable.Break();
                        }
                    }
                }

                // With damagesPlayer set, any contact with a player ends here and never takes the
                // enemy or breakable paths.
                return;
            }
        }

        if (damagesEnemies) {
            CavernEnemy enemy;
            // Only look up the hierarchy when bubbling up damage or when hitting an enemy body
            if (!bubbleUpDamage && !hit.CompareTag("EnemyBody")) {
                enemy = hit.GetComponent<CavernEnemy>();
            } else {
                enemy = hit.GetComponentInParent<CavernEnemy>();
            }
			
			if (enemy != null) {

				//sets up kill damage as player only
				if (enemy.GetComponent<KillableTrait>() && enemy.GetComponent<KillableTrait>().playerKillOnly && !isBuddyShot) {
					
					//if it's not a buddy shot and no player object
					if (!GetComponentInParent<Player>()) {
						// Enemies with playerKillOnly take no damage unless this is a buddy shot
						// or sits under a Player.
						return;
					}
				}

				if (!enemy.Invincible) {
					// If this and other hit are lasers, skip the exceptions below
					if (this.GetComponentInParent<TilingLaserTrait>() && hit.GetComponentInParent<TilingLaserTrait>()) {
					}
					// If the hit wasn't from a buddy, some exceptions
					else if (!isBuddyShot) {
						// Can't hit with a damaging or stunning object
						if (hit.GetComponent<DamagingTrait>() != null || hit.GetComponent<StunningProperty>() != null) {
							return;
						}
					}
					
					//if the hit object has a damaging trait that doesn't bubble up damage and isn't an enemy, exit.
					if (hit.GetComponent<DamagingTrait>() != null && !hit.GetComponent<DamagingTrait>().bubbleUpDamage && !hit.GetComponent<CavernEnemy>()) {
						return;
					}
					
					//if the hit object's damaging trait bubbles up damage, spawn the bubble up object at its position
					if (hit.GetComponent<DamagingTrait>() != null && hit.GetComponent<DamagingTrait>().bubbleUpDamage && !hit.GetComponent<CavernEnemy>() && bubbleUpDamageObj != null) {
						Instantiate(bubbleUpDamageObj, hit.transform.position, Quaternion.identity);
					}

					if (OnAttackTypeHit != null) {
						OnAttackTypeHit(damageTraitName);
					}
					// Each qualifying contact deals exactly 1 damage, and buddyDamage is passed
					// through.
					enemy.DealDamage(1, buddyDamage);
					
					if (isBuddyShot){
						//tell the player the attack was successful
						UtilityManager.GetPlayer().AttackSuccessful(transform);
					}
					
					// Breaks this object after it damages an enemy, when it has a
					// BreakableProperty.
					if (breakOnOtherDamageTraits && GetComponent<BreakableProperty>()) {
                        GetComponent<BreakableProperty>().Break();
					}
				}

                // If we've hit the enemy with a buddy and killed them, notify the player
                if (enemy.Health <= 0 && buddyDamage && OnBuddyHit != null) {
                    OnBuddyHit();
                }

                return;
            }
        }

        // break the colliding object, if so desired
        if (breaksBreakables && breakable != null) {
			// Reached only when neither a player nor an enemy was handled above.
			breakable.Break(null, this);
		}
    }
}

/*
 * Deals one damage to the parent CavernEnemy when an attacking player's collider enters, skipping
 * roots registered as ignored. The player is told the attack succeeded before the boostOnly check,
 * so with boostOnly a hit from other player colliders still counts as a success but deals no
 * damage.
 */
using UnityEngine;
using System.Collections.Generic;

public class KillableTrait : MonoBehaviour {
	
	public bool boostOnly;
	public bool playerKillOnly;
	
	private List<GameObject> ignoreObjs;
	
	public void RegisterAsIgnored(GameObject obj) {
    	if (ignoreObjs == null) {
    		ignoreObjs = new List<GameObject>();
    	}
    	ignoreObjs.Add(obj);
    	return;
    }

    void OnTriggerEnter2D( Collider2D hit ) {
    	if (ignoreObjs != null && ignoreObjs.Contains(hit.transform.root.gameObject)) {
    		return;
    	}
		
		var player = hit.GetComponentInParent<Player>();
		if (player != null && player.IsAttacking) {
			player.AttackSuccessful(transform);

			if (boostOnly && !hit.CompareTag("Player") && !hit.CompareTag("PlayerWrapper")) {
				return;
			}
			
			if (GetComponentInParent<CavernEnemy>()) {
				GetComponentInParent<CavernEnemy>().DealDamage(1, true);
			}
		}
	}
}

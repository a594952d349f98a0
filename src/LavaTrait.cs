/*
 * Raises static events on lava entry: one for colliders tagged Player or PlayerWrapper, and one
 * carrying any CavernEnemy above the collider; a single hit can raise both.
 */
using UnityEngine;

public class LavaTrait : MonoBehaviour {
	public delegate void LavaEntered();
	public static event LavaEntered OnLavaEntered;
	public delegate void LavaEnteredEnemy(CavernEnemy enemy);
	public static event LavaEnteredEnemy OnLavaEnteredEnemy;

	void OnTriggerEnter2D( Collider2D hit ) {
		if (hit.CompareTag("Player") || hit.CompareTag("PlayerWrapper")) {
			if(OnLavaEntered != null) {
				OnLavaEntered();
			}
		}
		var bug = hit.GetComponentInParent<CavernEnemy>();
		if(bug && OnLavaEnteredEnemy != null)
			OnLavaEnteredEnemy(bug);
	}
}

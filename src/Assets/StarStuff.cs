/*
 * Collectible that reacts to a trigger collider tagged Player or PlayerWrapper. It raises the
 * static OnStarStuffHit event, stops its iTween when MagneticPersonality is equipped, then
 * deactivates itself.
 */
using UnityEngine;

public class StarStuff : MonoBehaviour {

    public delegate void StarStuffHit();
    public static event StarStuffHit OnStarStuffHit;

    // Use this for initialization
    void Start() {
        gameObject.GetComponentInChildren<ParticleSystem>().renderer.sortingLayerName = "Collectibles";
    }

    void OnTriggerEnter2D(Collider2D hit) {
        if (hit.CompareTag("PlayerWrapper") || hit.CompareTag("Player")) {
            OnStarStuffHit();
			
            if(UtilityManager.GetPlayer().EquippedMod == Stash_ModName.MagneticPersonality){
                iTween.Stop(gameObject,true);
            }
			
            gameObject.SetActive(false);
        }
    }
}

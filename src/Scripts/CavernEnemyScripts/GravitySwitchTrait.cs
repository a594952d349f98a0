/*
 * Flips gravity when the player passes through. An active laser's collider is ignored, and only
 * colliders whose direct parent holds Player raise OnGravityFlip, trigger the camera flip (also
 * resetting y when resetYPos is set) and play the switch sound.
 */
using UnityEngine;

public class GravitySwitchTrait : MonoBehaviour {
	
	public delegate void GravityFlip();
	public static event GravityFlip OnGravityFlip;
	
	public SpriteRenderer rend;
	public bool resetYPos;

	void OnTriggerEnter2D( Collider2D hit ) {
		TilingLaserTrait lase = hit.GetComponentInParent<TilingLaserTrait>();

		if (lase && lase.gameObject.activeInHierarchy) {
			return;
		}
		
		if (hit.transform.parent != null) {
			var player = hit.transform.parent.GetComponent<Player>();
			if (player != null) {
				if (OnGravityFlip != null) {
					OnGravityFlip();
				}
                if (resetYPos) {
                    UtilityManager.GetCamera().TriggerCameraFlip(false, true);
                } else {
                    UtilityManager.GetCamera().TriggerCameraFlip(false, false);
                }
				AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.GravitySwitch);
			}
		}
	}
}

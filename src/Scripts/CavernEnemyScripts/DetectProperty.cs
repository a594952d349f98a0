/*
 * Watches for the player or any live enemy coming within _detectDistance while above this object.
 * The first match sets triggered and schedules reactionEffect after _detectDelay; that method
 * notifies the owner enemy, nudges speeds and can play a Break animation. OnEnable clears
 * triggered, so a re-enabled object can detect again.
 */
using UnityEngine;

public class DetectProperty : MonoBehaviour {

	[SerializeField]
	private BoxCollider2D hitbox;
	
	private CavernEnemy owner;
	private Player target;
	private Animator anim;
    [SerializeField]
    private float _detectDistance = 5f;
	[SerializeField]
	private float _detectDelay = 0.5f;
	
	private bool playerDetected;
	
	private BaseMovementTrait mobility;
	[SerializeField]
	private bool onDetect_slowdownActive;
	[SerializeField]
	private float speedChangeX;
	[SerializeField]
	private float speedChangeY;
	[SerializeField]
	private float reactionDelay;
	
	private BreakableProperty fragility;
	[SerializeField]
	private bool OnDetect_breakActive;
	
	[SerializeField]
	private ParticleSystem onDetect_particles;
	
	private Transform tr;
	
	private bool triggered;

	void OnEnable () {
		triggered = false;
	}

    void Awake () {
		// The serialized hitbox is replaced by the result of this lookup.
		hitbox = UtilityManager.GetComponentAll<BoxCollider2D>(gameObject);
		owner = UtilityManager.GetComponentAll<CavernEnemy>(gameObject);
		anim = UtilityManager.GetComponentAll<Animator>(gameObject);
		mobility = UtilityManager.GetComponentAll<BaseMovementTrait>(gameObject);
		tr = transform;
	}
	
	void Start() {
        target = UtilityManager.GetPlayer();
    }
	
	void Update() {
        //if has already triggered, skip
		if (triggered) {
			return;
		}
		
		// Check the player first; only react when it is in range and above this object
		if (Vector3.Distance(target.Wrapper.position, tr.position) < _detectDistance && target.Wrapper.position.y > tr.position.y) {
			triggered = true;
			Debug.LogError("DETECT 1");
			Debug.DrawLine(target.Wrapper.position, tr.position, Color.green, 3f);
			// Invoke finds reactionEffect by name, so renaming that method breaks detection
			// without a compile error.
			Invoke("reactionEffect", _detectDelay);
		} else {
			Debug.DrawLine(target.Wrapper.position, tr.position, Color.red);
		}

        //get the list of active enemies on stage
		for (int iter = 0; !triggered && iter < EnemyManager.ActiveEnemiesList.Count; iter++) {
			CavernEnemy enemy = EnemyManager.ActiveEnemiesList[iter];
			if (enemy != null) {
                //if enemy is alive and within the detection distance of this object
                if (enemy.IsAlive && Vector3.Distance(enemy.Wrapper.position, tr.position) < _detectDistance) {
                    //only react when the enemy is above this object
                    if (enemy.Wrapper.position.y > tr.position.y) {
                        triggered = true;

                        Debug.LogError("DETECT 2");
                        Debug.DrawLine(enemy.Wrapper.position, tr.position, Color.green, 3f);
                        Invoke("reactionEffect", _detectDelay);
                    }
                } else {
                    Debug.DrawLine(enemy.Wrapper.position, tr.position, Color.red);
                }
            }
		}
	}
	
	
	//notifies the owner that the player was sighted and applies the configured detection effects
	private void reactionEffect() {
		if (owner != null) {
			owner.PlayerSighted();
		}
		
		if (onDetect_slowdownActive) {
			if (mobility != null) {
				// Speed changes are added to the current target speed, so (0, -3) with
				// speedChangeY 1 becomes (0, -2), whereas a ProjectileTrait velocity is set to
				// speedChangeY outright.
				mobility.TargetSpeed = new Vector2(mobility.TargetSpeed.x + speedChangeX, mobility.TargetSpeed.y + speedChangeY);
			}
			
			ProjectileTrait movement = GetComponent<ProjectileTrait>();
			if (movement != null) {
				movement.Velocity = speedChangeY;
			}
			ProjectileScreenTrait screenTraitMovement = GetComponent<ProjectileScreenTrait>();
			if (screenTraitMovement != null) {
				screenTraitMovement.speedOverride = true;
			}
		}
		
		if (OnDetect_breakActive && anim != null) {
			anim.SetTrigger("Break");
		}
		
		playerDetected = true;
	}
	
	
	/// <summary>
	/// Stopping before Play restarts the particles from the beginning even if they are still
	/// running.
	/// </summary>
	public void TriggerDetectionParticle() {
		if (onDetect_particles != null) {
			onDetect_particles.Stop();
			onDetect_particles.Play();
		}
	}
}

/*
 * Teleports IPortable units between a linked pair of portals. Init puts a sphere portal on a
 * random open lane and spawns its partner elsewhere in the row, while OverlayInit pins an overlay
 * portal to the row's left or right edge. On trigger entry the unit is moved to the partner and
 * recorded in both portals' exitedUnits, so arrival doesn't send it back. Flashes come from a
 * static pool, and OnPortalSwitch is raised.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PortalTrait : MonoBehaviour {
    public delegate void PortalSwitch();
	public static event PortalSwitch OnPortalSwitch;

    public enum PortalType: int {
		Sphere = 0,
		Overlay = 1,
	}

    /** Property that tracks what sort of portal this is. */
    public PortalType type;
	/** Property that tracks what lane this portal is on. */
	public int lane;
	/** Property that holds the collider portion of the portal. */
	public Collider2D trigger;
	/** Property that holds the linked portal of this portal. */
	public PortalTrait pairedPortal;
	
	/// <summary>
	/// Units that have just passed through this pair; each teleport adds the unit to both portals'
	/// lists so the destination ignores it. Overlay entries are removed a frame later, and sphere
	/// entries stay until OnDisable clears the list.
	/// </summary>
	public List<IPortable> exitedUnits = new List<IPortable>();
	/** Property that holds the particle system that should be tinted in the Unity editor, for the colors of the portals. */
	public ParticleSystem particle;
	public Animator anim;
	
	private static List<ParticleSystem> portalBlasts;
    [SerializeField]
    private ParticleSystem blastPrefab;
	
	public int adjust = 2;

    /// <summary>
    /// Each time any portal is enabled, the shared list is emptied and replaced, so flashes pooled
    /// earlier are no longer reused and fresh ones get instantiated.
    /// </summary>
    void OnEnable() {
		if (portalBlasts != null) {
			portalBlasts.Clear();
		}
        portalBlasts = new List<ParticleSystem>();
    }
	
	/// <summary>
	/// Tears the pair down together: the partner is disabled, the link is dropped and the exit list
	/// is emptied for reuse.
	/// </summary>
	void OnDisable() {
		exitedUnits.Clear();
		if (pairedPortal != null) {
			pairedPortal.gameObject.SetActive(false);
			pairedPortal = null;
		}
	}
	
	public void Init(LevelRow row, CavernObstacle generator) {
		// Pick the lane, excluding the outer slots
		var openSlots = new List<int>(row.OpenSlots(false));
		// Loki_Space rows drop two slots from each end and need more than four to leave any; for
		// example slots 0 to 6 shrink to 2, 3 and 4.
		if (row.Level.CurrentBiome.biomeType == BiomeType.Loki_Space) {
			if (openSlots.Count <= 4) {
				gameObject.SetActive(false);
				return;
			}
			openSlots.RemoveAt(openSlots.Count-1);
			openSlots.RemoveAt(openSlots.Count-1);
            openSlots.RemoveAt(0);
			openSlots.RemoveAt(0);
		}
		lane = openSlots[UtilityManager.rand.Next(openSlots.Count)];
		
		transform.position = row.RowBlockCors[lane];
		 // Remove this slot and all adjacent
		openSlots.Remove(lane);
		// Remove works by value, so these lines drop the chosen lane and its neighbouring lane
		// numbers if present; for example lane 3 from [1,2,3,4,5] leaves [1,5], which keeps the
		// partner at least two lanes away.
		openSlots.Remove(lane - 1);
		openSlots.Remove(lane + 1);
		
		if (openSlots.Count == 0) {
			gameObject.SetActive(false);
		} else {
			int pairIndex = openSlots[UtilityManager.rand.Next(openSlots.Count)];
			// Spawn portal pair
			var pair = ObstacleManager.SpawnObstacle(name, row.RowBlockCors[pairIndex], generator.obstaclePrefab, true);
			// The spawned copy is linked back to this portal and given the chosen lane, which the
			// teleport hands on to the unit.
			pairedPortal = pair.GetComponent<PortalTrait>();
			pairedPortal.pairedPortal = this;
			pairedPortal.lane = pairIndex;
		}
	}
	
	private bool onLeft;
	public bool OnLeft {
		get { return onLeft; }
	}
	
	/// <summary>
	/// The left portal sits on LeftLaneExtent and the right one on the row's last lane (extent 2
	/// with 5 lanes gives lane 6), rotated 180 degrees; y follows the camera. Only this side's link
	/// is set.
	/// </summary>
	public void OverlayInit(LevelRow row, bool _onLeft, PortalTrait pair) {
		onLeft = _onLeft;
		if (onLeft) {
			transform.position = new Vector3(BaseLevelManager.CalculatedLane(row.LeftLaneExtent),
				UtilityManager.GetCamera().transform.position.y,
				1);
			lane = row.LeftLaneExtent;
		} else {
			transform.position = new Vector3(BaseLevelManager.CalculatedLane(row.LeftLaneExtent + row.Level.totalLanes - 1),
				UtilityManager.GetCamera().transform.position.y,
				1);
			transform.rotation = Quaternion.Euler(0, 0, 180);
			lane = row.LeftLaneExtent + row.Level.totalLanes - 1;
		}
		
		pairedPortal = pair;
	}

    void OnCollisionEnter2D(Collision2D coll) {
        OnTriggerEnter2D(coll.collider);
    }

    void OnTriggerEnter2D( Collider2D hit ) {
		if (hit.CompareTag("PlayerAttack")) {
			return;
		}
		
		var target = hit.GetComponentInParent(typeof(IPortable)) as IPortable;
		if (target != null && !target.IgnoreTeleport) {

            // A unit still flagged from its last teleport has the flag cleared and this contact
            // skipped, so its first portal touch after arriving is consumed; tiling lasers keep
            // the flag.
            if (target.Teleported) {
                // important for fallers, being unable to utilize same portal appropriately
                if (!hit.GetComponentInParent<TilingLaserTrait>()) {
                    target.Teleported = false;
                }
                return;
            }
            
            //box-space portal
            if (type == PortalType.Sphere) {
                // The unit is skipped while either portal still lists it, which stops the
                // destination portal from bouncing it straight back.
                if (exitedUnits.Contains(target) || pairedPortal.exitedUnits.Contains(target)) {
                    return;
                }
                
                target.Teleported = true;
                exitedUnits.Add(target);
                pairedPortal.exitedUnits.Add(target);

                SpawnFlash(transform.position);
                SpawnFlash(pairedPortal.transform.position);

                target.Teleport(pairedPortal.transform.position, pairedPortal.lane, true, false);

                if (OnPortalSwitch != null) {
                    OnPortalSwitch();
                }

                var portalSound = AudioHelper.CreatePlayAudioObject_Mod(MyAudioManager.instance.BlackholeTeleporter);
                portalSound.transform.parent = transform;
                portalSound.transform.localPosition = Vector3.zero;
                return;
            }
            
            //==================================,
            //  All code below is overlay portal,
            //----------------------------------'
            if (exitedUnits.Contains(target) || pairedPortal.exitedUnits.Contains(target)) {
                return;
            }
            
            var asteroid = hit.GetComponentInParent<TeleportAsteroid>();
            //if target hit isn't the asteroid...
            if (asteroid != null && hit.gameObject != asteroid.asteroidC.gameObject) {
                return;
            }

            SpawnFlash(new Vector3(transform.position.x, hit.transform.position.y, 1));
            SpawnFlash(new Vector3(pairedPortal.transform.position.x, hit.transform.position.y, 1));
            anim.SetTrigger("Active");
            pairedPortal.anim.SetTrigger("Active");

            if (asteroid == null) {
                exitedUnits.Add(target);
                pairedPortal.exitedUnits.Add(target);

                target.Teleported = true;
                // Ordinary units leave at the partner's x but keep their current y; for example a
                // hit at y 12 exits at (partner x, 12, 1).
                target.Teleport(new Vector3(pairedPortal.transform.position.x, hit.transform.position.y, 1),
                pairedPortal.lane, false, false);
                if (OnPortalSwitch != null) {
                    OnPortalSwitch();
                }
                var acSound = AudioHelper.CreatePlayAudioObject_Mod(MyAudioManager.instance.BlackholeTeleporter);
                acSound.transform.parent = transform;
                acSound.transform.localPosition = Vector3.zero;
            }
            else if (hit.gameObject == asteroid.asteroidC.gameObject) {
                float exitX = pairedPortal.transform.position.x + adjust;

                if (exitX < UtilityManager.GetPlayer().Wrapper.position.x) {
                    exitX = pairedPortal.transform.position.x - adjust;
                }

                // The asteroid core is teleported to this portal's own x with onLeft passed along,
                // and it is neither flagged Teleported nor added to the exit lists.
                target.Teleport(new Vector3(transform.position.x, hit.transform.position.y, 1),
                pairedPortal.lane, false, onLeft);

                if (OnPortalSwitch != null) {
                    OnPortalSwitch();
                }
            }
            // Runs for both overlay cases; the unit is removed from the exit lists on the next
            // frame.
            StartCoroutine(OverlayPortCleanup(target));
        }
    }
    
    void OnTriggerExit2D(Collider2D hit) {
        var asteroid = hit.GetComponentInParent<TeleportAsteroid>();
        if (asteroid != null && hit.gameObject == asteroid.asteroidC.gameObject) {
            asteroid.TeleportExit();
        }

        var laser = hit.GetComponentInParent<TilingLaserTrait>();
        if (laser != null) {
            laser.TeleportExit();
        }
    }

    /// <summary>
    /// Yielding null waits one frame, so overlay units are blocked from re-entering only during the
    /// frame of their teleport.
    /// </summary>
    IEnumerator OverlayPortCleanup(IPortable portable) {
        yield return null;
        exitedUnits.Remove(portable);
        pairedPortal.exitedUnits.Remove(portable);
    }

    IEnumerator ColorizeTarget(SpriteRenderer rend)
    {
        Color col = new Color(1, 0, 1, 1);
        while (col.g < 1)
        {
            col.g += 0.05f * Time.deltaTime;
            rend.color = col;
            yield return null;
        }

        rend.color = Color.white;
    }

    /// <summary>
    /// Reuses the first pooled system that is inactive or finished, otherwise instantiates one and
    /// adds it to the shared pool; the system is always reparented to the calling portal, even when
    /// it is placed on the partner.
    /// </summary>
    ParticleSystem SpawnFlash(Vector3 pos)
    {
        ParticleSystem systems = null;
        foreach (ParticleSystem ps in portalBlasts)
        {
            if (!ps.gameObject.activeInHierarchy || !ps.isPlaying)
            {
                systems = ps;
                break;
            }
        }

        if (systems == null)
        {
            systems = Instantiate(blastPrefab) as ParticleSystem;
            portalBlasts.Add(systems);
        }

        systems.transform.parent = transform;
        systems.transform.position = pos;

        systems.Play();
        return systems;
    }
}

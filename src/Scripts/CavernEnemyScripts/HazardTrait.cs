/*
 * Water-style hazard zone sized by Init. When the player enters or exits, it reports the hazard
 * type to the player and spawns a splash from a static pool, plus a sound. Other colliders notify
 * any CavernEnemy or AcquaticTransformationTrait above them. OnDisable replays exit handling for
 * colliders still inside the area.
 */
using UnityEngine;
using System.Collections.Generic;

public class HazardTrait : MonoBehaviour {
    private static List<GameObject> splashPool = new List<GameObject>();

    [SerializeField]
	private BiomeHazardType type;
    [SerializeField]
    private bool enemyOnly;
	
	/** The transform of the hazard */
    private Transform tr;
	//**number from room row's width
    private float width;
	public  float Width {
		get { return width; }
	}
	//**number from room row height
	private float height;
	public float Height {
		get { return height; }
	}
	
	private float offsetX;
	private float offsetY;
	
	public BiomeHazardType Type {
		get { return type; }
	}
	
	private BoxCollider2D triggerZone;
	//**function to set up width and height of the row room
	public void Init( float _width, float _height ) {
		tr = transform;
		width = _width;
		height = _height;
		// Requires Awake to have run first, because triggerZone is only fetched there; tr is set
		// only here.
		triggerZone.size = new Vector2(_width, _height);
	}
	
	void Awake () {
		triggerZone = GetComponent<BoxCollider2D>();
		if (splashPool == null) {
			splashPool = new List<GameObject>();
		}
	}
	
	/** Runs the trigger handling for colliders overlapping the area, since disabling a collider doesn't fire any events */
	void OnDisable() {
		// Position minus (-w/2, -h/2) is the top-right corner and the next line gives the
		// bottom-left; OverlapAreaAll takes any two opposite corners, so a 10 by 4 zone at the
		// origin spans (5, 2) to (-5, -2).
		Vector3 bottomLeftOfArea = (transform.position - new Vector3(-(width / 2), -(height / 2)));
		Vector3 topRightOfArea = (transform.position - new Vector3((width / 2), (height / 2)));
		Collider2D[] cols = Physics2D.OverlapAreaAll(bottomLeftOfArea, topRightOfArea);
		foreach (Collider2D col in cols) {
			OnTriggerExit2D(col);
		}
        // disable splashes created by recent OnTriggerExit2D calls
        for (int iter = 0; iter < transform.childCount; ++iter) {
            Transform child = transform.GetChild(iter);
            // Walks backwards because unparenting removes each grandchild from the child list,
            // which would skip entries if the loop counted upward.
            for (int iterTwo = child.childCount - 1; iterTwo >= 0; --iterTwo) {
                child.GetChild(iterTwo).gameObject.SetActive(false);
                // remove parent for quick reset
                child.GetChild(iterTwo).parent = null;
            }
        }
    }

    /// <summary>
    /// Reuses the first inactive, non-destroyed pooled splash and activates it; otherwise loads a
    /// new one from Resources and adds it to the pool that every HazardTrait shares.
    /// </summary>
    GameObject SpawnSplash() {
        GameObject splash = null;
        foreach (GameObject go in splashPool)
        {
            if (go != null && !go.gameObject.activeInHierarchy)
            {
                splash = go;
                splash.SetActive(true);
                return splash;
            }
        }
        if (splash == null)
        {
            splash = Instantiate(Resources.Load("Dives/WaterEntrySpray")) as GameObject;
            splashPool.Add(splash);
        }
        return splash;
    }

    void OnTriggerEnter2D( Collider2D hit ) {
		var player = hit.GetComponentInParent<Player>();
		// With enemyOnly set, a player collider falls through to the else branch, which only acts
		// if a CavernEnemy or AcquaticTransformationTrait is also above it.
		if (player != null && !enemyOnly) {
			// Ignore lasers and damaging objects
			if (hit.GetComponentInParent<TilingLaserTrait>()) {
				return;
			}
			
			if (hit.GetComponent<DamagingTrait>()) {
				return;
			}

            player.OnWaterEnter(Type);
            
            var splash = SpawnSplash();
            // Entry splashes sit 2 units below the hit and are turned 270 degrees about x; exit
            // splashes sit 2 units above and are turned 90.
            splash.transform.position = hit.transform.position + new Vector3(0, -2, 0);
            splash.transform.rotation = Quaternion.Euler(270, 0, 0);
            var acSound = AudioHelper.CreatePlayAudioObject_Mod(MyAudioManager.instance.waterEnterExit);
            acSound.transform.position  = hit.transform.position; 
		} else {
			var enemy = hit.GetComponentInParent<CavernEnemy>();
			if (enemy != null) {
				enemy.OnWaterEnter();
			}
			
			var floater = hit.GetComponentInParent<AcquaticTransformationTrait>();
			if (floater != null) {
				floater.OnWaterEnter();
			}
		}
    }
    
    void OnTriggerExit2D( Collider2D hit ) {

        var player = hit.GetComponentInParent<Player>();
        if (player != null && !enemyOnly) {
            // Ignore lasers and damaging objects
            if (hit.GetComponentInParent<TilingLaserTrait>()) {
                return;
            }

            if (hit.GetComponent<DamagingTrait>()) {
                return;
            }

            player.OnWaterExit(Type);

            var splash = SpawnSplash();
            splash.transform.position = hit.transform.position + new Vector3(0, 2, 0);
            splash.transform.rotation = Quaternion.Euler(90, 0, 0);

            var acSound = AudioHelper.CreatePlayAudioObject_Mod(MyAudioManager.instance.waterEnterExit);
            acSound.transform.position = hit.transform.position;

        } else {
            var enemy = hit.GetComponentInParent<CavernEnemy>();
            if (enemy != null) {
                enemy.OnWaterExit();
            }

            var floater = hit.GetComponentInParent<AcquaticTransformationTrait>();
            if (floater != null) {
                floater.OnWaterExit();
            }
        }
    }
}

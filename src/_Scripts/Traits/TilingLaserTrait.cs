using UnityEngine;

/// <summary>
/// A variant of Lightning Laser Traits that is better suited for windows with PortalTraits.
/// </summary>
public class TilingLaserTrait : MonoBehaviour, IPortable
{
    /// <summary>
    /// Prefab for the laser head.
    /// </summary>
    public GameObject laserStart;
    /// <summary>
    /// Prefab for the full length of the laser.
    /// </summary>
    public GameObject laserMid;
    /// <summary>
    /// Prefab for the laser end.
    /// </summary>
    public GameObject laserEnd;
    /// <summary>
    /// The layer mask to use for raycasting - allows determining proper for the laser to terminate.
    /// </summary>
    public LayerMask targetedLayers;
    /// <summary>
    /// The layer to ignore - if this is set, it allows going around other surfaces in order to strike the player.
    /// </summary>
    public LayerMask ignoredLayer;

    /// <summary>
    /// Current size of the rendered visual of the laser.
    /// </summary>
    private float curWidth;
    /// <summary>
    /// World unit width of the sprite for the end of the laser.
    /// </summary>
    private float endSpriteWidth;
    /// <summary>
    /// World unit width of the sprite for the start of the laser.
    /// </summary>
    private float startSpriteWidth;

    /// <summary>
    /// Animator for the object.
    /// </summary>
    [SerializeField]
    private Animator anim;

    /// <summary>
    /// The duplicate of an existing TilingLaserTrait instance when a portal boundary is encountered.
    /// </summary>
    [SerializeField]
    private TilingLaserTrait portLaser;

    /// <summary>
    /// Instance of a TilingLaserTrait duplicate.
    /// </summary>
    private TilingLaserTrait portLaserInstance;

    /// <summary>
    /// If set to <c>true</c> the duplicate TilingLaserTrait instances should hide their starting portion. (never passes false on)
    /// </summary>
    private bool teleported;

    /// <summary>
    /// If set to <c>true</c> the object should not duplicate.
    /// </summary>
    private bool portalRoot;

    /// <summary>
    /// The maximum size an instance of a TilingLaser should extend to before stopping.
    /// </summary>
    public float maxLaserSize = 40f;
    /// <summary>
    /// Modifies the direction the lasers shoot from for identifying impact zones.
    /// </summary>
    public Vector2 laserDirection = Vector2.right;

    /// <summary>
    /// If set to <c>true</c> updates the laser to its maximum extension instantly.
    /// </summary>
    public bool instantExtend = true;

    /// <summary>
    /// Controls the rate at which a TilingLaserTrait extends.
    /// </summary>
    public float extendRate = 15f;

    /// <summary>
    /// If set to <c>true</c> this laser uses wall-crossing logic.
    /// </summary>
    public bool useWallTeleport = true;

    /// <summary>
    /// True if this object has been teleported.
    /// </summary>
    public bool Teleported
    {
        get { return teleported;  }
        set { teleported = value; }
    }

	public bool IgnoreTeleport
	{
		get{ return false; }
	}

    /// <summary>
    /// Helper property for Animator.
    /// </summary>
    public Animator Anim
    {
        get { return anim; }
    }

    /// <summary>
    /// Helper property for portLaserInstance.
    /// </summary>
    public TilingLaserTrait PortLaserInstance
    {
        get { return portLaserInstance; }
    }

    /// <summary>
    /// Resets this instance.
    /// </summary>
    public void Reset()
    {
        // Restores the middle collider to a unit box.
        laserMid.GetComponent<BoxCollider2D>().size = new Vector3(1f, 1f, 1f);
    }

    
    /// <summary>
    /// Remove the instance of a duplicate TilingLaserTrait.
    /// </summary>
    public void ClearPortLaser()
    {
        // Expects a duplicate to exist; Destroy removes it at the end of the frame.
        Destroy(portLaserInstance.gameObject);
		
        portLaserInstance = null;
    }

    /// <summary>
    /// Records the dimensions of the sprites into global values for use later.
    /// </summary>
    void Awake()
    {
        // The sprites' heights in world units are stored as their widths along the laser.
        endSpriteWidth = laserEnd.renderer.bounds.size.y;
        startSpriteWidth = laserStart.renderer.bounds.size.y;
    }

    /// <summary>
    /// Resets the values.
    /// </summary>
    void OnEnable()
    {
        curWidth = 0f;
    }

    /// <summary>
    /// Deactivates duplicates and fully resets properties.
    /// </summary>
    void OnDisable()
    {
        // The duplicate lives only as long as this laser stays enabled.
        if (portLaserInstance != null)
        {
            Destroy(portLaserInstance.gameObject);
        }
        portLaserInstance = null;
        teleported = false;
        portalRoot = false;
        curWidth = 0f;
        // Collapses the visuals to zero length so a re-enabled laser grows from its origin.
        laserMid.transform.localScale = new Vector3(laserMid.transform.localScale.x, curWidth - startSpriteWidth, laserMid.transform.localScale.z);
        laserMid.transform.localPosition = new Vector2(curWidth / 2f, 0f);
        laserEnd.transform.localPosition = new Vector2(curWidth, 0f);
    }

    /// <summary>
    /// Scales the laser using raycasting results.
    /// </summary>
    void Update()
    {
        // The ray direction is laserDirection rotated into world space.
        Vector2 origin = transform.TransformDirection(laserDirection);
        RaycastHit2D hit = Physics2D.Raycast(transform.position, origin, maxLaserSize, targetedLayers);

        float newLength = maxLaserSize;
        if (hit.transform != null)
        {
            // A portal hit stops the laser unless this is a duplicate; the root stops at anything
            // it hits, skipping the ignored-layer test.
            if (((hit.transform.GetComponent<PortalTrait>() && !teleported) || portalRoot))
            {
                // Length is measured to the hit object's position, not the hit point.
                newLength = Vector2.Distance(hit.transform.position, transform.position);
            }
            else if (hit.transform != laserMid.transform && (ignoredLayer.value & (1 << hit.transform.gameObject.layer)) == 0)
            {
                // Stops at other objects unless they are the middle piece or on an ignored layer.
                newLength = Vector2.Distance(hit.transform.position, transform.position);
            }
            else
            {
                //Hits itself
                newLength = maxLaserSize;
            }
        }

        if (instantExtend)
        {
            // The middle piece fills the length minus the start sprite: length 10 and start 2 give
            // scale 8, centred at 5, with the end at 10.
            laserMid.transform.localScale = new Vector3(laserMid.transform.localScale.x, newLength - startSpriteWidth, laserMid.transform.localScale.z);
            laserMid.transform.localPosition = new Vector2(newLength / 2f, 0f);
            laserEnd.transform.localPosition = new Vector2(newLength, 0f);
        }
        else
        {
            if (curWidth != newLength)
            {
                if (curWidth < newLength)
                {
                    // Grows at extendRate per second up to the target, so 15 reaches 30 in 2 s;
                    // shrinking is instant.
                    curWidth += extendRate * Time.deltaTime;
                    curWidth = Mathf.Min(curWidth, newLength);
                }
                else
                {
                    curWidth = newLength;
                }
            }

            laserMid.transform.localScale = new Vector3(laserMid.transform.localScale.x, curWidth - startSpriteWidth, laserMid.transform.localScale.z);
            laserMid.transform.localPosition = new Vector2(curWidth / 2f, 0f);
            laserEnd.transform.localPosition = new Vector2(curWidth, 0f);
        }


    }
	
	public void Teleport(Vector3 dest, int lane, bool spotTeleport = true, bool isLeft = false)
	{
        // Wall-crossing lasers always duplicate; others duplicate only on non-spot teleports.
        if (useWallTeleport || !spotTeleport)
        {
            // At most one duplicate exists at a time.
            if (portLaserInstance == null)
            {
                // The root is marked so its own ray stops at whatever it hits.
                teleported = true;
                portalRoot = true;
                portLaserInstance = Instantiate(portLaser) as TilingLaserTrait;
                portLaserInstance.transform.localScale = new Vector3(1f, 1f, 1f);
                // Marked teleported so the portal branch above does not apply to the duplicate.
                portLaserInstance.teleported = true;
                portLaserInstance.transform.position = dest;
                if (anim != null)
                {
                    // Only true states are copied; the duplicate never receives false for these
                    // flags.
                    if (anim.GetBool("Firing"))
                    {
                        portLaserInstance.anim.SetBool("Firing", true);
                    }
                    if (anim.GetBool("Prepping"))
                    {
                        portLaserInstance.anim.SetBool("Prepping", true);
                    }
                }
                // Colliders on the copy are switched on explicitly.
                Collider2D[] cols = portLaserInstance.GetComponentsInChildren<Collider2D>();
                foreach (Collider2D col in cols)
                {
                    col.enabled = true;
                }
            }
        }
	}
	
	public void TeleportExit()
	{
	}
}

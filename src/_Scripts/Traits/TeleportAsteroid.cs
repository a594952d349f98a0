using UnityEngine;
using System.Collections;

/// <summary>
/// A trait used on both asteroids as well as power up items for teleporting between lanes.
/// </summary>
public class TeleportAsteroid : MonoBehaviour, IPortable
{

    /// <summary>
    /// The transform responsible for rotating the asteroids.
    /// </summary>
    public Transform asteroidC;

    /// <summary>
    /// The asteroid on the left lane.
    /// </summary>
    public Transform mirrorAsteroidL;
    /// <summary>
    /// The asteroid on the right lane.
    /// </summary>
    public Transform mirrorAsteroidR;
    /// <summary>
    /// The animations used to emulate asteroids on neighboring lanes.
    /// </summary>
    public Animator[] animations;
    /// <summary>
    /// The amount used to rotate the asteroid.
    /// </summary>
    private float torque;
    /// <summary>
    /// The lower bound of random values used for torque.
    /// </summary>
    public float randomMin = -5f;
    /// <summary>
    /// The upper bound of random values used for torque.
    /// </summary>
    public float randomMax = 5f;

    /// <summary>
    /// Modifies the animation position. Sometimes needed to center on visual artifacts.
    /// </summary>
    [SerializeField]
    private int mainAdjust = 1;
    /// <summary>
    /// Modifies the animation position. Sometimes needed to center on visual artifacts.
    /// </summary>
    [SerializeField]
    private int pairedAdjust = 1;

    private bool teleported = false;
	
	public bool Teleported
	{
		get{ return teleported; }
		set{ teleported = value; }
	}
	
	public bool IgnoreTeleport
	{
		get{ return false; }
	}

    /// <summary>
    /// The fixed amount between adjacent lanes.
    /// </summary>
    private float mirrorDif
    {
        // Recomputed on every read from the current level's lane count.
        get { return BaseLevelManager.CalculatedLane(UtilityManager.GetLevel().totalLanes - 1); }
    }

    /// <summary>
    /// Sets up the trait when enabled by placing the main asteroid in the center, and setting the left and right
    /// asteroids by mirrorDif on their respective sides. Also sets the rotational variable for torque.
    /// </summary>
    void OnEnable()
    {
        asteroidC.localPosition = Vector3.zero;
        // The mirrors sit one lane gap to each side of the centred asteroid.
        mirrorAsteroidL.localPosition = new Vector3(-mirrorDif, 0f, 0f);
        mirrorAsteroidR.localPosition = new Vector3(mirrorDif, 0f, 0f);
        // Random spin direction; with symmetric bounds, the negation keeps the same range.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            torque = UnityEngine.Random.Range(randomMin, randomMax);
        }
        else
        {
            torque = -UnityEngine.Random.Range(randomMin, randomMax);
        }

        // Hides the lane animations 0.1 seconds after enabling.
        StartCoroutine(DelayedDeactivate());
    }

    /// <summary>
    /// Disables the adjacent asteroid animations.
    /// </summary>
    void OnDisable()
    {
        foreach (Animator anim in animations)
        {
            anim.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A deactivation event sequence that is delayed in hiding the adjacent asteroid animations.
    /// </summary>
    /// <returns>The deactivate.</returns>
    IEnumerator DelayedDeactivate()
    {
        yield return new WaitForSeconds(0.1f);
        foreach (Animator anim in animations)
        {
            anim.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Rotates the asteroids.
    /// </summary>
    // Update is called once per frame
    void Update()
    {
        // Spin is per frame, not per second, so the speed depends on frame rate.
        asteroidC.rotation = Quaternion.Euler(0f, 0f, asteroidC.rotation.eulerAngles.z + torque);
        mirrorAsteroidL.rotation = asteroidC.rotation;
        mirrorAsteroidR.rotation = asteroidC.rotation;

        // The animations are held upright while the asteroids spin.
        foreach (Animator anim in animations)
        {
            anim.transform.rotation = Quaternion.identity;
        }
    }
	
	public void Teleport(Vector3 dest, int newLane, bool spotTeleport = true, bool isLeft = false)
	{	
		// Needs at least two animations. Entering on the left with mirrorDif 6 and mainAdjust 1,
		// they sit at dest+1 and dest+5; otherwise they sit at dest-1 and dest-5.
		if (isLeft)
		{
			animations[0].transform.position = dest + new Vector3(mainAdjust, 0f, 0f);
			animations[1].transform.position = dest + new Vector3(mirrorDif - mainAdjust, 0f, 0f);
		}
		else
		{
			animations[0].transform.position = dest - new Vector3(mainAdjust, 0f, 0f);
			animations[1].transform.position = dest - new Vector3(mirrorDif - mainAdjust, 0f, 0f);
		}
		
		animations[0].gameObject.SetActive(true);
		animations[1].gameObject.SetActive(true);
	}
	
	public void TeleportExit()
	{
		foreach (Animator anim in animations)
        {
            anim.gameObject.SetActive(false);
        }
	}
}

using UnityEngine;
using System.Collections;

/// <summary>
/// A trait which disbands a game object after a duration.
/// </summary>
public class TimedDeactivateProperty : MonoBehaviour
{
    /// <summary>
    /// If set to <c>true</c> the min and max will be used to generate a random duration for the object to persist for.
    /// </summary>
    [SerializeField]
    private bool isRandom;
    /// <summary>
    /// The duration.
    /// </summary>
    [SerializeField]
    private float duration = 4;
    /// <summary>
    /// The minumum duration boundary. If not using a random duration, this property does nothing.
    /// </summary>
    [SerializeField]
    private float minDur = 1;
    /// <summary>
    /// The max duration boundary. If not using a random duration, this property does nothing.
    /// </summary>
    [SerializeField]
    private float maxDur = 3;

    /// <summary>
    /// On enable restarts the countdown for deactivation.
    /// </summary>
    public void OnEnable()
    {
        // Name-based start lets StopCoroutine by name work; stopping first keeps a re-enable from
        // running two countdowns.
        StopCoroutine("SelfDestruct");
        StartCoroutine("SelfDestruct");
    }

    /// <summary>
    /// On disable stops the countdown for deactivation.
    /// </summary>
    public void OnDisable()
    {
        StopCoroutine("SelfDestruct");
    }

    /// <summary>
    /// Coroutine for the countdown to deactivation. Will set it to break if the object has an appropriate
    /// BreakableProperty. Otherwise it will simply disable the object.
    /// </summary>
    public IEnumerator SelfDestruct()
    {
        if (isRandom)
        {
            // The random duration overwrites duration; the defaults give 1 to 3 seconds.
            duration = UnityEngine.Random.Range(minDur, maxDur);
        }
        yield return new WaitForSeconds(duration);
        var breaker = GetComponent<BreakableProperty>();
        // Breakable objects are handed to Break instead of being deactivated directly.
        if (breaker != null)
        {
            breaker.Break(null, null);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}

using UnityEngine;

/// <summary>
/// Holds the shake range for an object along its horizontal axis.
/// </summary>
public class ShakingTrait : MonoBehaviour
{
    private Transform tr;
    [SerializeField]
    private float shakeXMin;
    [SerializeField]
    private float shakeXMax;

    private void Awake()
    {
        // Caches the transform once so it is not looked up repeatedly.
        tr = transform;
    }

    // Update is called once per frame
    void Update()
    {

    }
}

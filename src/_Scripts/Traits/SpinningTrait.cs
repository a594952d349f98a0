using UnityEngine;

/// <summary>
/// Rotates an object along the Z axis.
/// </summary>
public class SpinningTrait : MonoBehaviour
{
    private Rigidbody2D rigid;
    /// <summary>
    /// Increments to be used with rotating the object.
    /// </summary>
    public float torque;
    /// <summary>
    /// If set to <c>true</c> will select a random pair of values between RandomMin and RandomMax to use for directional
    /// rotation. Will always select the same absolute value for both directions.
    /// </summary>
    public bool randomSpin;
    public bool selectMax;
    /// <summary>
    /// The lower bound of random values used for torque.
    /// </summary>
    public float randomMin = -5f;
    /// <summary>
    /// The upper bound of random values used for torque.
    /// </summary>
    public float randomMax = 5f;
    public bool isLocal;

    void Awake()
    {
        rigid = GetComponent<Rigidbody2D>();
    }

    void OnEnable()
    {
	    if (randomSpin)
	    {
		    // A coin flip picks a positive or a negated draw.
		    if (UnityEngine.Random.Range(0, 2) == 0)
		    {
			    // selectMax takes the exact bound instead of a random value: randomMax on one
			    // side, randomMin on the other.
			    if (selectMax)
			    {
				    torque = randomMax;
			    }
			    else
			    {
				    torque = UnityEngine.Random.Range(randomMin, randomMax);
			    }
		    }
		    else
		    {
			    if (selectMax)
			    {
				    torque = randomMin;
			    }
			    else
			    {
				    // With symmetric bounds like -5..5, the negation does not change the range.
				    torque = -UnityEngine.Random.Range(randomMin, randomMax);
			    }
		    }
	    }
    }

    void FixedUpdate()
    {
        // Torque is degrees per physics step, not per second: 5 at 50 steps per second is 250
        // degrees per second.
        if (torque != 0f)
	    {
	        if (rigid != null)
	        {
	            rigid.MoveRotation(rigid.rotation + torque);
	        }
	        else if (isLocal)
	        {
	            transform.localRotation = Quaternion.Euler(0f, 0f, transform.localRotation.eulerAngles.z + torque);
	        }
	        else
	        {
	            transform.rotation = Quaternion.Euler(0f, 0f, transform.rotation.eulerAngles.z + torque);
	        }
	    }
    }
}

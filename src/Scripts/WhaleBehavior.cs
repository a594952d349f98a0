using UnityEngine;

// The whale of the huff-and-puff event: its breath speeds up or slows down what it blows on.
public class WhaleBehavior : MonoBehaviour {

	[HideInInspector]
	public Transform tr;

	void Awake () {
		tr = transform;
	}

	public void ApplyBlowEffect (BlowEffectType type) {
		foreach (Object b in FindObjectsOfType(typeof(MonoBehaviour))) {
			IBlowable blowable = b as IBlowable;
			if (blowable != null) {
				blowable.SetBlowEffect(type);
			}
		}
	}
}

/*
 * Finds the StandaloneInputModule on this object at start and stores it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemPlatformOverride : MonoBehaviour {
	private StandaloneInputModule module;
	// Use this for initialization
	void Start () {
		module = GetComponent<StandaloneInputModule>();
	}
}

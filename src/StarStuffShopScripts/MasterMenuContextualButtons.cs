using UnityEngine;

/// <summary>
/// Start and Update are empty, so this component adds no behaviour at runtime.
/// </summary>
public class MasterMenuContextualButtons : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

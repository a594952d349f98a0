using UnityEngine;
using TeamUtility.IO;

public class InputUtility : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loads the saved input bindings once, when this object starts.
		TeamUtility.IO.Examples.MyRebindInput.PlayerPrefsLoad ();
	}

}

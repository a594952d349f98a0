using UnityEngine;

public class TitleScreen : MonoBehaviour {

	public delegate void TitleScreenClicked();
	public static event TitleScreenClicked OnTitleScreenClicked;

	// A click, a touch or Submit dismisses the title screen.
	void Update () {
		if (Input.GetMouseButtonDown(0) || Input.touches.Length > 0 || TeamUtility.IO.InputManager.GetButtonDown("Submit")) {
			if (OnTitleScreenClicked != null) {
				OnTitleScreenClicked();
			}
			Destroy(gameObject);
		}
	}
}

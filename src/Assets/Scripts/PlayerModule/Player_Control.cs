using UnityEngine;
using TeamUtility.IO;

public class Player_Control : MonoBehaviour {

	public enum ControlType { Swipe, Tap }

	public delegate void Cancel();
	public static event Cancel OnCancel;

	[SerializeField] Player player;

	// Left and right step between lanes, down boosts, up brakes; Cancel pauses.
	void Update () {
		if (InputManager.GetButtonDown("Cancel") && OnCancel != null) {
			OnCancel();
		}
		if (CrashMenu2.Paused || UtilityManager.cutsceneActive) {
			return;
		}

		float horizontal = InputManager.GetAxisDownRaw("Horizontal");
		if (horizontal < 0f) {
			player.MoveLane(-1);
		} else if (horizontal > 0f) {
			player.MoveLane(1);
		}

		float vertical = InputManager.GetAxisDownRaw("Vertical");
		if (vertical < 0f) {
			player.Boost();
		} else if (vertical > 0f) {
			player.Brake();
		}
	}
}

/*
 * Turns keyboard, pad and touch input into the player's lane changes, boosts and brakes each
 * frame, and broadcasts the Cancel button as the static OnCancel event. The control scheme is read
 * from PlayerPrefs in Awake and replaced through CrashMenu2.OnControlTypeChange, which is
 * unsubscribed on destroy.
 */
using UnityEngine;
using TeamUtility.IO;

public class Player_Control : MonoBehaviour {

	public enum ControlType { Swipe, Tap }

	public delegate void Cancel();
	public static event Cancel OnCancel;

	[SerializeField] Player player;
	[SerializeField] float swipeDistance = 50f;

	ControlType controlType;
	Vector2 touchStart;

	void Awake () {
		// Any saved value other than exactly "Swipe", or no saved value, gives Tap.
		controlType = PlayerPrefs.GetString("controlType", "Tap") == "Swipe" ? ControlType.Swipe : ControlType.Tap;
		CrashMenu2.OnControlTypeChange += SetControlType;
	}

	void OnDestroy () {
		CrashMenu2.OnControlTypeChange -= SetControlType;
	}

	void SetControlType (ControlType type) {
		controlType = type;
	}

	// Left and right step between lanes, down boosts, up brakes; Cancel pauses.
	void Update () {
		// Raised before the pause check, so Cancel still reaches listeners while paused or in a
		// cutscene.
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

		foreach (Touch touch in Input.touches) {
			HandleTouch(touch);
		}
	}

	// A tap on either half of the screen steers to that side; a swipe steers sideways (swipe control
	// only), boosts downwards and brakes upwards.
	void HandleTouch (Touch touch) {
		if (touch.phase == TouchPhase.Began) {
			touchStart = touch.position;
			if (controlType == ControlType.Tap) {
				// Tap mode steers at touch-down; the same touch's end can still boost or brake if
				// it moved far enough vertically.
				player.MoveLane(touch.position.x < Screen.width / 2f ? -1 : 1);
			}
		} else if (touch.phase == TouchPhase.Ended) {
			Vector2 swipe = touch.position - touchStart;
			// Vertical wins only when it beats the horizontal movement and swipeDistance; a swipe
			// of (30, -80) with distance 50 boosts.
			if (Mathf.Abs(swipe.y) > Mathf.Abs(swipe.x) && Mathf.Abs(swipe.y) > swipeDistance) {
				if (swipe.y < 0f) {
					player.Boost();
				} else {
					player.Brake();
				}
			} else if (controlType == ControlType.Swipe && Mathf.Abs(swipe.x) > swipeDistance) {
				player.MoveLane(swipe.x < 0f ? -1 : 1);
			}
		}
	}
}

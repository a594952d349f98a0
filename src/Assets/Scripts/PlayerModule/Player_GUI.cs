/*
 * Draws the dive HUD from the player each frame: health and boost pips, score, whole metres
 * fallen, and dive time when TimeAttackActive is set. It shows and hides the three notification
 * banners on the cavern generator's static events, and hides the whole canvas when the
 * NoManualPlease mod is equipped. VitalsSet raises VitalMeter.OnVitalRestored whenever a shown
 * vital rises.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player_GUI : MonoBehaviour {

	public enum NotificationType { Top, Bottom, Horde }

	// The pips of a vital, lit up to its value.
	[System.Serializable]
	public class VitalsSet {
		public enum VitalsType { Health, Boost }

		public VitalsType type;
		public Image[] pips;
		/// <summary>
		/// -1 means nothing shown yet, so the first Show never counts as a restore.
		/// </summary>
		int shown = -1;

		public void Show (int value) {
			for (int i = 0; i < pips.Length; i++) {
				pips[i].enabled = i < value;
			}
			// Showing 2 after 3 raises nothing; showing 3 after 2 raises the restore event.
			if (shown >= 0 && value > shown) {
				VitalMeter.Restored(type);
			}
			shown = value;
		}
	}

	public class VitalMeter {
		public delegate void VitalRestored(VitalsSet.VitalsType type);
		public static event VitalRestored OnVitalRestored;

		public static void Restored (VitalsSet.VitalsType type) {
			if (OnVitalRestored != null) {
				OnVitalRestored(type);
			}
		}
	}

	public static bool TimeAttackActive;

	public Button PauseButton;
	public VitalsSet health;
	public VitalsSet boost;
	public Text scoreText;
	public Text distanceText;
	public Text timeText;
	public GameObject topNotification;
	public GameObject bottomNotification;
	public GameObject hordeNotification;

	Player player;

	void Awake () {
		BaseCavernGeneratorComponent.OnNotificationStart += ShowNotification;
		BaseCavernGeneratorComponent.OnNotificationEnd += HideNotification;
	}

	void OnDestroy () {
		BaseCavernGeneratorComponent.OnNotificationStart -= ShowNotification;
		BaseCavernGeneratorComponent.OnNotificationEnd -= HideNotification;
	}

	void Start () {
		player = UtilityManager.GetPlayer();
		// No Manual Please dives without the display
		if (player.EquippedMod == Stash_ModName.NoManualPlease) {
			GetComponent<Canvas>().enabled = false;
		}
		// The timer text is shown or hidden once here, from the flag's value at Start.
		timeText.gameObject.SetActive(TimeAttackActive);
		HideNotification(NotificationType.Top);
		HideNotification(NotificationType.Bottom);
		HideNotification(NotificationType.Horde);
	}

	void Update () {
		if (player == null) {
			return;
		}
		health.Show(player.Health);
		boost.Show(player.CurrentBoost);
		scoreText.text = player.CurrentScore.ToString();
		// Absolute value, floored: a DistanceFallen of -12.7 shows "12m".
		distanceText.text = Mathf.FloorToInt(Mathf.Abs(player.DistanceFallen)).ToString() + "m";
		if (TimeAttackActive) {
			timeText.text = player.TotalDiveTime.ToString("F2");
		}
	}

	GameObject Banner (NotificationType type) {
		if (type == NotificationType.Top) {
			return topNotification;
		}
		// Any type other than Top or Bottom gets the horde banner.
		return type == NotificationType.Bottom ? bottomNotification : hordeNotification;
	}

	void ShowNotification (NotificationType type) {
		Banner(type).SetActive(true);
	}

	void HideNotification (NotificationType type) {
		Banner(type).SetActive(false);
	}
}

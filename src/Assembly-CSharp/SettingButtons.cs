using UnityEngine;

public class SettingButtons : MonoBehaviour {

	public delegate void VFXSettingsChanged(bool enabled);
	public static event VFXSettingsChanged OnVFXSettingsChanged;

	public GameObject TapBG;
	public GameObject SwipeBG;

	public static bool VFXEnabled {
		get { return PlayerPrefs.GetInt("Settings-VFX", 1) == 1; }
	}

	public static bool DialogEnabled {
		get { return PlayerPrefs.GetInt("Settings-Dialog", 1) == 1; }
	}

	public static float GetMusicVolume () {
		return PlayerPrefs.GetFloat("Settings-MusicVolume", 1f);
	}

	public static float GetCameraZoomScaling () {
		return PlayerPrefs.GetFloat("Settings-CameraZoom", 1f);
	}

	// Applies the saved settings: the control type shown, the effects and the music's volume.
	public void Awake () {
		bool swipe = PlayerPrefs.GetString("controlType", "Tap") == "Swipe";
		TapBG.SetActive(!swipe);
		SwipeBG.SetActive(swipe);
		if (OnVFXSettingsChanged != null) {
			OnVFXSettingsChanged(VFXEnabled);
		}
		if (MyAudioManager.instance != null && MyAudioManager.instance.gameMusic != null) {
			MyAudioManager.instance.gameMusic.volume = GetMusicVolume();
		}
	}
}

/*
 * Keeps the player's settings in PlayerPrefs and shows them on the settings controls. The static
 * getters read each key with a default of 1, so with nothing saved, effects and dialog are on and
 * music is at full volume. Awake copies the saved values into the toggles and the scrollbar,
 * announces the effect setting and applies the volume. Each setter saves at once; SetVFX also
 * raises OnVFXSettingsChanged, and SetMusicVolume also applies the volume to the game music.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingButtons : MonoBehaviour {

	public delegate void VFXSettingsChanged(bool enabled);
	public static event VFXSettingsChanged OnVFXSettingsChanged;

	public GameObject TapBG;
	public GameObject SwipeBG;
	public Toggle vfxToggle;
	public Toggle dialogToggle;
	public Scrollbar musicVolume;

	public static bool VFXEnabled {
		// Any stored value other than 1 reads as off.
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

	// Shows and applies the saved settings: the control type, the switches, the effects and the music.
	public void Awake () {
		// Only a stored Swipe shows the swipe background; any other value, or none, shows the tap
		// background.
		bool swipe = PlayerPrefs.GetString("controlType", "Tap") == "Swipe";
		TapBG.SetActive(!swipe);
		SwipeBG.SetActive(swipe);
		vfxToggle.isOn = VFXEnabled;
		dialogToggle.isOn = DialogEnabled;
		musicVolume.value = GetMusicVolume();
		// The event is null when nothing subscribes, so it is raised only when it has listeners.
		if (OnVFXSettingsChanged != null) {
			OnVFXSettingsChanged(VFXEnabled);
		}
		ApplyMusicVolume();
	}

	public void SetVFX (bool active) {
		PlayerPrefs.SetInt("Settings-VFX", active ? 1 : 0);
		PlayerPrefs.Save();
		if (OnVFXSettingsChanged != null) {
			OnVFXSettingsChanged(active);
		}
	}

	public void SetDialog (bool active) {
		PlayerPrefs.SetInt("Settings-Dialog", active ? 1 : 0);
		PlayerPrefs.Save();
	}

	public void SetMusicVolume (float volume) {
		PlayerPrefs.SetFloat("Settings-MusicVolume", volume);
		PlayerPrefs.Save();
		ApplyMusicVolume();
	}

	void ApplyMusicVolume () {
		if (MyAudioManager.instance != null && MyAudioManager.instance.gameMusic != null) {
			MyAudioManager.instance.gameMusic.volume = GetMusicVolume();
		}
	}
}

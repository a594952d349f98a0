using UnityEngine;
using System.Collections;

public static class AudioHelper {

	// A clip played once by an object of its own, which goes when the clip ends.
	public static void CreatePlayAudioObject (AudioClip clip) {
		Object.Destroy(CreatePlayAudioObject_Mod(clip), clip != null ? clip.length : 0f);
	}

	// A clip played by an object of its own that the caller keeps.
	public static GameObject CreatePlayAudioObject_Mod (AudioClip clip) {
		GameObject go = new GameObject("Audio-" + (clip != null ? clip.name : "None"));
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.Play();
		return go;
	}

	// Music that lasts between scenes, starting silent so that it can fade in.
	public static AudioSource CreateGetFadeAudioObject (AudioClip clip, bool loop, AnimationClip fadeClip, string name) {
		GameObject go = new GameObject(name);
		Object.DontDestroyOnLoad(go);
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.loop = loop;
		source.volume = 0f;
		source.Play();
		return source;
	}

	// Changes the volume by speed each second until full or silent; silent music stops and goes.
	public static IEnumerator FadeAudioObject (AudioSource source, float speed) {
		while (source != null && (speed > 0f ? source.volume < 1f : source.volume > 0f)) {
			source.volume = Mathf.Clamp01(source.volume + speed * Time.deltaTime);
			yield return null;
		}
		if (source != null && speed < 0f) {
			source.Stop();
			Object.Destroy(source.gameObject);
		}
	}
}

/*
 * Holds scene-wide audio: static music sources shared between scenes, menu and score clips and a
 * fade animation; each Awake makes the latest instance the static one.
 */
using UnityEngine;

public class BaseManager : MonoBehaviour {

	public static BaseManager instance;

	// The music that plays across the scenes.
	public static AudioSource globalIntroMusic;
	public static AudioSource globalMenuMusic;
	public static AudioSource globalGameMusic;
	public static AudioSource globalScoresMusic;
	public static AudioSource globalEndMusic;

	public AudioClip menuMusic;
	public AudioClip scoresMusic;
	public AnimationClip fadeClip;

	void Awake () {
		instance = this;
	}
}

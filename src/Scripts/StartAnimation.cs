using UnityEngine;
using System.Collections;

public class StartAnimation : MonoBehaviour {

	public delegate void StartAnimationFinished();
	public static event StartAnimationFinished OnStartAnimationFinished;

	// How long the start plays, in real time: the dive waits for it, and a cutscene ends with it.
	public float duration = 2f;

	void OnEnable () {
		StartCoroutine(Play());
	}

	IEnumerator Play () {
		float end = Time.realtimeSinceStartup + duration;
		while (Time.realtimeSinceStartup < end) {
			yield return null;
		}
		Time.timeScale = 1f;
		UtilityManager.cutsceneActive = false;
		UtilityManager.GetPlayerController().enabled = true;
		UtilityManager.GetGUI().PauseButton.interactable = true;
		UtilityManager.GetPlayer().HidePlayer(false);
		if (OnStartAnimationFinished != null) {
			OnStartAnimationFinished();
		}
		gameObject.SetActive(false);
	}
}

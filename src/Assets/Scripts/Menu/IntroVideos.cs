/*
 * Caps frame rate at 30, then loads the Loading scene after 30 seconds or on skip.
 */
using UnityEngine;

public class IntroVideos : MonoBehaviour {

	void Awake(){
		Application.targetFrameRate = 30;
	}

	void Start () {
		Invoke("SkipLoadScene", 30);
	}
	
	public void SkipLoadScene(){
		Application.LoadLevel("Loading");
		PlayerPrefs.SetInt ("AppStarted", 0);
	}
}

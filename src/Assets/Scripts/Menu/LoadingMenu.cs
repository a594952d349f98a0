using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingMenu : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		// Force time scale to 1 from the start
		Time.timeScale = 1.0f;
		
		yield return new WaitForSeconds(0.1f);

		Resources.UnloadUnusedAssets ();

		if (PlayerPrefs.HasKey ("levelToLoad")) {
			string levelToLoad = PlayerPrefs.GetString("levelToLoad");

			// The key is removed at once, so a later visit to this scene falls back to the master
			// menu.
			PlayerPrefs.DeleteKey("levelToLoad");

			//Instead of loading a new async scene directly, we switch to our loading
			//scene first, then load whatever we want from there.
			Application.LoadLevelAsync(levelToLoad);
		}
		else {
			// There is no pending level, so go to the master menu.
			UtilityManager.LoadMasterMenu();
		}
	}
}

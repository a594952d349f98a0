/*
 * Stores the target level, either a given name or UIStoryOption's current mission, under the
 * levelToLoad preference, then switches to the Loading scene.
 */
using UnityEngine;

public class MissionManager : MonoBehaviour 
{
	public void LoadMission(string newLevel)
	{
		PlayerPrefs.SetString("levelToLoad", newLevel);
		Application.LoadLevel("Loading");
	}

	public void LoadCachedMission()
	{
		PlayerPrefs.SetString("levelToLoad", UIStoryOption.GetCurrentMission());
		Application.LoadLevel("Loading");
	}
}

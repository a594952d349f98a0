/*
 * Copies the current level's goal mission into each child UIStoryText, then has each refresh its
 * text.
 */
using UnityEngine;

public class UIStoryTextWrapper : MonoBehaviour
{
	private MissionName mission;

	public void Start()
	{
		BaseLevelManager level = UtilityManager.GetLevel();
		if(level == null)
			return;
		if(level.goal == null)
			return;
		mission = level.goal.missionName;
		// Passing true also reaches inactive children.
		UIStoryText[] texts = GetComponentsInChildren<UIStoryText>(true);
		for(int i = 0; i < texts.Length; ++ i)
		{
			texts[i].Mission = mission;
			texts[i].SetText();
		}
	}
}

/*
 * Each world comic button is interactable only once its story mission has been cleared on the base
 * variant. The anti-aliasing choice is stored as 0 or 1 and applied to QualitySettings as that
 * value times two.
 */
using UnityEngine;
using UnityEngine.UI;
public class MasterMenuSettings : MonoBehaviour {

	public Toggle antiAliasing;

	public Button worldComic1;
	public Button worldComic2;
	public Button worldComic3;

	private void Start()
	{
		if(StoryGoals.GetMissionSuccess(MissionName.MissionCentauri25, MissionCheckVariant.Base))
		{
			worldComic1.interactable = true;
		}
		else
		{
			worldComic1.interactable = false;
		}
		
		if(StoryGoals.GetMissionSuccess(MissionName.MissionCalypso25, MissionCheckVariant.Base))
		{
			worldComic2.interactable = true;
		}
		else
		{
			worldComic2.interactable = false;
		}

		if(StoryGoals.GetMissionSuccess(MissionName.MissionLoki25, MissionCheckVariant.Base))
		{
			worldComic3.interactable = true;
		}
		else
		{
			worldComic3.interactable = false;
		}
		
		// Assigns and tests in one step: the stored flag (default 1) times two becomes the sample
		// count. A flag of 1 gives 2x and a checked toggle, 0 gives none, and any other stored
		// value such as 2 gives 4x with the toggle unchecked.
		if((QualitySettings.antiAliasing = PlayerPrefs.GetInt("Settings-AntiAliasing", 1) * 2) == 2)
		{
			antiAliasing.isOn = true;
		}
		else
		{
			antiAliasing.isOn = false;
		}
	}

	public void SetAntiAliasing(bool active)
	{
		int aaVal = 0;
		if(active)
		{
			aaVal = 1;
		}
		QualitySettings.antiAliasing = aaVal * 2;
		PlayerPrefs.SetInt("Settings-AntiAliasing", aaVal);
		PlayerPrefs.Save();
	}
}

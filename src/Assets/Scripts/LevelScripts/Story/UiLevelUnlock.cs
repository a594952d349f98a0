/*
 * Locks or unlocks a level button on wake, depending on whether the prerequisite mission succeeded
 * in its base variant.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiLevelUnlock : MonoBehaviour {
	[SerializeField]
	MissionName prereqMission;
	Toggle buttonToggle;
	Image lockBackground;
	Image lockImage;

	// Use this for initialization
	void Awake () {
		buttonToggle = GetComponentInParent<Toggle>();
		lockBackground = GetComponent<Image>();
		// Needs at least two Images on this object or its children, or the indexing throws.
		lockImage = GetComponentsInChildren<Image>()[1];
		if ( StoryGoals.GetMissionSuccess(prereqMission,MissionCheckVariant.Base) )
		{
			buttonToggle.interactable = true;

			lockBackground.enabled = false;
			lockImage.enabled = false;
		}else
		{
			buttonToggle.interactable = false;

			lockBackground.enabled = true;
			lockImage.enabled = true;
		}

	}
}

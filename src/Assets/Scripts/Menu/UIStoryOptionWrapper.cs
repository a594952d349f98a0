/*
 * Shared detail panel for a group of UIStoryOption children. On Awake it gathers those options,
 * fills its hidden plain Text fields from the 3D texts, and sets the time-attack toggle from the
 * static flag Player_GUI.TimeAttackActive, which ToggleTimeAttack writes back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIStoryOptionWrapper : MonoBehaviour
{
    // Variables for assignment in the inspector.
	public Text missionName3D,missionType3D,bronzeGoal,silverGoal,goldenGoal,bronzeReward3D,silverReward3D,goldenReward3D,superText,superText3D;
	
    // Variables for Internal references
    [HideInInspector]public Text missionName,missionType,bronzeReward,silverReward,goldenReward;
    public Image missionTypeIcon, bronzeSuccess, silverSuccess, goldenSuccess;
	public Sprite missionIcon_normal,missionIcon_survival,missionIcon_mod,missionIcon_daredevil,missionIcon_biomeTransition,missionIcon_boss,missionIcon_special;
    public Animator enemyTargetAnim;
    public List <UIStoryOption> storyOptions;
    public Toggle timeAttackToggle;
    public Text timeAttackTimerText,timeAttackTimerText3D;

    void Awake()
    {
        storyOptions = new List<UIStoryOption>(GetComponentsInChildren<UIStoryOption>());
        if (missionName3D != null)
        {
            // GetComponentsInChildren also returns the 3D Text itself at index 0, so index 1 is
            // the first Text below it. At least one child Text must exist.
            missionName = missionName3D.GetComponentsInChildren<Text>()[1];
        }
        if (missionType3D != null)
        {
            missionType = missionType3D.GetComponentsInChildren<Text>()[1];
        }
        if (bronzeReward3D != null)
        {
            bronzeReward = bronzeReward3D.GetComponentsInChildren<Text>()[1];
        }
        if (silverReward3D != null)
        {
            silverReward = silverReward3D.GetComponentsInChildren<Text>()[1];
        }
        if (goldenReward3D != null)
        {
            goldenReward = goldenReward3D.GetComponentsInChildren<Text>()[1];
        }
        if(timeAttackToggle!=null)
        {
            // This mirrors the static flag so the toggle matches the current setting each time the
            // panel wakes.
            timeAttackToggle.isOn = Player_GUI.TimeAttackActive;
        }
	}
    public void ToggleTimeAttack(bool active)
    {
        // This sets a static flag, so the choice is shared by every panel and stays while the game
        // runs.
        Player_GUI.TimeAttackActive= active;
    }
}

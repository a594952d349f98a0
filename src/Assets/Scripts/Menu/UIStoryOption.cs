/*
 * Drives one story-mission entry in the menu. Awake locks or unlocks the entry from its
 * prerequisite and shows a checkmark once the mission is won. Start picks the single star badge
 * for the best tier earned. SetText writes this mission's names, goals, rewards, icon, enemy
 * animation and best time into the shared UIStoryOptionWrapper panel found above it, and saves it
 * as the current mission. Static helpers keep the current mission and best time-attack times in
 * PlayerPrefs. SetText relies on the wrapper that Awake looks up.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIStoryOption : MonoBehaviour
{
	/// <summary>
	/// Shared detail panel found in Awake among this object's parents; every sibling option writes
	/// into the same panel.
	/// </summary>
	UIStoryOptionWrapper wrapper;
	public MissionType missionType;
	public EnemyTarget target;
	public MissionName missionName;
	/// <summary>
	/// MissionName.NULL means there is no prerequisite, so the entry is always unlocked.
	/// </summary>
	public MissionName prereqMissionName;
	public Image bronzeStar;
	public Image silverStar;
	public Image goldenStar;
	public Image goldenStarShine;
	public Image superStar;
	public Image checkmark;
	public Image lockBackground;
	public Image lockImage;
	Toggle buttonToggle;

	public enum MissionType { Normal,Survival,Daredevil,Mod,BiomeTransition,Boss,Special }
	public enum EnemyTarget {NULL,Bat1,Bat3,Spider1,Spider3,Seagull2,Fish1,Eels,Bombazer,Brawler,Gravitazer,Shrimp,Jellyfish,Starstuff,Boulder,Lava,Web,Eggs,
		Queen,Electricty,Geyser,Archon,Gravity,BouncyEggs,Crushers,Teleporter,FloatRock,Asteroid,DashPad,Lord}
	
	void Awake()
	{
		// The toggle, lock background and lock image are optional, so each one is null-checked
		// below.
		buttonToggle = GetComponent<Toggle>();
        wrapper = GetComponentInParent<UIStoryOptionWrapper>();
		// Mission Unlocked?
		if(StoryGoals.GetMissionSuccess(prereqMissionName) || prereqMissionName == MissionName.NULL || SurfaceButtons._enableMissions)
		{
			// An entry is unlocked when the prerequisite was won, there is none, or
			// SurfaceButtons._enableMissions is set.
			if(buttonToggle != null)
				buttonToggle.interactable = true;
			if(lockBackground != null)
				lockBackground.enabled = false;
			if(lockImage != null)
				lockImage.enabled = false;
		}
		else
		{
			// A locked entry cannot be toggled, so it cannot be selected.
			if(buttonToggle != null)
				buttonToggle.interactable = false;
			if(lockBackground != null)
				lockBackground.enabled = true;
			if(lockImage != null)
				lockImage.enabled = true;
		}
		// Mission Completed?
		if(StoryGoals.GetMissionSuccess(missionName))
		{
			// This uses success with no tier given, so the checkmark does not depend on which star
			// was earned.
			checkmark.enabled = true;
		}
		else
		{
			checkmark.enabled = false;
		}
    }

    private void Start()
    {
        int missionModifier;
        // The super-mode table is keyed by the mission's enum name as a string. A value of 2 shows
        // only the super star and returns before the tier checks.
        if(CrashMenu2.SuperMode_missionsActive.TryGetValue(missionName.ToString(), out missionModifier))
        {
            if(missionModifier == 2)
            {
				goldenStarShine.enabled = false;
                goldenStar.enabled = false;
                silverStar.enabled = false;
                bronzeStar.enabled = false;
                superStar.enabled = true;
                return;
            }
            
        }
        // Gold is checked first, so only the highest earned tier's star shows. For example, a
        // mission with bronze and silver earned shows silver alone. The shine image goes with gold
        // only.
        if (StoryGoals.GetMissionSuccess (missionName,MissionCheckVariant.Gold))
        {
			goldenStarShine.enabled = true;
            goldenStar.enabled = true;
            silverStar.enabled = false;
            bronzeStar.enabled = false;
            superStar.enabled = false;
        }
        else if (StoryGoals.GetMissionSuccess (missionName,MissionCheckVariant.Silver))
        {
			goldenStarShine.enabled = false;
            goldenStar.enabled = false;
            silverStar.enabled = true;
            bronzeStar.enabled = false;
            superStar.enabled = false;
        }
        else if (StoryGoals.GetMissionSuccess (missionName,MissionCheckVariant.Bronze))
        {
			goldenStarShine.enabled = false;
            goldenStar.enabled = false;
            silverStar.enabled = false;
            bronzeStar.enabled = true;
            superStar.enabled = false;
        }
        else
		{
			// When no tier has been earned, every badge is hidden.
			goldenStarShine.enabled = false;
			goldenStar.enabled = false;
			silverStar.enabled = false;
			bronzeStar.enabled = false;
			superStar.enabled = false;
		}
	}

	public void SetText()
	{
		// The selection is saved before the panel is filled, so GetCurrentMission returns this
		// mission afterwards.
		SetCurrentMission(missionName);

        // The plain text fields are resolved by the wrapper's Awake from the matching 3D texts.
        wrapper.missionName.text = UIStoryText.ReturnMissionName(missionName, false);
        wrapper.missionName3D.text = UIStoryText.ReturnMissionName(missionName, true);
        wrapper.missionType.text = UIStoryText.ReturnMissionType(missionName);
        wrapper.bronzeGoal.text = UIStoryText.ReturnBronzeChallengeText(missionName);
        wrapper.silverGoal.text = UIStoryText.ReturnSilverChallengeText(missionName);
        wrapper.goldenGoal.text = UIStoryText.ReturnGoldChallengeText(missionName);
        wrapper.missionType.text = UIStoryText.ReturnMissionTypeDetail(missionName, false);
        wrapper.missionType3D.text = UIStoryText.ReturnMissionTypeDetail(missionName, true);
        wrapper.bronzeReward.text = UIStoryText.ReturnRewardValue(missionName, MissionCheckVariant.Bronze);
        wrapper.bronzeReward3D.text = UIStoryText.ReturnRewardValue(missionName, MissionCheckVariant.Bronze);
        wrapper.silverReward.text = UIStoryText.ReturnRewardValue(missionName, MissionCheckVariant.Silver);
        wrapper.silverReward3D.text = UIStoryText.ReturnRewardValue(missionName, MissionCheckVariant.Silver);
        wrapper.goldenReward.text = UIStoryText.ReturnRewardValue(missionName, MissionCheckVariant.Gold);
        wrapper.goldenReward3D.text = UIStoryText.ReturnRewardValue(missionName, MissionCheckVariant.Gold);

        // A mission that has not been won clears every success mark and star.
        if (!StoryGoals.GetMissionSuccess(missionName))
		{
			wrapper.bronzeSuccess.enabled = false;
			wrapper.silverSuccess.enabled = false;
			wrapper.goldenSuccess.enabled = false;
			bronzeStar.enabled = false;
			silverStar.enabled = false;
			goldenStar.enabled = false;
			goldenStarShine.enabled = false;
			superStar.enabled = false;
		}
		else
		{
            int missionModifier;
            if(CrashMenu2.SuperMode_missionsActive.TryGetValue(missionName.ToString(), out missionModifier))
            {
                // Super mode 2 returns here, which skips the type icon, the enemy animation and
                // the time display.
                if(missionModifier == 2)
                {
                    wrapper.bronzeSuccess.enabled = false;
			        wrapper.silverSuccess.enabled = false;
			        wrapper.goldenSuccess.enabled = false;
			        bronzeStar.enabled = false;
			        silverStar.enabled = false;
			        goldenStar.enabled = false;
			        goldenStarShine.enabled = false;
			        superStar.enabled = true;
                    return;
                }
            }
            superStar.enabled = false;
            // Each success mark is set from its own tier check, so several marks can show at once,
            // unlike the single star in Start.
            if (StoryGoals.GetMissionSuccess(missionName, MissionCheckVariant.Bronze))
                wrapper.bronzeSuccess.enabled = true;
            else
                wrapper.bronzeSuccess.enabled = false;
            if (StoryGoals.GetMissionSuccess(missionName, MissionCheckVariant.Silver))
                wrapper.silverSuccess.enabled = true;
            else
                wrapper.silverSuccess.enabled = false;
            if (StoryGoals.GetMissionSuccess(missionName, MissionCheckVariant.Gold))
                wrapper.goldenSuccess.enabled = true;
            else
                wrapper.goldenSuccess.enabled = false;
        }

		switch(missionType)
		{
			// Any value that is not listed falls through to the Normal icon.
			default:
            case MissionType.Normal: wrapper.missionTypeIcon.sprite = wrapper.missionIcon_normal; break;
            case MissionType.Survival: wrapper.missionTypeIcon.sprite = wrapper.missionIcon_survival; break;
            case MissionType.Daredevil: wrapper.missionTypeIcon.sprite = wrapper.missionIcon_daredevil; break;
            case MissionType.Mod: wrapper.missionTypeIcon.sprite = wrapper.missionIcon_mod; break;
			case MissionType.BiomeTransition: wrapper.missionTypeIcon.sprite = wrapper.missionIcon_biomeTransition; break;
			case MissionType.Special: wrapper.missionTypeIcon.sprite = wrapper.missionIcon_special; break;
			case MissionType.Boss: wrapper.missionTypeIcon.sprite = wrapper.missionIcon_boss; break;
		}
		
		if(target != EnemyTarget.NULL)
		{
            wrapper.enemyTargetAnim.gameObject.SetActive(true);
            // The target's enum name is used as the Animator state name, so a state with that
            // exact name is needed.
            wrapper.enemyTargetAnim.Play(target.ToString());
		}
		else
		{
            wrapper.enemyTargetAnim.gameObject.SetActive(false);
        }
        // The time is shown only when both timer texts are assigned.
        if (wrapper.timeAttackTimerText != null && wrapper.timeAttackTimerText3D != null)
        {
            // A stored value of -1 means no time has been recorded. Mathf.Max turns it into 0,
            // which shows as 00:00:00.
            float _bestTime = GetMissionBestTime(missionName);
            TimeSpan _t = TimeSpan.FromSeconds(Mathf.Max(_bestTime, 0));
            string _timeString;
            // Times over 59 minutes gain an hours field. For example, 3725.5 s becomes
            // 01:02:05:50, while 75.25 s becomes 01:15:25. The last field is hundredths of a
            // second, from Milliseconds / 10.
            if (_t.TotalMinutes>59)
                _timeString =string.Format("{0:00}:{1:00}:{2:00}:{3:00}", _t.Hours, _t.Minutes, _t.Seconds, _t.Milliseconds / 10);
            else
                _timeString = string.Format("{0:00}:{1:00}:{2:00}", _t.Minutes, _t.Seconds, _t.Milliseconds / 10);
            
            wrapper.timeAttackTimerText.text = _timeString;
            wrapper.timeAttackTimerText3D.text = _timeString;
        }
	}
	
    public static void SetCurrentMission(MissionName _missionName)
    {
        PlayerPrefs.SetString("CurrentStoryMission", _missionName.ToString());
    }
    /// <summary>
    /// Falls back to MissionCentauri1 when nothing has been saved.
    /// </summary>
    public static string GetCurrentMission()
    {
        return PlayerPrefs.GetString("CurrentStoryMission", MissionName.MissionCentauri1.ToString());
    }
    public static float GetMissionBestTime(MissionName _missionName)
    {
        // The key is the prefix plus the enum name. The result is -1 if no time has ever been
        // stored.
        return PlayerPrefs.GetFloat("StoryModeTimeAttack_"+_missionName,-1);
    }
    public static void SetMissionBestTime(MissionName _missionName,float newValue)
    {
        // Only a faster time or a first time is kept. For example, with 80 stored, 75 is saved and
        // 90 is ignored. Save writes the prefs right away.
        if(newValue<GetMissionBestTime(_missionName)||GetMissionBestTime(_missionName)==-1)
        {
            PlayerPrefs.SetFloat("StoryModeTimeAttack_"+_missionName,newValue);
            PlayerPrefs.Save();
        }
    }
}

/*
 * Holds one mission's ending criteria and bronze, silver and gold goal tiers. Awake loads the
 * rewards, and Init optionally doubles them, resets the goal components for Arcade missions and
 * places the exit banner. EndingCriteria is polled to decide whether the level ends and records
 * whether the player died. GoalCriteria then turns that into a tier from 0 to 3. Static helpers
 * save and read mission success in PlayerPrefs under a key of the mission name, an underscore and
 * the variant.
 */
using UnityEngine;
using System.Collections;

public class StoryGoals : MonoBehaviour
{
    /// <summary>
    /// Makes EndingCriteria end on any one criterion instead of requiring all of them.
    /// </summary>
    public bool acceptAnyTrue;
    [Tooltip("Used to ignore the standard 'death == failure' functionality. Use only on survival missions.")]
    public bool survival;
    [Tooltip("Used to trigger values to be counted down from, rather than increasing.")]
    public bool descending;
    public int descendingVal;
    [Tooltip("Used to trigger standalone value display (not x out of y).")]
    public bool averageSpeed;

    public _LevelGoalComparisonComponent[] endingCriteria;
    public _LevelGoalComparisonComponent[] bronzeGoal;
    public _LevelGoalComparisonComponent[] silverGoal;
    public _LevelGoalComparisonComponent[] goldenGoal;
    public MissionName missionName = MissionName.MissionCentauri1;
    public LevelType missionType = LevelType.Arcade;
    private int bronzeReward;
    public int BronzeReward
    {
        get { return bronzeReward; }
    }
    private int silverReward;
    public int SilverReward
    {
        get { return silverReward; }
    }
    private int goldenReward;
    public int GoldenReward
    {
        get { return goldenReward; }
    }
    public bool overrideMods;
    public Stash_ModName overridingMod;
    public string overridingSpritesheet;
    public Transform exitBanner;

    public GameObject tutorialObject;

    public bool forceSuperMode;
    public bool superHealth;
    public bool superBoost;
    public bool superRegen;
    public bool superBounce;
    public bool superMeteor;
    public bool superForward;

    /// <summary>
    /// goalType 0 selects bronze, 1 selects silver and any other value selects gold. It sums
    /// current values when maxCriteria is set and target values otherwise; e.g. targets 10 and 5
    /// give 15.
    /// </summary>
    public float GoalProgress(int goalType, bool maxCriteria = false, bool displayVer = false)
    {
        float returnVal = 0f;
        _LevelGoalComparisonComponent[] goals = null;
        if (goalType == 0)
        {
            goals = bronzeGoal;
        }
        else if (goalType == 1)
        {
            goals = silverGoal;
        }
        else
        {
            goals = goldenGoal;
        }

        for (int i = 0; i < goals.Length; i++)
        {
            if (maxCriteria)
            {
                returnVal += goals[i].CurValue;
            }
            else
            {
                returnVal += goals[i].TargetValue;
            }
        }

        return returnVal;
    }

    /// <summary>
    /// Only the first goal's display string is used.
    /// </summary>
    public string GoalProgress_S(int goalType, bool maxCriteria = false, bool displayVer = false)
    {
        _LevelGoalComparisonComponent[] goals = null;
        if (goalType == 0)
        {
            goals = bronzeGoal;
        }
        else if (goalType == 1)
        {
            goals = silverGoal;
        }
        else
        {
            goals = goldenGoal;
        }

        if (maxCriteria)
        {
            return goals[0].CurDisplayValue;
        }
        else
        {
            return goals[0].TargetDisplayValue;
        }
    }

    bool playerDeath;

    /// <summary>
    /// Rewards are set in Awake, so this doubling depends on Awake having run first.
    /// </summary>
    public void Init()
    {
        if (MarketplaceScript.HasSSDoubler)
        {
            bronzeReward *= 2;
            silverReward *= 2;
            goldenReward *= 2;
        }

        playerDeath = false;

        if (missionType == LevelType.Arcade) {
            for (int i = 0; i < endingCriteria.Length; i++)
            {
                endingCriteria[i].Init();
            }

            for (int i = 0; i < bronzeGoal.Length; i++)
            {
                bronzeGoal[i].Init();
            }
            for (int i = 0; i < silverGoal.Length; i++)
            {
                silverGoal[i].Init();
            }
            for (int i = 0; i < goldenGoal.Length; i++)
            {
                goldenGoal[i].Init();
            }
        }

        // The pop-up distance takes precedence over a distance ending criterion. The banner sits
        // at y = -|distance|, so -8000 and 8000 both place it at -8000.
        if ((endingCriteria.Length > 0 && endingCriteria[0] != null) || popUpExitEnabled)
        {
            LevelGoal_Distance distComponent = endingCriteria.Length > 0 && endingCriteria[0] != null ? endingCriteria[0].GetComponent<LevelGoal_Distance>() : null;
            if (popUpExitEnabled)
            {
                Transform exit = Instantiate(exitBanner) as Transform;
                exit.transform.position = new Vector3(0f, -(Mathf.Abs(popUpExitActivationDistance)), 0f);
            }
            else if (distComponent != null)
            {
                Transform exit = Instantiate(exitBanner) as Transform;
                exit.transform.position = new Vector3(0f, -(Mathf.Abs(distComponent.TargetValue)), 0f);
            }
        }
    }

    public void TriggerTutorialObject()
    {
        if (tutorialObject != null && SettingButtons.DialogEnabled)
        {
            tutorialObject.SetActive(true);
        }
    }

    void Awake()
    {
        bronzeReward = UIStoryText.ReturnRewardValueInt(missionName, MissionCheckVariant.Bronze);
        silverReward = UIStoryText.ReturnRewardValueInt(missionName, MissionCheckVariant.Silver);
        goldenReward = UIStoryText.ReturnRewardValueInt(missionName, MissionCheckVariant.Gold);
    }

    void Start()
    {
        // The tutorial shows once the start animation finishes, and only if dialogs are enabled.
        StartAnimation.OnStartAnimationFinished += TriggerTutorialObject;
    }

    void OnDeactivate()
    {
        StartAnimation.OnStartAnimationFinished -= TriggerTutorialObject;
    }

    /// <summary>
    /// In any-mode the result is true at the first success. In all-mode it is true only if every
    /// goal succeeds. An empty array gives false in both modes.
    /// </summary>
    bool CheckCriteriaSuccess(_LevelGoalComponent[] goals, bool _acceptAnyTrue = false)
    {
        bool cSucc = false;
        for (int i = 0; i < goals.Length; i++)
        {
            if (_acceptAnyTrue)
            {
                if (goals[i].CheckSuccess())
                {
                    cSucc = true;
                    break;
                }
            }
            else
            {
                if (!goals[i].CheckSuccess())
                {
                    cSucc = false;
                    break;
                }
                else
                {
                    cSucc = true;
                }
            }
        }

        return cSucc;
    }

    public bool popUpExitEnabled;
    public float popUpExitActivationDistance = -8000f;
    bool popUpTriggered;
    /// <summary>
    /// A missing or dead player always ends the level, and counts as a death unless survival is
    /// set. The pop-up returns false, so the level keeps running. Non-Arcade missions never end
    /// through criteria.
    /// </summary>
    public bool EndingCriteria()
    {
        if (!UtilityManager.GetPlayer().gameObject.activeSelf || UtilityManager.GetPlayer().IsAlive == false)
        {
            if (!survival)
            {
                playerDeath = true;
            }
            return true;
        }

        if (popUpExitEnabled && !popUpTriggered && (UtilityManager.GetPlayer().DistanceFallen <= popUpExitActivationDistance))
        {
            return TriggerExitPopUp();
        }

        if (missionType == LevelType.Arcade)
        {
            return CheckCriteriaSuccess(endingCriteria, acceptAnyTrue);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// The flag stops any repeat. In super mode the player dies, so the next poll ends the level;
    /// otherwise time is frozen and the survival pop-up is loaded from Resources.
    /// </summary>
    bool TriggerExitPopUp()
    {
        popUpTriggered = true;
        if (UtilityManager.GetPlayer().SuperModeActive)
        {
            UtilityManager.GetPlayer().Die();
        }
        else
        {
            Debug.LogError(CrashMenu2.instance);

            Time.timeScale = 0f;
            GameObject obj = Instantiate(Resources.Load("Dives/Survival PopUp")) as GameObject;
        }
        return false;
    }

    /// <summary>
    /// Waits one frame per loop until the distance is reached or the player dies, and opens the
    /// pop-up only if the player is still alive.
    /// </summary>
    IEnumerator TriggerCheckIn()
    {
        Player ply = UtilityManager.GetPlayer();
        while (ply.IsAlive)
        {
            if (ply.DistanceFallen <= popUpExitActivationDistance)
            {
                break;
            }
            yield return null;
        }

        if (ply.IsAlive)
        {
            TriggerExitPopUp();
        }
    }

    /// <summary>
    /// Tiers are nested: silver counts only after bronze, and gold only after silver. For example,
    /// bronze and silver passing with gold failing gives 2. A death or an empty tier stops at the
    /// tier reached so far.
    /// </summary>
    public int GoalCriteria()
    {
        int goalCriteria = 0;

        if (!playerDeath)
        {
            if (bronzeGoal != null)
            {
                if (CheckCriteriaSuccess(bronzeGoal, false))
                {
                    goalCriteria = 1;
                    if (silverGoal != null)
                    {
                        if (CheckCriteriaSuccess(silverGoal, false))
                        {
                            goalCriteria = 2;
                            if (goldenGoal != null)
                            {
                                if (CheckCriteriaSuccess(goldenGoal, false))
                                {
                                    goalCriteria = 3;
                                }
                            }
                        }
                    }
                }
            }
        }

        return goalCriteria;
    }

    /// <summary>
    /// Stores 1 for success and 0 otherwise.
    /// </summary>
    public static void SetMissionSuccess(MissionName mission, bool success,MissionCheckVariant variant = MissionCheckVariant.Base)
    {
        string nameKey = mission.ToString() + "_" + variant.ToString();
        if (success)
        {
            PlayerPrefs.SetInt(nameKey, 1);
        }
        else
        {
            PlayerPrefs.SetInt(nameKey, 0);
        }
    }

    /// <summary>
    /// Reading a missing key writes 0 first, so every query leaves the key present.
    /// </summary>
    public static bool GetMissionSuccess(MissionName mission, MissionCheckVariant variant = MissionCheckVariant.Base)
    {
        string nameKey = mission.ToString() + "_" + variant.ToString();
        if (!PlayerPrefs.HasKey(nameKey))
        {
            PlayerPrefs.SetInt(nameKey, 0);
        }

        if (PlayerPrefs.GetInt(nameKey) == 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}

[System.Serializable]
public abstract class _LevelGoalComparisonComponent : _LevelGoalComponent
{
    public abstract float TargetValue { get; }
    public virtual string TargetDisplayValue
    {
        get
        {
            return TargetValue.ToString();
        }
    }
    protected float curValue;
    public float CurValue
    {
        get
        {
            return curValue;
        }
    }
    public virtual string CurDisplayValue
    {
        get
        {
            return CurValue.ToString();
        }
    }
    [SerializeField]
    protected ComparisonType comparison;

    /// <summary>
    /// Every Init resets the progress to zero.
    /// </summary>
    public override void Init()
    {
        base.Init();
        curValue = 0f;
    }

    /// <summary>
    /// Compares curValue with TargetValue using the chosen comparison. Any other comparison value
    /// falls to an exact float equality test.
    /// </summary>
    public override bool CheckSuccess()
    {
        bool success = false;
        if (comparison == ComparisonType.GreaterThan)
        {
            if (curValue > TargetValue)
            {
                success = true;
            }
        }
        else if (comparison == ComparisonType.GreaterThanOrEquals)
        {
            if (curValue >= TargetValue)
            {
                success = true;
            }
        }
        else if (comparison == ComparisonType.LessThan)
        {
            if (curValue < TargetValue)
            {
                success = true;
            }
        }
        else if (comparison == ComparisonType.LessThanOrEquals)
        {
            if (curValue <= TargetValue)
            {
                success = true;
            }
        }
        else
        {
            if (curValue == TargetValue)
            {
                success = true;
            }
        }
        return success;
    }
}

/// <summary>
/// Base for mission goals: a success test plus an Init hook that does nothing by default.
/// </summary>
[System.Serializable]
public abstract class _LevelGoalComponent : MonoBehaviour
{
    public abstract bool CheckSuccess();

    public virtual void Init()
    {

    }
}

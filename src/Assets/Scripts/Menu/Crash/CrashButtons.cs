/*
 * Runs the crash and pause tablet. Pausing or dying freezes time, fills the CrashMenu on the same
 * object with the player's results and plays the intro triggers. Tab handlers switch between four
 * panels. Exit, retry and continue play the exit triggers and set Time.timeScale back to 1, then
 * load the master menu, reload the scene after clearing pools, or resume play. Waits that must run
 * while paused use real time.
 */
using UnityEngine;
using System.Collections;

public class CrashButtons : MonoBehaviour {
	private BaseLevelManager level;
	public Animator BuddyController;
	public Animator TabletController;
	public CanvasGroup crashMenu;
	public CanvasGroup bucketList;
	public CanvasGroup leaderboards;
    public CanvasGroup itemList;
    public CanvasGroup settings;

	private CrashMenu crashMenuScript;
	
	private float exitDelay = 1f;

	/// <summary>
	/// Found by the "LevelManager" tag on first use and then cached in level.
	/// </summary>
	private BaseLevelManager Level
	{
		get
		{
			if (level == null)
			{
				level = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<BaseLevelManager>();
			}
			return level;
		}
	}

	// Use this for initialization
	public void Awake () {
		crashMenuScript = gameObject.GetComponent<CrashMenu>();
	}

	private void OnDisable () {
	}
	
	private void OnDestroy () {}

	public void OnDeath()
	{
		StartCoroutine(OnDeathDelayed());
	}


	IEnumerator OnDeathDelayed()
	{
		// Death waits 1.5 seconds of real time before the menu opens, so the wait does not depend
		// on timeScale.
		float timer = Time.realtimeSinceStartup + 1.5f;
		while (timer > Time.realtimeSinceStartup)
		{
			yield return null;
		}

		
		BuddyController.SetTrigger("BuddyDeathTrigger");
		PauseMenu();
	}

	public void OnCancel()
	{
		// A timeScale of 0 means the menu is open. Cancel resumes only for a living player, so a
		// dead player cannot close the crash menu this way. Otherwise cancel pauses.
		if (Time.timeScale == 0)
		{
			Player player = UtilityManager.GetPlayer();
			if (player != null && player.IsAlive)
			{
				ButtonContinueClick();
			}
		}
		else
		{
			PauseMenu();
		}
	}

	private void PauseMenu()
	{
		Player player = UtilityManager.GetPlayer();
		if (player != null)
		{
            
			// DistanceFallen is negated and truncated for storage, e.g. -250.6 is stored as 250.
			PlayerPrefs.SetInt("CurrentScore", (int)(player.DistanceFallen * -1));
			crashMenuScript.Init(player);
			
			// A living player is offered continue, a dead one only retry.
			if (player.IsAlive)
			{
				crashMenuScript.retryButton.gameObject.SetActive(false);
				crashMenuScript.continueButton.gameObject.SetActive(true);
			}
			else
			{
				crashMenuScript.retryButton.gameObject.SetActive(true);
				crashMenuScript.continueButton.gameObject.SetActive(false);
			}
			crashMenu.interactable = true;
			TabletController.SetTrigger("IntroTrigger");
			BuddyController.SetTrigger("BuddyIntroTrigger");
			crashMenu.alpha = 1;
			// Time is frozen last, so later waits in this class read realtimeSinceStartup.
			Time.timeScale = 0;
		}
		else
		{
			Debug.LogError("Pause Menu : Player is null");
		}
	}

    public void SettingsTab()
    {
        bucketList.gameObject.SetActive(false);
        itemList.gameObject.SetActive(false);
        settings.gameObject.SetActive(true);
        leaderboards.gameObject.SetActive(false);

        SettingButtons controls = settings.GetComponent<SettingButtons>();

        // The stored choice decides which background is highlighted; any value other than "Swipe"
        // shows Tap.
        if (PlayerPrefs.HasKey("controlType")) {
            if (PlayerPrefs.GetString("controlType") == "Swipe") {
                controls.TapBG.SetActive(false);
                controls.SwipeBG.SetActive(true);
            }
            else {
                controls.TapBG.SetActive(true);
                controls.SwipeBG.SetActive(false);
            }

        }
        else {
            // With no stored choice, Swipe is written as the default and shown as selected.
            PlayerPrefs.SetString("controlType", "Swipe");
            controls.TapBG.SetActive(false);
            controls.SwipeBG.SetActive(true);
        }
    }

    public void ItemsTab() {
        bucketList.gameObject.SetActive(false);
        itemList.gameObject.SetActive(true);
        settings.gameObject.SetActive(false);
        leaderboards.gameObject.SetActive(false);
    }

	public void leaderboardsTab() {
		bucketList.gameObject.SetActive(false);
		itemList.gameObject.SetActive(false);
		settings.gameObject.SetActive(false);
		leaderboards.gameObject.SetActive(true);
	}

    public void BucketTab() {
        bucketList.gameObject.SetActive(true);
        itemList.gameObject.SetActive(false);
        settings.gameObject.SetActive(false);
		leaderboards.gameObject.SetActive(false);
    }

	public void ButtonExitClick () {
		TabletController.SetTrigger("ExitTrigger");
		BuddyController.SetTrigger("BuddyExitTrigger");
		Player player = GameObject.FindGameObjectWithTag("Player").GetComponentInParent<Player>();
		// The flag is set to 1 only when the key already exists and the player is dead; a missing
		// key stays missing.
		if (player != null && PlayerPrefs.HasKey("playFailComic") && !player.IsAlive) 
		{
			PlayerPrefs.SetInt("playFailComic", 1);
		}
		StartCoroutine(Exit());
	}

	IEnumerator Exit() {
		// exitDelay counts real seconds so the exit animations can play while timeScale may still
		// be 0. Time is restored only just before the menu scene loads.
		float counter = Time.realtimeSinceStartup + exitDelay;
		while (counter > Time.realtimeSinceStartup)
		{
			yield return null;
		}
		Level.UnsubscribeEvents();
		Time.timeScale = 1;
		UtilityManager.LoadMasterMenu();
	}

	public void Retry () {
		// Pools are cleared and events unsubscribed before the current scene is reloaded by index.
		Level.ClearLevelPools();
		Level.UnsubscribeEvents();
		Application.LoadLevel(Application.loadedLevel);
	}
	public void ButtonRetryClick () {
		// Time is unfrozen first because Invoke counts scaled time and would not fire while
		// timeScale is 0.
		Time.timeScale = 1;
		TabletController.SetTrigger("ExitTrigger");
		BuddyController.SetTrigger("BuddyExitTrigger");
		Invoke("Retry", 1f);
	}

	public void Continue () {
	}
	public void ButtonContinueClick () {
		Time.timeScale = 1;
		TabletController.SetTrigger("ExitTrigger");
		BuddyController.SetTrigger("BuddyExitTrigger");
		// The menu stops taking input while the exit animations play.
		crashMenu.interactable = false;
	}
}

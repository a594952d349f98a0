/*
 * Runs the in-level pause menu and the end-of-level results menu. A cancel input toggles it open
 * as a pause screen, and EndLevelActivate opens it as a results screen. Both paths go through
 * Activate, which freezes time, fades the music down and fills in the planet, mode, distance and
 * star-stuff displays; for story levels it also starts TallyGoals to reveal the reward markers.
 * While the object is enabled on non-mobile builds, HandleConsoleInput polls buttons every frame
 * and routes them to the retry, continue and exit buttons. Play, Exit and Retry each call PauseOff
 * before resuming or loading a scene. A static per-mission dictionary, mirrored into PlayerPrefs,
 * and a static fail counter decide when super mode is offered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;				//added so that we can interact with the UI
using TeamUtility.IO;
using UnityEngine.EventSystems; // For specifying console inputs

public class CrashMenu2 : MonoBehaviour {
	/// <summary>
	/// Static, so the count survives Retry's scene reload. Each failed story end compares it with
	/// the target before incrementing it. Starting from 1, the first fail compares 1 and leaves 2,
	/// the second compares 2 and leaves 3, and the third compares 3 &gt;= 3 and offers super mode.
	/// Later fails keep offering it, because only SuperMode_No sets the counter back to 1.
	/// </summary>
	public static int superMode_failNumCur = 1;
	const int superMode_failNumTar = 3;
        /// <summary>
        /// Set by the first instance whose Awake runs; later instances leave it unchanged.
        /// </summary>
        public static CrashMenu2 instance = null;	// Instance

	/// <summary>
	/// Static so that PauseOff2 and the Paused property work without an instance. ToggleMenu reads
	/// it to choose between opening the menu and calling Play.
	/// </summary>
	private static bool paused = false;

    public Animator windowAnimator;
    public GameObject ContinueAnimation;

	public GameObject CrashMenu;

	public GameObject storyContent;     //  A) Content parent everything associated with story missions
    public GameObject storyTab;
    public GameObject bronzeGet;
    public GameObject silverGet;
    public GameObject goldenGet;
    public GameObject successGet;
    public GameObject failureGet;

    public GameObject arcadeContent;    //  B) Content parent everything associated with arcade missions
    public GameObject arcadeContentMobile;
    public GameObject arcadeTab;

    public GameObject settingsPC;
    public GameObject settingsPhone;

    public GameObject retryWarning;
	public GameObject exitWarning;

    public GameObject superModeWindow;
    public Selectable superModeToggleStart;

    public Text stashTabText;                       //  Text for of unlock pod menu
    public Toggle stashTab;							// A toggle to select the stash menu
    public GameObject StashNoAccess;

    public Toggle scoreTab_story;					// A toggle to select the score list menu
    public Toggle scoreTab_arcade;
    public Toggle prefsTab;							// A toggle to select the preferences menu

    public Toggle controlToggle_swipe;
    public Toggle controlToggle_tap;

	//----------------------------------------------------------------------------------------------------------------------------------------------- A

	[Header("Primary Buttons")]
	public Button exitButtonToggle;					// What the user clicks to end level (when in Pause menu)
	public Text exitButtonText;
	public Text exitButtonText3D;

	public Button retryButtonToggle;					// What the user clicks to replay level (when in Pause menu)
	public Text retryButtonText;
	public Text retryButtonText3D;

	public Button continueButtonToggle;				// What the user clicks to go to next level (when in End menu)
	public Text continueButtonText;
	public Text continueButtonText3D;

	public GameObject retryNoLoss;
	public GameObject exitNoLoss;


	[Header("Text Compoents")]
	public Text highscore;							// How far you fell in tha level
	public Text highscore3D;

	public Text currentStarStuff;
	public Text currentStarStuff3D;

	public Text acquiredStarStuff;
	public Text acquiredStarStuff3D;

	public Text story_bronzeReward;
	public Text story_bronzeReward3D;
	public Text story_silverReward;
	public Text story_silverReward3D;
	public Text story_goldenReward;
	public Text story_goldenReward3D;


	[Header("Planet Relative Assets")]
	public Text planetNameText;						// The name of the planet you played on
	public Text planetNameText3D;

	public Text missionTypeText;					// The mission type you just played (story or arcade)

	public Image planetImage;						// The planet image you played on
	public Sprite planetImageCentauri;
	public Sprite planetImageCalypso;
	public Sprite planetImageLoki;
	public Sprite planetImageBlackhole;
	
	public Image planetLineHighlight;				// A subtle distinction for when you play story or arcade (A border outline)
	public Sprite planetLineHighlightStory;
	public Sprite planetLineHighlightArcade;


	public Image stashIcon;
	public Image scoreIcon;
	public Sprite scoreStorySprite;
	public Sprite scoreArcadeSprite;

	public Animator targetMonsterAnim;

	/// <summary>
	/// Once true, ToggleMenu ignores cancel presses and Play exits the level instead of resuming
	/// it.
	/// </summary>
	private bool levelEnded;	// We use this to determine wether we are paused or in the end menu


	// Helpers for handling console input
	private List<Toggle> menuTabs;
	private int menuIndex = 0;
	/// <summary>
	/// Last selected tab object. UpdateMenuToggle switches a tab on only when the selection differs
	/// from this cache.
	/// </summary>
	private GameObject cachedSelection = null;
	/// <summary>
	/// Last stash item seen selected, so a StashToggle is switched on only when the selection moves
	/// to it.
	/// </summary>
	private GameObject stashCache = null;
	/// <summary>
	/// True while Activate is inside its minimum display delay; EndLevelActivate waits on it.
	/// </summary>
	private bool calculating;

	/// <summary>
	/// When set, Awake writes zero to every mission's saved super mode flag. The static dictionary
	/// is loaded from PlayerPrefs only when it is still null.
	/// </summary>
	public bool resetSuperMode;

	#region Events
	public delegate void ControlTypeChange(Player_Control.ControlType type);
	public static event ControlTypeChange OnControlTypeChange;

	public delegate void CrashMenuOpened();
	public static event CrashMenuOpened OnCrashMenuOpened;

	public delegate void CrashMenuClosed();
	public static event CrashMenuClosed OnCrashMenuClosed;
	#endregion

	public static bool Paused { get { return paused; } }

	/// <summary>
	/// Reset runs before the lazy load, so a first load in the session reads the zeroed values.
	/// </summary>
	void Awake () {
		if (instance == null) {
			instance = this;
		}

		if (resetSuperMode)
			ResetSuperModeMissions();

		if (superMode_missionsActive == null)
			superMode_missionsActive = SuperMode_GetDictionary();

        // Paired with the removal in OnDestroy and in EndLevelActivate; otherwise the static event
        // would keep calling a destroyed menu.
        Player_Control.OnCancel += ToggleMenu;
	}

	// Use this for initialization
	void Start () {
		// On consoles, repeated stick navigation is limited to five UI moves per second.
		if (Application.isConsolePlatform) {
			StandaloneInputModule SIP = EventSystem.current.currentInputModule.GetComponent<StandaloneInputModule> ();

			if (SIP != null) {
				SIP.inputActionsPerSecond = 5.0f;
			}
		}

        // DE-CLUTTER
        CanvasGroup cGroup = UtilityManager.GetGUI().GetComponent<CanvasGroup>();
        // Hides the in-game HUD and makes it non-interactive while the menu exists. DisableMenu
        // restores both before destroying the menu.
        if (cGroup != null) {
            cGroup.alpha = 0.0f;
            cGroup.interactable = false;
        }
        Canvas canvas = GetComponent<Canvas>();
        // Points the canvas at the main camera so it renders against the current scene's camera.
        if (canvas){
			canvas.worldCamera = Camera.main;
        }

		// Pause-mode labels; Activate and EndLevelActivate overwrite them for results.
		continueButtonText.text = "PLAY";
		continueButtonText3D.text = "PLAY";
		retryButtonText.text = "RETRY";
		retryButtonText3D.text = "RETRY";
		exitButtonText.text = "EXIT";
		exitButtonText3D.text = "EXIT";


		// A null goal means an arcade level, so the arcade score tab takes the first slot.
		if (UtilityManager.GetLevel().goal != null) {
			menuTabs = new List<Toggle> (new Toggle[] { scoreTab_story, stashTab, prefsTab });	// A list of every tab on our menu
		} else {
			menuTabs = new List<Toggle> (new Toggle[] { scoreTab_arcade, stashTab, prefsTab });	// A list of every tab on our menu
		}

		levelEnded = false;

		// The PC settings panel is shown and the phone panel hidden on every platform.
		if (settingsPhone != null) {
			settingsPhone.SetActive (false);
		}
		if (settingsPC != null) {
			settingsPC.SetActive (true);
		}

		// Searches inactive children too, and calls Awake by hand so the settings setup runs even
		// when that child is inactive and Unity has not called its Awake.
		SettingButtons[] settings = GetComponentsInChildren<SettingButtons> (true);
		if (settings != null && settings.Length > 0) {
			settings [0].Awake ();
		}
	}

	/// <summary>
	/// Disabling the object stops its coroutines, so each enable starts a fresh input loop. The
	/// condition also admits desktop and console players; HandleConsoleInput exits on its own when
	/// running on mobile. The HUD also stops taking clicks while the menu is enabled.
	/// </summary>
	void OnEnable () {
		if (Application.isMobilePlatform == false || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.isConsolePlatform) {
			StartCoroutine(HandleConsoleInput());
		}

		Player_GUI pg = UtilityManager.GetGUI ();
		if (pg != null) {
			CanvasGroup cg = pg.GetComponent<CanvasGroup> ();

			if (cg != null) {
				cg.interactable = false;
				cg.blocksRaycasts = false;
			}
		}
	}

	/// <summary>
	/// Gives the HUD its clicks and interactivity back; its alpha is left to DisableMenu.
	/// </summary>
	void OnDisable () {
		Player_GUI pg = UtilityManager.GetGUI ();
		if (pg != null) {
			CanvasGroup cg = pg.GetComponent<CanvasGroup> ();

			if (cg != null) {
				cg.interactable = true;
			    cg.blocksRaycasts = true;
			}
		}
	}
    // - - - - - - - - - - - - - - - - - - - -

    void OnDestroy ()
    {
        // OnCrashMenuClosed is raised only here, so listeners hear of the menu closing when the
        // object is destroyed, for example by DisableMenu or a scene load.
        Player_Control.OnCancel -= ToggleMenu;

		if (OnCrashMenuClosed != null) {
			OnCrashMenuClosed ();
		}
    }
	
    // - - - - - - - - - - - - - - - - - - - -

    void ToggleMenu () {
        // Cancel has no effect on the results screen. During play it opens the menu, and while
        // paused it resumes through Play.
        if (!levelEnded) {
			Debug.LogError ("TOGGLE ACTIVATION: " + Time.time);

            if (paused == false) {
                ActivateMenu ();
            }
            else {
                Play ();
            }
        }
    }

	// Same as toggle but just turning it ON (made this to not conflict with animation controller)
	static bool ignoreMenu = false;
	/// <summary>
	/// ignoreMenu is static and set through SetInputIgnore. While it is true, this method opens
	/// nothing, but Play can still close an open menu.
	/// </summary>
	public void ActivateMenu () {
		if (ignoreMenu) {
			return;
		}

		if (!levelEnded) {
			gameObject.SetActive (true);
			StartCoroutine (Activate ());
		}
	}

	// Same as turning on the menu but just at the level's end
	public IEnumerator EndLevelActivate (StoryGoals goals) {
		// Set first so that ToggleMenu and Play treat this as the results screen. The cancel
		// handler is removed so a pause toggle cannot close the results.
		levelEnded = true;
        gameObject.SetActive(true);

        Player_Control.OnCancel -= ToggleMenu;

		// Set the total stars stars ammount after a level is done
		if (UtilityManager.GetPlayer ().EquippedMod != Stash_ModName.GoldenHeart) {
			UtilityManager.SetCurrentStarStuff (UtilityManager.GetPlayer ().CurrentScore, false);
		}

        // ...only do this if it's story mode!
        if (goals != null)
        {
            // A GoalCriteria of 0 is treated as failure; Activate treats any value above 0 as a
            // pass. On failure, exit stays visible but locked behind its no-loss overlay.
            if (goals.GoalCriteria() == 0)
            {
				continueButtonToggle.gameObject.SetActive (false);
				exitButtonToggle.gameObject.SetActive (true);
				exitButtonToggle.interactable = false;
				exitNoLoss.gameObject.SetActive (true);
				exitButtonText.text = "GIVE UP...";
				exitButtonText3D.text = "GIVE UP...";

				int retVal;
				// Post-increment: the current count is compared with the target first and then
				// raised by one.
				if (superMode_failNumCur++ >= superMode_failNumTar) {
					// Offered only when the mission has an entry whose value is 0, meaning super
					// mode was never switched on and the mission has not been passed since.
					if (superMode_missionsActive.TryGetValue (goals.missionName.ToString (), out retVal)) {
						if (retVal == 0) {
							superModeWindow.SetActive (true);

							// Gives keyboard and controller users a selected element in the super
							// mode window.
							if ((Application.isConsolePlatform || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer) && superModeToggleStart != null) {
								EventSystem.current.SetSelectedGameObject (superModeToggleStart.gameObject);
							}
						}
					}
				}
			}
            else
            {
				// On a pass, the value stored for the mission becomes 3, or 2 if super mode was on
				// (value 1). Either nonzero value stops the super mode offer on later fails.
				continueButtonToggle.gameObject.SetActive (true);

				UIStoryOption.SetMissionBestTime (goals.missionName, UtilityManager.GetPlayer ().TotalDiveTime);

				int setVal = superMode_failNumTar;
				if (superMode_missionsActive.ContainsKey (goals.missionName.ToString()) && superMode_missionsActive [goals.missionName.ToString()] == 1) {
					setVal = superMode_failNumTar - 1;
				}

				// Written to both the dictionary and PlayerPrefs so the two stay in step.
				superMode_missionsActive [goals.missionName.ToString ()] = setVal;
				SuperMode_SetSingleVal (goals.missionName.ToString(), setVal);
            }
        }
        else
        {
			// Arcade runs have no next level, so continue is locked and blank.
			continueButtonToggle.interactable = false;
            continueButtonText.text = string.Empty;
			continueButtonText3D.text = string.Empty;
        }

		// set up score bars and other such things here
		yield return StartCoroutine(Activate (true));

		// Make the co-routines wait a little for the calculating to have finished
		while (calculating) {
			yield return null;
		}

		// Waits an extra 0.25 s after Activate. Unscaled time is used because PauseOn holds
		// Time.timeScale at zero, which would stall a scaled timer.
		float delay = 0.25f + Time.unscaledTime;
		while (delay > Time.unscaledTime) {
			yield return null;
		}
	}


	// Helper function for To determine and change the selection state of the menu in console mode
	void UpdateMenuToggle (ref GameObject cachedSelection) {
        // When controller navigation lands on one of the menu tabs, that tab's toggle is switched
        // on, so moving between tabs changes the page without a submit. Objects tagged CodeIgnore
        // are cached but not switched on. When nothing is selected, the cache is left as it is.
        if (EventSystem.current.currentSelectedGameObject == null) {
            return;
        }

		if (cachedSelection != EventSystem.current.currentSelectedGameObject) {
			// Find returns null when no tab matches, and the UnityEngine.Object bool conversion
			// turns that into false.
			if (menuTabs.Find (x => x.gameObject == EventSystem.current.currentSelectedGameObject)) {
				cachedSelection = EventSystem.current.currentSelectedGameObject;

				if (cachedSelection != null && cachedSelection.CompareTag("CodeIgnore") == false) {
					Toggle tempToggle = cachedSelection.GetComponent<Toggle>();


					if (tempToggle != null && menuTabs.Contains(tempToggle)) {
						tempToggle.isOn = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Only runs while the stash tab is on. The first selection seen just seeds stashCache, so that
	/// item is not switched on here. After that, each move onto a different StashToggle switches it
	/// on. Submit on an item still showing its default sprite calls RegisterEffect(true).
	/// </summary>
	void UpdateStashDisplays () {

		if (stashTab.isOn && EventSystem.current.currentSelectedGameObject != null) {
			if (stashCache == null) {
				stashCache = EventSystem.current.currentSelectedGameObject;
			}

			StashToggle stashToggle = EventSystem.current.currentSelectedGameObject.GetComponent<StashToggle> ();
			if (stashToggle != null) {
				// After we have control on a stash object, we can update things locally, poll for buttons at our cache
				if (stashCache != EventSystem.current.currentSelectedGameObject) {
					stashCache = EventSystem.current.currentSelectedGameObject;
					stashToggle.Toggle.isOn = true;
				}

				// Make sure our cache exists and has it propagate around
				if (InputManager.GetButtonDown("Submit", PlayerID.One) && stashToggle.Toggle.image.sprite == stashToggle.defaultImage) {
					stashToggle.RegisterEffect (true);
				}
			}
		}
	}

	/// <summary>
	/// Runs until the object is disabled. Only one action is taken per frame, in the order retry,
	/// continue, exit.
	/// </summary>
	IEnumerator HandleConsoleInput () {
        if (Application.isMobilePlatform) {
            yield break;
        }

		// Skips the enable frame, so a button press on that frame is not read a second time as a
		// menu command.
		yield return null;

		while (true) {
			UpdateMenuToggle (ref cachedSelection);
			UpdateStashDisplays ();

			bool quitResult = false;
			// With the keyboard scheme, Q exits and Cancel continues. With any other scheme,
			// Cancel exits and AltInput2 continues. AltInput1 retries in both.
			if (InputManager.PlayerOneConfiguration.name == "KeyboardAndMouse") {
				if (InputManager.GetKeyDown (KeyCode.Q)) {
					quitResult = true;
				}
			} else {
				if (InputManager.GetButtonDown ("Cancel", PlayerID.One)) {
					quitResult = true;
				}
			}


			bool continueResult = false;
			if (InputManager.PlayerOneConfiguration.name == "KeyboardAndMouse") {
				if (InputManager.GetButtonDown ("Cancel", PlayerID.One)) {
					continueResult = true;
				}
			} else  {
				if (InputManager.GetButtonDown ("AltInput2", PlayerID.One)) {
					continueResult = true;
				}
			}


			if (InputManager.GetButtonDown ("AltInput1", PlayerID.One)) {
				// On the results screen, Retry is called directly. While paused, the button
				// receives a click and a submit event instead, so whatever it is wired to in the
				// scene runs, and only when it is interactable.
				if (levelEnded) {
					Retry ();
				} else {
					retryButtonToggle.OnPointerClick(new PointerEventData(EventSystem.current));
					retryButtonToggle.OnSubmit (new BaseEventData (EventSystem.current));
				}
			} else if (continueResult) {
				// Continue is skipped while its button is hidden, for example after a failed story
				// run.
				if (continueButtonToggle.gameObject.activeInHierarchy) {
					continueButtonToggle.OnPointerClick(new PointerEventData(EventSystem.current));
					continueButtonToggle.OnSubmit (new BaseEventData (EventSystem.current));
				}
			} else if (quitResult) {
				if (levelEnded) {
					Exit ();
				} else {
					exitButtonToggle.OnPointerClick(new PointerEventData(EventSystem.current));
					exitButtonToggle.OnSubmit (new BaseEventData (EventSystem.current));
				}
			}

            yield return null;
		}

	}

	/// <summary>
	/// Changes volume by 0.5 per unscaled second. Fading out aims at a quarter of the music
	/// setting: with a setting of 0.8, the volume falls from 0.8 to 0.2 in 1.2 s, and fading back
	/// in rises from 0.2 to 0.8 in 1.2 s. If the volume is already past the target, the loop is
	/// skipped. The final assignment snaps any overshoot to the exact target.
	/// </summary>
	IEnumerator _FadeMusic (bool fadeIn) {
		AudioSource aud = MyAudioManager.instance.gameMusic;
		float increment = 0.5f;
		float target = SettingButtons.GetMusicVolume();

		if (fadeIn == false) {
			increment = -0.5f;
			target *= 0.25f;

			while (aud.volume > target) {
				aud.volume += increment * Time.unscaledDeltaTime;
				yield return null;
			}
		}
		else{
			while (aud.volume < target) {
				aud.volume += increment * Time.unscaledDeltaTime;
				yield return null;
			}
		}

		aud.volume = target;
	}



	/// <summary>
	/// Shared by pause and results. saveScores is true only for the results path, which lets
	/// TallyGoals save mission progress. The coroutine keeps calculating true for at least 1.5
	/// unscaled seconds, and EndLevelActivate waits on that.
	/// </summary>
	IEnumerator Activate (bool saveScores = false)
	{
		// Both score tabs are switched on so the score page shows whichever mode is active.
		scoreTab_arcade.isOn = true;	// We want to display the score list when we open the menu
		scoreTab_story.isOn = true;

		Player player = UtilityManager.GetPlayer();

		PauseOn();									// Freeze time
		StartCoroutine (_FadeMusic (false));
		calculating = true;
		float delay = 1.5f + Time.unscaledTime;


		currentStarStuff.text = UtilityManager.GetCurrentStarStuff().ToString();
		currentStarStuff3D.text = UtilityManager.GetCurrentStarStuff().ToString();

		StoryGoals _goals = UtilityManager.GetLevel().goal;

		string missionTypeTitle; // To define if it's ALPHA or BETA!

		if (_goals != null) { // Are we a story mission...?/
			// On non-mobile builds, the score tab is selected unless EndLevelActivate has already
			// selected the super mode toggle. The arcade branch makes the same check without the
			// mobile condition.
			if (superModeToggleStart != null && Application.isMobilePlatform == false) {
				if (EventSystem.current.currentSelectedGameObject != superModeToggleStart.gameObject) {
					EventSystem.current.SetSelectedGameObject(scoreTab_story.gameObject);
				}
			} else {
				EventSystem.current.SetSelectedGameObject(scoreTab_story.gameObject);
			}

			planetLineHighlight.sprite = 	planetLineHighlightStory;
			missionTypeText.text =			"Story Mode";
			missionTypeTitle = 				"Beta"; // Story mode BETA!
			scoreIcon.sprite = 				scoreStorySprite;

			// The target monster's animator state is named after the EnemyTarget value; NULL hides
			// it.
			UIStoryOption.EnemyTarget target = UIStoryText.ReturnMissionTarget (_goals.missionName);
			if (target != UIStoryOption.EnemyTarget.NULL) {
				targetMonsterAnim.gameObject.SetActive (true);
				targetMonsterAnim.Play (target.ToString ());
			}
			else{
				targetMonsterAnim.gameObject.SetActive (false);
			}
		}
		else { 
			if (superModeToggleStart != null) {
				if (EventSystem.current.currentSelectedGameObject != superModeToggleStart.gameObject) {
					EventSystem.current.SetSelectedGameObject(scoreTab_arcade.gameObject);
				}
			} else {
				EventSystem.current.SetSelectedGameObject(scoreTab_arcade.gameObject);
			}

			planetLineHighlight.sprite = 	planetLineHighlightArcade;
			missionTypeText.text = 			"Arcade Mode";
			missionTypeTitle = 				"Alpha"; // Arcade mode ALPHA
			scoreIcon.sprite = 				scoreArcadeSprite;
  		}

		// Cached so UpdateMenuToggle does not treat this initial selection as a new tab choice.
		cachedSelection = EventSystem.current.currentSelectedGameObject;

		// Any planet other than the three named ones falls back to Centauri. A story run on Loki,
		// for example, gets the title "Beta Loki".
		PlanetChoices planet = (PlanetChoices)SurfaceButtons.GetCurrentPlanet();

		if (planet == PlanetChoices.BlackHole) {
			missionTypeTitle += " Blackhole";
			planetImage.sprite = planetImageBlackhole;
		}
		else if (planet == PlanetChoices.AlphaCalypso) {
			missionTypeTitle += " Calypso";
			planetImage.sprite = planetImageCalypso;
		}
		else if (planet == PlanetChoices.AlphaLoki) {
			missionTypeTitle += " Loki";
			planetImage.sprite = planetImageLoki;
		}
		else {
			missionTypeTitle += " Centauri";
			planetImage.sprite = planetImageCentauri;
		}

		planetNameText.text = missionTypeTitle;
		planetNameText3D.text = missionTypeTitle;

		// Absolute value, truncated to an int: a DistanceFallen of -1234.7 becomes 1234.
		int fallDistance = (int) Mathf.Abs (UtilityManager.GetPlayer ().DistanceFallen);

		if (levelEnded) {
			int goalStarStuff = 0;
			if (_goals != null) { // Are we a story mission...?/
				if (_goals.GoalCriteria () > 0) { // Do we pass the goals...?/
					int _score = _goals.GoalCriteria();

					// Completion progress is reported with false on every pass, and again with
					// true when all three tiers are met.
					MarketplaceScript.CheckLevelCompletionProgress((PlanetChoices)SurfaceButtons.GetCurrentPlanet(), _goals.missionName, false);

					if (_score >= 3) {
						MarketplaceScript.CheckLevelCompletionProgress((PlanetChoices)SurfaceButtons.GetCurrentPlanet(), _goals.missionName, true);
					}

					StoryGoals.SetMissionSuccess (_goals.missionName, true, MissionCheckVariant.Base);

					continueButtonToggle.gameObject.SetActive (true);
					continueButtonText.text = "NEXT";
					continueButtonText3D.text = "NEXT";
					
					retryButtonText.text = "RETRY";
					retryButtonText3D.text = "RETRY";
					
					retryButtonToggle.interactable = false;
					retryNoLoss.gameObject.SetActive (true);
					
					exitButtonToggle.gameObject.SetActive (false);
					
					successGet.SetActive (true);
					failureGet.SetActive(false);

					// This is to preven the score from showing nothing when completing survival targets
					if (_goals.survival == false && _goals.endingCriteria[0] != null) {
						fallDistance = (int) _goals.endingCriteria[0].TargetValue;
					}

					// Rewards are only added when the Golden Heart mod is not equipped
					if (UtilityManager.GetPlayer ().EquippedMod != Stash_ModName.GoldenHeart) {
						if (_goals.GoalCriteria () == 1) {
							goalStarStuff = _goals.BronzeReward;
							UtilityManager.SetCurrentStarStuff (_goals.BronzeReward, false);
						} else if (_goals.GoalCriteria () == 2) {
							goalStarStuff = _goals.SilverReward;
							UtilityManager.SetCurrentStarStuff (_goals.SilverReward, false);
						} else {
							goalStarStuff = _goals.GoldenReward;
							UtilityManager.SetCurrentStarStuff (_goals.GoldenReward, false);
						}
					}

				} else {	// Goals were not met
					continueButtonToggle.gameObject.SetActive (false);
					retryButtonToggle.interactable = false;
					retryNoLoss.gameObject.SetActive(true);
					retryButtonText.text = "TRY AGAIN?";
					retryButtonText3D.text = "TRY AGAIN?";
					
					exitButtonToggle.gameObject.SetActive (true);
					
					successGet.SetActive (false);
					failureGet.SetActive(true);
				}
			}
			else { // ARCADE!!
				// Arcade results lock retry and exit behind their no-loss overlays and record the
				// run's distance, score and kills.
				successGet.SetActive (false);
				failureGet.SetActive(false);

				// Dissalow flying around with no consequences, so disable buttons
				retryButtonToggle.interactable = false;
				retryNoLoss.gameObject.SetActive(true);

				exitButtonToggle.interactable = false;
				exitNoLoss.gameObject.SetActive(true);
				continueButtonToggle.gameObject.SetActive (false);

				MarketplaceScript.LogArcadeStats((PlanetChoices)SurfaceButtons.GetCurrentPlanet(),(long)Mathf.Abs (player.DistanceFallen), player.CurrentScore, player.TotalKills);
                PCLeaderboards.SetArcadeScores((PlanetChoices)SurfaceButtons.GetCurrentPlanet(), Mathf.Abs(player.DistanceFallen), player.CurrentScore, player.TotalKills);
			}

			// Recorded for every ended run, story or arcade.
			MarketplaceScript.LogTotalStats((long)Mathf.Abs (player.DistanceFallen), player.CurrentScore, player.TotalKills);

			// The shown gain is the run score plus any goal reward: a score of 150 with a bronze
			// reward of 50 shows "+200".
			acquiredStarStuff.text = "+" + (UtilityManager.GetPlayer ().CurrentScore + goalStarStuff).ToString ();
			acquiredStarStuff3D.text = "+" + (UtilityManager.GetPlayer ().CurrentScore + goalStarStuff).ToString ();	

			// The stash tab is usable only on the results screen.
			ShowStashTab (true);
			// Console navigation forms a ring: score, stash, prefs, then back to score.
			if (Application.isConsolePlatform) {
				if (_goals != null) {
					Navigation scoreNav = 	scoreTab_story. navigation;
					Navigation stashNav = 	stashTab.       navigation;
					Navigation prefsNav = 	prefsTab.       navigation;

					scoreNav.selectOnRight = stashTab;
					stashNav.selectOnLeft = scoreTab_story;
					stashNav.selectOnRight = prefsTab;
					prefsNav.selectOnLeft = stashTab;
					prefsNav.selectOnRight = scoreTab_story;

					scoreTab_story.navigation = scoreNav;
					stashTab.navigation = 		stashNav;
					prefsTab.navigation = 		prefsNav;
				} else {
					continueButtonToggle.interactable = false;
					continueButtonText.text = string.Empty;
					continueButtonText3D.text = string.Empty;

					Navigation scoreNav = 	scoreTab_arcade. navigation;
					Navigation stashNav = 	stashTab.        navigation;
					Navigation prefsNav = 	prefsTab.        navigation;

					scoreNav.selectOnRight = stashTab;
					stashNav.selectOnLeft = scoreTab_arcade;
					stashNav.selectOnRight = prefsTab;
					prefsNav.selectOnLeft = stashTab;
					prefsNav.selectOnRight = scoreTab_arcade;

					scoreTab_arcade.navigation = scoreNav;
					stashTab.navigation = 		stashNav;
					prefsTab.navigation = 		prefsNav;
				}
			}
		}
		else {
			// While paused, the stash is left out and console navigation alternates between the
			// score and prefs tabs only.
			if (Application.isConsolePlatform) {
				if (_goals != null) {
					Navigation scoreNav = 	scoreTab_story. navigation;
					Navigation prefsNav = 	prefsTab.       navigation;

					scoreNav.selectOnLeft = prefsTab;
					scoreNav.selectOnRight = prefsTab;
					prefsNav.selectOnRight = scoreTab_story;
					prefsNav.selectOnLeft = scoreTab_story;

					scoreTab_story.navigation = scoreNav;
					prefsTab.navigation = 		prefsNav;
				} else {
					Navigation scoreNav = 	scoreTab_arcade. navigation;
					Navigation prefsNav = 	prefsTab.        navigation;

					scoreNav.selectOnLeft = prefsTab;
					scoreNav.selectOnRight = prefsTab;
					prefsNav.selectOnRight = scoreTab_arcade;
					prefsNav.selectOnLeft = scoreTab_arcade;

					scoreTab_arcade.navigation = scoreNav;
					prefsTab.navigation = 		prefsNav;
				}
			}

			continueButtonText.text = "PLAY";
			continueButtonText3D.text = "PLAY";
			retryButtonText.text = "RETRY";
			retryButtonText3D.text = "RETRY";

			acquiredStarStuff.text = "+" + (UtilityManager.GetPlayer().CurrentScore).ToString();
			acquiredStarStuff3D.text = "+" + (UtilityManager.GetPlayer().CurrentScore).ToString();

			// Greys out the stash tab and shows the no-access panel.
			ShowStashTab (false);
		}

		string scoreAmount = Mathf.Abs (fallDistance) + "M";

		// The player is moved to the shown depth; with the survival override, a 2000 target puts
		// the wrapper at y = -2000.
		player.Wrapper.position = new UnityEngine.Vector3 (player.Wrapper.position.x, -fallDistance, player.Wrapper.position.z);
		highscore.text = scoreAmount;
		highscore3D.text = scoreAmount;




		/** Case 11 000 **/
		if (_goals != null) {
			storyContent.SetActive (true);
			storyTab.SetActive (true);

			arcadeContent.SetActive( false );
			arcadeTab.SetActive( false );

			// TallyGoals runs alongside this coroutine and is not awaited by it.
			int levelScore = UtilityManager.GetLevel().goal.GoalCriteria();
			StartCoroutine (TallyGoals (levelScore, saveScores));		
		}
		/** Case 00 111 **/
		else {
			storyContent.SetActive (false);
			storyTab.SetActive (false);

			arcadeContent.SetActive(true);
			arcadeTab.SetActive( true );
		}

		// Raised on every activation, for both pause and results.
		if (OnCrashMenuOpened != null) {
			OnCrashMenuOpened ();
		}
		
		while (delay > Time.unscaledTime) {
			yield return null;
		}

		calculating = false;
	}

	/// <summary>
	/// Fills in the reward labels, then reveals the tier markers up to the score. A 0.25 s unscaled
	/// gap follows each marker that was newly shown. With all markers hidden and a score of 3:
	/// bronze, a 0.25 s wait, silver, another wait, then gold. A marker that was already active
	/// leaves delay unchanged, so no extra wait is added for it. A score of 1 or less sets the
	/// markers at once.
	/// </summary>
	IEnumerator TallyGoals (int score, bool saveScores = false) {
		float delay = 0.0f;

		StoryGoals _goals = UtilityManager.GetLevel().goal;

		story_bronzeReward.text = "+" + _goals.BronzeReward;
		story_bronzeReward3D.text = "+" + _goals.BronzeReward;
		
		story_silverReward.text = "+" + _goals.SilverReward;
		story_silverReward3D.text = "+" + _goals.SilverReward;

		story_goldenReward.text = "+" + _goals.GoldenReward;
		story_goldenReward3D.text = "+" + _goals.GoldenReward;

		if ( score >= 3) {
			// Success is saved cumulatively, Base through the reached tier, and only on the
			// results path.
			if (saveScores) {
				StoryGoals.SetMissionSuccess (_goals.missionName, true, MissionCheckVariant.Base);
				StoryGoals.SetMissionSuccess (_goals.missionName, true, MissionCheckVariant.Bronze);
				StoryGoals.SetMissionSuccess (_goals.missionName, true, MissionCheckVariant.Silver);
				StoryGoals.SetMissionSuccess (_goals.missionName, true, MissionCheckVariant.Gold);
			}

			if( bronzeGet.activeSelf == false ) {
				bronzeGet.SetActive( true );
				delay = 0.25f + Time.unscaledTime;
			}
			while(delay > Time.unscaledTime){
				yield return null;
			}
			if( silverGet.activeSelf == false ) {
				silverGet.SetActive( true );
				delay = 0.25f + Time.unscaledTime;
			}
			while(delay > Time.unscaledTime){
				yield return null;
			}
			if( goldenGet.activeSelf == false ) {
				goldenGet.SetActive( true );
			}
		}
		else if ( score == 2 ){
			if (saveScores) {
				StoryGoals.SetMissionSuccess (_goals.missionName, true, MissionCheckVariant.Base);
				StoryGoals.SetMissionSuccess (_goals.missionName, true, MissionCheckVariant.Bronze);
				StoryGoals.SetMissionSuccess (_goals.missionName, true, MissionCheckVariant.Silver);
			}

			if( bronzeGet.activeSelf == false ) {
				bronzeGet.SetActive( true );
				delay = 0.25f + Time.unscaledTime;
			}
			while(delay > Time.unscaledTime){
				yield return null;
			}
			if( silverGet.activeSelf == false ) {
				silverGet.SetActive( true );
			}
			goldenGet.SetActive( false );
		}
		else if ( score == 1 ){
			if (saveScores) {
				StoryGoals.SetMissionSuccess (_goals.missionName, true, MissionCheckVariant.Base);
				StoryGoals.SetMissionSuccess (_goals.missionName, true, MissionCheckVariant.Bronze);
			}

			bronzeGet.SetActive( true );
			silverGet.SetActive( false );
			goldenGet.SetActive( false );
		}
		else{
			bronzeGet.SetActive( false );
			silverGet.SetActive( false );
			goldenGet.SetActive( false );
		}
	}

	/// <summary>
	/// Hiding the stash turns on StashNoAccess; showing it does not turn that panel off.
	/// </summary>
	public void ShowStashTab(bool display)
	{
		stashTab.interactable = display;
		if(display)
		{
			stashTabText.color = Color.white;
			stashIcon.color = Color.white;
		}
		else
		{
			// Grey at 85 out of 255 on each colour channel marks the tab as unavailable.
			stashTabText.color = new Color32(85,85,85,255);
			stashIcon.color = new Color32(85,85,85,255);

			StashNoAccess.SetActive(true);
		}
	}

	/// <summary>
	/// MaintainPause is started on every call and keeps timeScale at zero while paused is true.
	/// </summary>
	public void PauseOn () {
		Time.timeScale = 0.0f;
		paused = true;
		StartCoroutine (MaintainPause ());
	}

	/// <summary>
	/// Puts timeScale back to zero on any frame where something else has changed it; the loop ends
	/// once paused is cleared.
	/// </summary>
	private IEnumerator MaintainPause () {
		while (paused) {
			if (Time.timeScale != 0.0f) {
				Time.timeScale = 0.0f;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Clearing paused ends the MaintainPause loop on its next frame. It also hides both warnings
	/// and unlocks all three buttons.
	/// </summary>
	public void PauseOff () {
		StopCoroutine (MaintainPause ());

		Time.timeScale = 1.0f;
		paused = false;

		retryWarning.gameObject.SetActive (false);
		exitWarning.gameObject.SetActive (false);

		// Makes the buttons active;
		exitButtonToggle.interactable = true;
		retryButtonToggle.interactable = true;
		continueButtonToggle.interactable = true;
	}

	/// <summary>
	/// Restores time without touching any menu UI, so it can be called when no menu instance
	/// exists.
	/// </summary>
	public static void PauseOff2 () {
		Time.timeScale = 1.0f;
		paused = false;
	}

	#region Settings
	/// <summary>
	/// Saves the choice under "controlType" and tells listeners right away.
	/// </summary>
	public void SwipeControls () {
		PlayerPrefs.SetString ("controlType", "Swipe");
		if (OnControlTypeChange != null) {
			OnControlTypeChange (Player_Control.ControlType.Swipe);
		}
	}

	public void TapControls () {
		PlayerPrefs.SetString ("controlType", "Tap");
		if (OnControlTypeChange != null) {
			OnControlTypeChange (Player_Control.ControlType.Tap);
		}
	}
	#endregion


	// Called for when you click continue on the main pause menu
	public void Play () {
		// Does nothing unless the game is paused.
		if (paused == false) {
			return;
		}

		StoryGoals _goals = UtilityManager.GetLevel ().goal;
		// Time is restored before Invoke, which runs on scaled time, so the 0.5 s delay before
		// DisableMenu can elapse.
		PauseOff();

        // Check if an end condition has been met. This means it's a completed end menu menu. Prevents you from returning to story missions and trying to do anything.
        if (levelEnded == false)
        {
			windowAnimator.SetTrigger("Slider");

			// Run on the audio manager rather than here, because this object is destroyed 0.5 s
			// later and its own coroutines would stop.
			MyAudioManager.instance.StartCoroutine (_FadeMusic (true));

            // The start-dive prefab is loaded from Resources when none is assigned in the
            // inspector.
            if (ContinueAnimation == null)
                ContinueAnimation = Instantiate(Resources.Load("Dives/2 Start")) as GameObject;
            
            ContinueAnimation.gameObject.SetActive(true);
			Animator skyEnterAnimator = ContinueAnimation.GetComponentInChildren<Animator>();

            Invoke("DisableMenu", 0.5f);
        }
        else {
			// After a story result, the mission is recorded so the next level can continue from
			// it, except for the three chapter-final missions. Those, like arcade runs, store
			// Continue as 0.
			if (_goals != null && _goals.missionName != MissionName.MissionCentauri25 &&
                _goals.missionName != MissionName.MissionCalypso25 &&
                _goals.missionName != MissionName.MissionLoki25)
            {
                PlayerPrefs.SetInt("Continue", 1);
				SurfaceButtons.continuedMission = _goals.missionName;
            }
            else
            {
                PlayerPrefs.SetInt("Continue", 0);
            }

			Exit ();
		}
	}

	/// <summary>
	/// Restores the HUD, then destroys the menu, which runs OnDestroy and raises OnCrashMenuClosed.
	/// </summary>
	private void DisableMenu ()
	{
		CanvasGroup cGroup = UtilityManager.GetGUI ().GetComponent<CanvasGroup> ();
		if (cGroup != null) {
			cGroup.alpha = 1.0f;
			cGroup.interactable = true;
		}

		Destroy (gameObject);
	}

	#region SuperMode
	/// <summary>
	/// Writes 0 under the super mode key of every MissionName, then saves once.
	/// </summary>
	public void ResetSuperModeMissions () {
		string[] names = System.Enum.GetNames (typeof(MissionName));
		for (int i = 0; i < names.Length; i++) {
			PlayerPrefs.SetInt ("superMode_activeMissions_" + names[i], 0);
		}

		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Keys are MissionName enum names. Values in use here are 0 (off), 1 (on, set by
	/// SuperMode_Yes), and 2 or 3 (written after a pass).
	/// </summary>
	private static Dictionary<string, int> superMode_missionsActive;
	public static Dictionary<string, int> SuperMode_missionsActive {
		get {
			if (superMode_missionsActive == null)
				superMode_missionsActive = SuperMode_GetDictionary ();

			return superMode_missionsActive;
		}
	}

	/// <summary>
	/// Needs a story goal. Marks the mission as in super mode, then reloads the level through
	/// Retry.
	/// </summary>
	public void SuperMode_Yes () {
		superMode_missionsActive [UtilityManager.GetLevel().goal.missionName.ToString()] = 1;
		SuperMode_SetSingleVal (UtilityManager.GetLevel().goal.missionName.ToString (), 1);
		PauseOff ();
		Retry ();
	}

	/// <summary>
	/// Setting the counter back to 1 means three more failed ends before the window is offered
	/// again.
	/// </summary>
	public void SuperMode_No () {
		superModeWindow.gameObject.SetActive (false);
		superMode_failNumCur = 1;
	}

	/// <summary>
	/// Writes every entry, then saves once.
	/// </summary>
	public static void SuperMode_SetDictionary (Dictionary<string, int> dict) {
		foreach (string key in dict.Keys) {
			PlayerPrefs.SetInt ("superMode_activeMissions_" + key, dict [key]);
		}

		PlayerPrefs.Save ();
	}

	public static void SuperMode_SetSingleVal (string key, int val) {
		PlayerPrefs.SetInt ("superMode_activeMissions_" + key, val);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Builds a dictionary with one entry per MissionName; missing prefs read as 0.
	/// </summary>
	public static Dictionary<string, int> SuperMode_GetDictionary () {
		Dictionary<string, int> newDictionary = new Dictionary<string, int> ();

		string[] names = System.Enum.GetNames (typeof(MissionName));
		for (int i = 0; i < names.Length; i++) {
			newDictionary [names [i]] = PlayerPrefs.GetInt ("superMode_activeMissions_" + names [i], 0);
		}

		return newDictionary;
	}
	#endregion

	// Called for when you click exit on the pause menu
	public void Exit() {
		// Each chapter-final mission leads to its comic scene; anything else returns to the
		// console menu. PauseOff runs first so the next scene starts with timeScale 1. A
		// MissionManager on this object is preferred over a direct scene load.
		string sceneToLoad = "MasterMenuConsole";

		StoryGoals _goals = UtilityManager.GetLevel().goal;
		if (_goals != null)
		{
			if (_goals.missionName == MissionName.MissionCentauri25)
			{
				sceneToLoad = "Ch1toCh2_Comic";
			}
			else if (_goals.missionName == MissionName.MissionCalypso25)
			{
				sceneToLoad = "Ch2toCh3_Comic";
			}
			else if (_goals.missionName == MissionName.MissionLoki25)
			{
				sceneToLoad = "Ch3toEnd_Comic";
			}
		}

		PauseOff ( );

		MissionManager manager = GetComponent<MissionManager>();
		if( manager != null )
		{
			manager.LoadMission(sceneToLoad);
		}
		else
		{
			Application.LoadLevel(sceneToLoad);
		}
	}

	/// <summary>
	/// Reloads the current scene by index; the static skipDialogue flag tells StoryDialog to skip
	/// dialogue on the reload.
	/// </summary>
	public void Retry () {
		StoryDialog.skipDialogue = true;
		PauseOff ();
		Application.LoadLevel (Application.loadedLevel);
	}

	/// <summary>
	/// Unlocks the buttons again; continue is unlocked only during a pause, never on the results
	/// screen.
	/// </summary>
	public void Retry_No () {
		if (levelEnded == false) {
			continueButtonToggle.interactable = true;
		}
		exitButtonToggle.interactable = true;

		retryButtonToggle.interactable = true;
	}




	public static bool IgnoreMenu {
		get {
			return ignoreMenu;
		}
	}

	/// <summary>
	/// Stores the flag that ActivateMenu checks before opening.
	/// </summary>
	public static void SetInputIgnore (bool ignore) {
		Debug.LogError ("IGNORING");
		ignoreMenu = ignore;
	}

}

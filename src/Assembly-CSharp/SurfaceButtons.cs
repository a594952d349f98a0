/*
 * Runs the main menu scene: picking a planet swaps the surface prefab, highlights and tab art, and
 * opening a tab loads a menu prefab from Resources while the previous one slides out. PlayerPrefs
 * carry state between scene loads: the selected planet, a pending planet unlock, the continue
 * flag, the tutorial flag and purchase keys. Static fields pass the pending shop item, map and
 * focus override between this class and the shop, stash and mission scripts. Start replays any
 * pending unlock through UnlockPlanet, which waits on the shared pop-up window before it animates
 * the locks. TriggerMenu creates each menu, and the ExitInputCheck and Console_InputCheck
 * coroutines poll controller input around it each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Spine.Unity;


// Planet selection and main menu layout behaviors
public class SurfaceButtons : MonoBehaviour {
	//Music and sounds
	public AudioSource radioAudio;
	[SerializeField]
	private AudioClip[] defaultRadioClip;                                   //Map music
	[SerializeField]
	private AudioClip clip_red, clip_twwp, clip_cc, clip_song1, clip_song2, clip_song3;  //Store items

	public AudioSource ccAudio;
	public AudioSource buttonAudio3;
	/// <summary>
	/// Receives the PowerOn and PowerOff triggers from the radio methods; OnMusicPreview also
	/// switches this object's Button on and off.
	/// </summary>
	public Animator radio;

	//Divers
	public Animator diverAnim;
	/// <summary>
	/// UpdateDiverSkin swaps this sprite sheet when the Buddy skin changes.
	/// </summary>
	public ReSkin buddySkin;

	//Menus
	[Header("Menu Objects")]
	public GameObject menusWrapper;
	/// <summary>
	/// Used only in Awake, which initializes its first SettingButtons and then destroys it.
	/// </summary>
	public GameObject settingsMenu;
	/// <summary>
	/// The open menu instance, parented under menusWrapper, or null when no menu is open;
	/// ExitInputCheck stops once it becomes null.
	/// </summary>
	GameObject curMenu;

	//Misc
	[Header("Misc Objects")]
	public GameObject settingsPC;
	public GameObject settingsPhone;
	public GameObject oreWindowPC;
	public GameObject ExitButtonPC;
	public GameObject oreWindowPhone;
	public GameObject dayNightCircle;

	/// <summary>
	/// The four star-stuff labels are each optional; Start and UpdateStarStuff skip the null ones.
	/// </summary>
	public Text currentStarStuff;
	public Text currentStarStuff3D;
	public Text currentStarStuff2;
	public Text currentStarStuff3D2;

	/// <summary>
	/// Awake fills the analog TV, photo filter and vignette fields from components on this object,
	/// and Start switches those three off.
	/// </summary>
	[HideInInspector]public CC_AnalogTV 		colorful_analogTV;
	[HideInInspector]public CC_BrightnessContrastGamma colorful_brightness;
	[HideInInspector]public CC_Blend			colorful_blend;
	[HideInInspector]public CC_PhotoFilter 		colorful_photofilter;
	[HideInInspector]public CC_FastVignette 	colorful_vignette;

	/// <summary>
	/// Awake collects these six tabs into menuTabs, which UpdateMenuToggle uses to tell a tab apart
	/// from a toggle inside a menu.
	/// </summary>
	public Toggle toggleMenuMid_story;
	public Toggle toggleMenuMid_arcade;
	public Toggle toggleMenuMid_stash;
	public Toggle toggleMenuMid_shop;
	public Toggle toggleMenuMid_prefs;
	public Toggle toggleMenuMid_exit;

	public Animator animatorMenuMid_stash;
	public Animator animatorBuyMore;

	/// <summary>
	/// Awake turns on the toggle that matches the saved planet; the bumper handlers in
	/// Console_InputCheck select and turn them on as well.
	/// </summary>
	public Toggle toggleCentauri;
	public Toggle toggleCalypso;
	public Toggle toggleLoki;
	public Toggle toggleBlackHole;

	/// <summary>
	/// SetPlanetaryMode turns on the highlight of the chosen planet and turns the other three off.
	/// </summary>
	public GameObject centauriButtonHighlight;
	public GameObject calypsoButtonHighlight;
	public GameObject lokiButtonHighlight;
	public GameObject blackholeButtonHighlight;

    /// <summary>
    /// Lock overlays on the Calypso and Loki toggles; they are hidden at once by
    /// UnlockPlanetImmediate, or after the "Unlocked" animation in UnlockPlanet.
    /// </summary>
    public Animator calypsoLock;
    public Animator lokiLock;

    /// <summary>
    /// UnlockPlanet turns this banner off and on again before each unlock trigger, so its animation
    /// restarts from the beginning.
    /// </summary>
    public GameObject planetLock;
    public Animator planetLockAnim;
    public Text planetLockText;
    public Text planetLockText3D;

	public Image storyTabImage;
	public Image arcadeTabImage;

	/// <summary>
	/// The instantiated planet surface; SetPlanetaryMode destroys it before it loads the next one.
	/// </summary>
	GameObject curSurface;
	public Transform surfaceWrapper;

	public Sprite centauri_planetImage;
	public Sprite calypso_planetImage;
	public Sprite loki_planetImage;
	public Sprite blackhole_planetImage;

	/// <summary>
	/// Purchase key of the item being bought; ConfirmPurchase registers it, and SetStashSelection
	/// matches stash toggles whose Name appears inside it.
	/// </summary>
	public static string currentItemChoice = null;
	public static StashSkinType currentItemType;
	/// <summary>
	/// ConfirmPurchase checks this price against the balance and deducts it as a negative amount.
	/// </summary>
	public static int currentItemPrice;

	/// <summary>
	/// The three pop-ups share one parent window; UnlockPlanet shows one of them together with the
	/// parent and waits until something else hides the parent.
	/// </summary>
	public GameObject popUp_planet1Completed;
	public GameObject popUp_planet2Completed;
	public GameObject popUp_gameCompleted;

	public GameObject popUp_planet1Suit;
	public GameObject popUp_planet2Suit;
	public GameObject popUp_planet3Suit;
	/// <summary>
	/// Initialized by LoginToSocialDelayed about one second after the title screen is clicked.
	/// </summary>
	public MarketplaceScript marketplace;

	/// <summary>
	/// TriggerMenu sets this as the world camera of a menu canvas in the editor and in the Windows
	/// and macOS players; other platforms get Camera.main.
	/// </summary>
	public Camera console_camera;

	public GameObject buyMore_imagePrompt;
	public Toggle buyMore_toggle;

	public delegate void PlanetChange (PlanetChoices newPlanet);
	/// <summary>
	/// Raised at the end of SetPlanetaryMode, after the new surface has been created.
	/// </summary>
	public static event PlanetChange OnPlanetChange;

	/// <summary>
	/// TriggerMenu makes these interactable again when a menu closes, except the story tab while
	/// the black hole is selected.
	/// </summary>
	public Selectable[] console_mainMenuButtons;

	//Divers
	SkeletonAnimation diverSkeleton;
	/// <summary>
	/// Idle pose index from 0 to 3, chosen in Start; UpdateDiverSkin replays it whenever the diver
	/// skeleton is reset.
	/// </summary>
	int diverPos;

	/// <summary>
	/// Written only by SetPlanetaryMode; the menu, dive and bumper logic all branch on it.
	/// </summary>
	PlanetChoices currentPlanet;

	/// <summary>
	/// If this field or either static flag is true, Start unlocks Calypso and Loki whether or not
	/// they were bought.
	/// </summary>
	[SerializeField] bool enablePlanets;
	public static bool _enableMissions = false;
	public static bool _enablePlanets = false;

	/// <summary>
	/// Stays false while Awake restores the saved planet, so that first SetPlanetaryMode plays no
	/// click sound and shows no flying-ship panel.
	/// </summary>
	bool initd;

	/// <summary>
	/// The "Texture Canvas" overlay, created in Start and shown or hidden along with the VFX
	/// setting.
	/// </summary>
	GameObject texture;

	/// <summary>
	/// Set while the title screen instance exists; Console_InputCheck ignores input until it is
	/// destroyed.
	/// </summary>
	GameObject titleScreen;

	/// <summary>
	/// The events are static, so they keep a reference to this instance; OnDisable removes the same
	/// handlers so no callback reaches a destroyed menu after a scene change.
	/// </summary>
	private void OnEnable () {
		StashToggle.OnSkinUpdate += UpdateDiverSkin;
		UtilityManager.OnStarStuffUpdate += UpdateStarStuff;
		SettingButtons.OnVFXSettingsChanged += SetVFXEffects;

		MarketplaceScript.OnStoreAvailable += EnableBuyMore;
		MarketplaceScript.OnPurchaseValid += HideBuyMore;

		MarketplaceScript.OnUnlockPlanet += UnlockPlanetImmediate;
		MasterMenuShopUtility.OnPreviewingMusic += OnMusicPreview;
	}

	private void OnDisable () {
		StashToggle.OnSkinUpdate -= UpdateDiverSkin;
		UtilityManager.OnStarStuffUpdate -= UpdateStarStuff;
		SettingButtons.OnVFXSettingsChanged -= SetVFXEffects;

		MarketplaceScript.OnStoreAvailable -= EnableBuyMore;
		MarketplaceScript.OnPurchaseValid -= HideBuyMore;

		MarketplaceScript.OnUnlockPlanet -= UnlockPlanetImmediate;
		MasterMenuShopUtility.OnPreviewingMusic -= OnMusicPreview;
	}

	/// <summary>
	/// A map is owned when "ShopItem.Map." plus the enum name (for example
	/// "ShopItem.Map.CalypsoMap") reads 1; a key that was never set reads 0, which means not owned.
	/// </summary>
	public static bool HasPlanet (ShopItem_Map map) {
		if ( PlayerPrefs.GetInt("ShopItem.Map." + map, 0) == 1 ) {
			return true;
		}
		return false;
	}

    /// <summary>
    /// Stores one pending unlock under a key that Start reads on the next menu load and then resets
    /// to 0, so a second call before that load replaces the first.
    /// </summary>
    public static void SetUnlockPlanet(ShopItem_Map map)
    {
        PlayerPrefs.SetInt("OnLoadMasterMenu_UnlockPlanet", (int)map);
    }

    /// <summary>
    /// Opens the toggle and hides its lock with no animation; maps other than Calypso and Loki
    /// change nothing here.
    /// </summary>
    void UnlockPlanetImmediate (ShopItem_Map map) {
        if (map == ShopItem_Map.CalypsoMap) {
            toggleCalypso.interactable = true;
            calypsoLock.gameObject.SetActive(false);
        } else if (map == ShopItem_Map.LokiMap) {
            toggleLoki.interactable = true;
            lokiLock.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The completion dialog and purchase registration are skipped when _planetSkip is set or the
    /// map is already owned; the suit reward for the previous planet is still checked whenever
    /// includeSuit is true.
    /// </summary>
    IEnumerator UnlockPlanet (ShopItem_Map map, bool includeSuit = false, bool _planetSkip = false) {
        bool skipPlanetDialog = _planetSkip || HasPlanet(map);

        // Pop-ups need a live EventSystem before they can be closed, so the coroutine waits out
        // level loading first.
        while (Application.isLoadingLevel || EventSystem.current == null) {
            yield return null;
        }

        // Waits one more frame before it touches the UI.
        yield return null;

        // Registering here makes HasPlanet true from now on, so a later replay of this coroutine
        // for the same map skips the dialog.
        if (!skipPlanetDialog) {
            UtilityManager.RegisterPurchase("ShopItem.Map." + map);
            MarketplaceScript.RegisterShopPurchase(StashSkinType.Map);
        }

        var window = popUp_planet1Completed.transform.parent.gameObject;
        // WaitForSeconds uses scaled time, so a timeScale of 0 left over from a paused dive would
        // stall the 1.2 s wait below.
        Time.timeScale = 1;

        if (map == ShopItem_Map.CalypsoMap) {
            if (!skipPlanetDialog) {
                popUp_planet1Completed.SetActive(true);
                popUp_planet2Completed.SetActive(false);
                popUp_gameCompleted.SetActive(false);

                window.gameObject.SetActive(true);

                // Polls each frame until the window is hidden by whatever closes the pop-up.
                while (window.gameObject.activeInHierarchy) {
                    yield return null;
                }

                popUp_planet1Completed.SetActive(false);
                toggleCalypso.interactable = true;

                // The lock plays its unlock animation for 1.2 s, and then the banner restarts for
                // the newly opened planet.
                calypsoLock.SetTrigger("Unlocked");
                yield return new WaitForSeconds(1.2f);
                // Switching the object off and on resets its Animator, so the trigger below plays
                // from the start even if the banner was shown before.
                planetLock.gameObject.SetActive(false);
                planetLock.gameObject.SetActive(true);
                planetLockAnim.SetTrigger("calypso");
                planetLockText.text = "NEW PLANET UNLOCKED!";
                planetLockText3D.text = "NEW PLANET UNLOCKED!";

                calypsoLock.gameObject.SetActive(false);
            }

            // The Centauri suit is granted when Calypso is unlocked, goldCompletion_centauri is
            // exactly 25 and the suit key is not yet recorded; registering it below stops the
            // pop-up from repeating.
            if ( includeSuit &&
                MarketplaceScript.goldCompletion_centauri == 25 &&
                !UtilityManager.CheckPurchase("ShopItem.Suit." + Stash_SuitName.Centauri) ) {

                popUp_planet1Suit.SetActive(true);
                popUp_planet2Suit.SetActive(false);
                popUp_planet3Suit.SetActive(false);

                window.gameObject.SetActive(true);

                while (window.gameObject.activeInHierarchy) {
                    yield return null;
                }

                popUp_planet1Suit.SetActive(false);

                // Makes the stash tab glow to point at the new suit.
                animatorMenuMid_stash.SetTrigger("Glow");
                UtilityManager.RegisterPurchase("ShopItem.Suit." + Stash_SuitName.Centauri);
            }
        } else if (map == ShopItem_Map.LokiMap) {
            // Same sequence as Calypso, using the second completion pop-up and the Loki lock.
            if (!skipPlanetDialog) {
                popUp_planet1Completed.SetActive(false);
                popUp_planet2Completed.SetActive(true);
                popUp_gameCompleted.SetActive(false);

                window.gameObject.SetActive(true);

                while (window.gameObject.activeInHierarchy) {
                    yield return null;
                }

                popUp_planet2Completed.SetActive(false);
                toggleLoki.interactable = true;

                lokiLock.SetTrigger("Unlocked");
                yield return new WaitForSeconds(1.2f);
                planetLock.gameObject.SetActive(false);
                planetLock.gameObject.SetActive(true);
                planetLockAnim.SetTrigger("loki");
                planetLockText.text = "NEW PLANET UNLOCKED!";
                planetLockText3D.text = "NEW PLANET UNLOCKED!";

                lokiLock.gameObject.SetActive(false);
            }

            // Unlocking Loki grants the Calypso suit when goldCompletion_calypso is exactly 25.
            if ( includeSuit && 
                MarketplaceScript.goldCompletion_calypso == 25 &&
                !UtilityManager.CheckPurchase("ShopItem.Suit." + Stash_SuitName.Calypso) ) {

                popUp_planet1Suit.SetActive(false);
                popUp_planet2Suit.SetActive(true);
                popUp_planet3Suit.SetActive(false);

                window.gameObject.SetActive(true);

                while (window.gameObject.activeInHierarchy) {
                    yield return null;
                }
                popUp_planet2Suit.SetActive(false);

                animatorMenuMid_stash.SetTrigger("Glow");
                UtilityManager.RegisterPurchase("ShopItem.Suit." + Stash_SuitName.Calypso);
            }
        } else if (map == ShopItem_Map.GanymedeMap) {
            if (!skipPlanetDialog) {
                popUp_planet1Completed.SetActive(false);
                popUp_planet2Completed.SetActive(false);
                popUp_gameCompleted.SetActive(true);

                window.gameObject.SetActive(true);

                while (window.gameObject.activeInHierarchy) {
                    yield return null;
                }
                popUp_gameCompleted.SetActive(false);
            }

            // The Loki suit is granted here when goldCompletion_loki is exactly 25.
            if ( includeSuit && 
                MarketplaceScript.goldCompletion_loki == 25 &&
                !UtilityManager.CheckPurchase("ShopItem.Suit." + Stash_SuitName.Loki) ) {

                popUp_planet1Suit.SetActive(false);
                popUp_planet2Suit.SetActive(false);
                popUp_planet3Suit.SetActive(true);

                window.gameObject.SetActive(true);

                while (window.gameObject.activeInHierarchy) {
                    yield return null;
                }
                popUp_planet3Suit.SetActive(false);

                animatorMenuMid_stash.SetTrigger("Glow");
                UtilityManager.RegisterPurchase("ShopItem.Suit." + Stash_SuitName.Loki);
            }
        }
    }

	void Awake () {
		// Caps the menu at 30 frames per second.
		Application.targetFrameRate = 30;

		// Must run before the UpdateDiverSkin calls below, which write to this skeleton.
		diverSkeleton = diverAnim.GetComponent<SkeletonAnimation>();

		// Applies the saved diver and buddy skins before the first frame is drawn.
		UpdateDiverSkin(StashSkinType.Diver, StashToggle.RetrievePlayerSkinPref(StashSkinType.Diver), StashToggle.RetrievePlayerSkinPref(StashSkinType.Diver, true));
		UpdateDiverSkin(StashSkinType.Buddy, StashToggle.RetrievePlayerSkinPref(StashSkinType.Buddy), StashToggle.RetrievePlayerSkinPref(StashSkinType.Buddy, true));

		colorful_analogTV = this.GetComponent<CC_AnalogTV>();
		colorful_photofilter = this.GetComponent<CC_PhotoFilter>();
		colorful_vignette = this.GetComponent<CC_FastVignette>();

		//Set initial value for Planet
		SettingButtons[] temp = settingsMenu.GetComponentsInChildren<SettingButtons>(true);
		if (temp != null && temp.Length > 0) {
			temp[0].Awake();
		}
		Destroy(settingsMenu.gameObject);

		// GetCurrentPlanet returns 0 when nothing was saved; a value matching none of the four
		// planets leaves every toggle off here.
		if (GetCurrentPlanet() == (int)PlanetChoices.AlphaCentauri) {
			toggleCentauri.isOn = true;
		} else if (GetCurrentPlanet() == (int)PlanetChoices.AlphaCalypso) {
			toggleCalypso.isOn = true;
		} else if (GetCurrentPlanet() == (int)PlanetChoices.AlphaLoki) {
			toggleLoki.isOn = true;
		} else if (GetCurrentPlanet() == (int)PlanetChoices.BlackHole) {
			toggleBlackHole.isOn = true;
		}
		// Set after the restore so that later planet changes play the click sound and the
		// flying-ship panel.
		initd = true;

		// The static scroll request may be left over from a previous visit to this scene, so it is
		// cleared before any menu opens.
		scrollToStashItem = false;

		//Audio
		AssignRadioAudio ();

		// CheckMenuExit does not use this list; UpdateMenuToggle checks membership in it to decide
		// which toggles navigation may turn on.
		menuTabs = new List<Toggle>(new Toggle[]{
			toggleMenuMid_story,
			toggleMenuMid_arcade,
			toggleMenuMid_stash,
			toggleMenuMid_shop,
			toggleMenuMid_prefs,
			toggleMenuMid_exit
		});

		// Seeds the trigger values that Console_InputCheck overwrites every frame.
		lastLTrigger = TeamUtility.IO.InputManager.GetAxisRaw("LeftTrigger");
		lastRTrigger = TeamUtility.IO.InputManager.GetAxisRaw("RightTrigger");
	}

	/// <summary>
	/// Title-click handler that removes itself, so a second click does not start the login again.
	/// </summary>
	void LoginToSocial () {
		// Start lazy loading components (e.g. when no connection exists)
		StartCoroutine(LoginToSocialDelayed());

		TitleScreen.OnTitleScreenClicked -= LoginToSocial;
	}

	/// <summary>
	/// Uses real time, so the one-second wait is not affected by timeScale.
	/// </summary>
	IEnumerator LoginToSocialDelayed () {
		// Show Title Screen for about 1 second
		float duration = Time.realtimeSinceStartup + 1;
		while (duration > Time.realtimeSinceStartup) {
			yield return null;
		}

		marketplace.Initialize();
	}

	// Use this for initialization
	void Start() {
		// The title screen and its click handler are set up only while "AppStarted" reads 0;
		// setting it to 1 skips them on later menu loads.
		if (PlayerPrefs.GetInt("AppStarted", 0) == 0) {
			TitleScreen.OnTitleScreenClicked += LoginToSocial;

			titleScreen = Instantiate(Resources.Load("PlanetSurface/1 Title Screen")) as GameObject;
			PlayerPrefs.SetInt("AppStarted", 1);
		}
		
		SetVFXEffects(SettingButtons.VFXEnabled);

		//Choose a random diver position
		diverPos = UnityEngine.Random.Range(0,4);
		SetDiverPosition(diverPos);
		UpdateDiverSkin(StashSkinType.Diver, StashToggle.RetrievePlayerSkinPref(StashSkinType.Diver), StashToggle.RetrievePlayerSkinPref(StashSkinType.Diver, true));
		// Applies the diver skin again 0.05 s later through DelayedDiverSkinSet.
		this.Invoke("DelayedDiverSkinSet", 0.05f);

		if (currentStarStuff != null) {
			currentStarStuff.text = UtilityManager.GetCurrentStarStuff ().ToString ();
		}

		if (currentStarStuff3D != null) {
			currentStarStuff3D.text = UtilityManager.GetCurrentStarStuff().ToString();
		}

		if (currentStarStuff2 != null) {
			currentStarStuff2.text = UtilityManager.GetCurrentStarStuff ().ToString ();
		}

		if (currentStarStuff3D2 != null) {
			currentStarStuff3D2.text = UtilityManager.GetCurrentStarStuff ().ToString ();
		}

		// Check whether user canceled mission
		if (PlayerPrefs.GetInt("Continue", 0) == 1) {
			overrideObjSelection = true;
			toggleMenuMid_story.isOn = true;
		}

		// Read once here; each branch that uses the pending value writes 0 back so the unlock is
		// not replayed.
		int unlockPlanet = PlayerPrefs.GetInt("OnLoadMasterMenu_UnlockPlanet", 0);

		// If Calypso is owned or forced, it is opened at once and the coroutine runs; when the map
		// is forced but not owned, that coroutine also registers it and shows the dialog. A
		// pending unlock runs the full sequence. Otherwise only the Centauri suit reward is
		// checked, with the dialog skipped.
		if (HasPlanet(ShopItem_Map.CalypsoMap) || enablePlanets || _enablePlanets) {
			UnlockPlanetImmediate(ShopItem_Map.CalypsoMap);
            StartCoroutine(UnlockPlanet(ShopItem_Map.CalypsoMap, true));
		} else if ( unlockPlanet == (int)ShopItem_Map.CalypsoMap ) {
            PlayerPrefs.SetInt("OnLoadMasterMenu_UnlockPlanet", 0);
            StartCoroutine(UnlockPlanet(ShopItem_Map.CalypsoMap, true));
        } else if (MarketplaceScript.goldCompletion_centauri == 25 &&
                    !UtilityManager.CheckPurchase("ShopItem.Suit." + Stash_SuitName.Centauri) ) {

			StartCoroutine(UnlockPlanet(ShopItem_Map.CalypsoMap, true, true));
		}

		// Same three-way choice for Loki, where the reward is the Calypso suit.
		if (HasPlanet(ShopItem_Map.LokiMap) || enablePlanets || _enablePlanets) {
			UnlockPlanetImmediate(ShopItem_Map.LokiMap);
            StartCoroutine(UnlockPlanet(ShopItem_Map.LokiMap, true));
		} else if ( unlockPlanet == (int)ShopItem_Map.LokiMap ) {
            PlayerPrefs.SetInt("OnLoadMasterMenu_UnlockPlanet", 0);
            StartCoroutine(UnlockPlanet(ShopItem_Map.LokiMap, true));
        } else if (MarketplaceScript.goldCompletion_calypso == 25 &&
                    !UtilityManager.CheckPurchase("ShopItem.Suit." + Stash_SuitName.Calypso)) {

			StartCoroutine(UnlockPlanet(ShopItem_Map.LokiMap, true, true));
		}

		// Ganymede has no ownership check: either the pending game-completed sequence runs, or
		// only the Loki suit reward with the dialog skipped.
		if ( unlockPlanet == (int)ShopItem_Map.GanymedeMap ) {
			PlayerPrefs.SetInt("OnLoadMasterMenu_UnlockPlanet", 0);
			StartCoroutine(UnlockPlanet(ShopItem_Map.GanymedeMap, true));
		} else if (MarketplaceScript.goldCompletion_loki == 25 &&
					!UtilityManager.CheckPurchase("ShopItem.Suit." + Stash_SuitName.Loki)) {

			StartCoroutine(UnlockPlanet(ShopItem_Map.GanymedeMap, true, true));
		}

		// Default tab for controller focus until a menu or a trigger press changes it.
		currentMainMenuSelection = toggleMenuMid_story;
		// Controller polling starts on consoles, in the editor and in the desktop players.
		if (Application.isConsolePlatform || Application.isEditor || Application.platform == RuntimePlatform.WindowsPlayer || 
			Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.LinuxPlayer) {

			StartCoroutine(Console_InputCheck());
		}

		// Turns on the PC layout objects and hides the phone ore window.
		oreWindowPC.SetActive(true);
		oreWindowPhone.SetActive(false);
		ExitButtonPC.SetActive(true);
		dayNightCircle.SetActive(true);

		// Created here, after the SetVFXEffects call above, so that call found texture still null;
		// the check below applies the setting to the new instance.
		texture = Instantiate(Resources.Load("Master Menus/Texture Canvas")) as GameObject;
		if (!SettingButtons.VFXEnabled) {
			texture.SetActive(false);
		}

		//Check for Colorful FX. Reset Image Events
        if (SettingButtons.VFXEnabled) {
			colorful_analogTV.enabled = false;
			colorful_photofilter.enabled = false;
			colorful_vignette.enabled = false;
		} else {
			colorful_analogTV.enabled = false;
			colorful_photofilter.enabled = false;
			colorful_vignette.enabled = false;
		}
	}

	/// <summary>
	/// Invoked 0.05 s after Start to apply the diver skin a second time.
	/// </summary>
	void DelayedDiverSkinSet () {
		UpdateDiverSkin(StashSkinType.Diver, StashToggle.RetrievePlayerSkinPref(StashSkinType.Diver), StashToggle.RetrievePlayerSkinPref(StashSkinType.Diver, true));
	}

	public void ExitButton () {
		//Quit the application running.
		Application.Quit();
	}

	public void CentauriEndlessSTART ()
    {
        SceneManager.LoadScene("AlphaCentauriDive");
	}

	public void CentauriEndless(){
        // Waits 4 s before loading the Centauri dive scene; the Calypso and Loki methods load at
        // once.
        this.Invoke("CentauriEndlessSTART", 4.0f);
	}

	public void CalypsoEndless(){
        SceneManager.LoadScene("AlphaCalypsoDive");
	}

	public void LokiEndless(){
        SceneManager.LoadScene("AlphaLokiDive");
	}

	// Audio methods   ......................................................

	List<AudioClip> audioClips;
	int selectedClip;

	public static MissionName continuedMission;
	bool diveAnimPlaying;

	/// <summary>
	/// Rebuilds the playlist from scratch, so it can be called again after a purchase; for example,
	/// two default clips plus a bought Red song give three entries, with Red at index 2.
	/// </summary>
	void AssignRadioAudio()
    {
		audioClips = new List<AudioClip> (defaultRadioClip);

		if (UtilityManager.CheckPurchase ("ShopItem.Music." + ShopItem_Song.Red1)) {
			audioClips.Add (clip_red);
		}

		if (UtilityManager.CheckPurchase ("ShopItem.Music." + ShopItem_Song.TWWP1)) {
			audioClips.Add (clip_twwp);
		}

		if (UtilityManager.CheckPurchase("ShopItem.Music." + ShopItem_Song.CC1)) {
			audioClips.Add(clip_cc);
		}

		if (UtilityManager.CheckPurchase("ShopItem.Music." + ShopItem_Song.Planet1Song)) {
			audioClips.Add(clip_song1);
		}

		if (UtilityManager.CheckPurchase("ShopItem.Music." + ShopItem_Song.Planet2Song)) {
			audioClips.Add(clip_song2);
		}

		if (UtilityManager.CheckPurchase("ShopItem.Music." + ShopItem_Song.Planet3Song)) {
			audioClips.Add(clip_song3);
		}
	}

	/// <summary>
	/// Each press steps through the playlist and then switches off: with three clips the order is
	/// off, 0, 1, 2, off. audioClips must hold at least one clip for the power-on branch.
	/// </summary>
	public void ToggleRadio2()
    {
		if(radioAudio.isPlaying) //Check if on
        {
			// Reaching the last index powers the radio off and rewinds to the first clip for the
			// next press.
			if (selectedClip >= audioClips.Count - 1) {
				// End of the list so turn off
				selectedClip = 0;
				radioAudio.Stop();
				radio.SetTrigger ("PowerOffRadioTrigger");
			} else {
				// Go to next audio
				selectedClip ++;
				radioAudio.clip = audioClips [selectedClip];
				radioAudio.Play ();
			}
		} else 
		{
			// radio is off
			selectedClip = 0;
			radioAudio.clip = audioClips [selectedClip];
			radioAudio.Play ();
			radio.SetTrigger ("PowerOnRadioTrigger");
		}
	}

	/// <summary>
	/// Resets the index, so the next power-on starts from the first clip.
	/// </summary>
	public void SilenceRadio() {
		radioAudio.Stop();
		selectedClip = 0;
		radio.SetTrigger("PowerOffRadioTrigger");
	}

	/// <summary>
	/// During a shop music preview the radio is stopped and its button disabled; after the preview
	/// the button is enabled again, but the radio stays off.
	/// </summary>
	void OnMusicPreview (bool active) {
		var button = radio.GetComponent<Button>();
		if (active) {
			SilenceRadio();
			if (button != null) {
				button.interactable = false;
			}
		} else {
			if (button != null) {
				button.interactable = true;
			}
		}
	}

    // Diver methods   .........................................................

    void SetDiverPosition(int pos) {
        // Pose 1 also plays ccAudio; any value outside 0 to 3 falls back to the first idle pose.
        if (pos == 0) {
            diverAnim.SetTrigger("Idle1Trigger");
        }
        else if (pos == 1) {
            diverAnim.SetTrigger("Idle2Trigger");
            ccAudio.Play();
        }
        else if (pos == 2) {
            diverAnim.SetTrigger("Idle3Trigger");
        }
        else if (pos == 3) {
            diverAnim.SetTrigger("Idle4Trigger");
        }
        else {
            diverAnim.SetTrigger("Idle1Trigger");
        }
    }
	
	/// <summary>
	/// For the diver, the skin name is set, the idle trigger is replayed and the skeleton is
	/// rebuilt with Reset; the buddy uses filename as its sheet and ignores modName; other types
	/// change nothing.
	/// </summary>
	void UpdateDiverSkin (StashSkinType type, string modName, string filename) {
		if (type == StashSkinType.Diver) {
			diverSkeleton.initialSkinName = modName;
			SetDiverPosition (diverPos);
			diverSkeleton.Reset ();
		} else if (type == StashSkinType.Buddy) {
			buddySkin.spriteSheetName = filename;
			buddySkin.ReloadSheet ();
		}
	}

	/// <summary>
	/// Hides a group by setting alpha to 0 and also stops it from taking clicks or focus.
	/// </summary>
	void SetPlanetCanvasGroup(CanvasGroup planet, bool active) {
		planet.interactable = active;
		planet.blocksRaycasts = active;
		if (active) {
			planet.alpha = 1f;
		} else {
			planet.alpha = 0f;
		}
	}

	public void SetStoryMode(){
		if (currentPlanet == PlanetChoices.AlphaCentauri) {
		} else if (currentPlanet == PlanetChoices.AlphaCalypso) {
		}
	}

	/// <summary>
	/// The toggle handlers ignore the false call that comes when a toggle is switched off, so only
	/// the newly selected planet runs SetPlanetaryMode.
	/// </summary>
	public void SetCentauri(bool activate){
		if (activate) {
			SetPlanetaryMode (PlanetChoices.AlphaCentauri);
		}
	}

	public void SetCalypso(bool activate){
		if (activate) {
			SetPlanetaryMode (PlanetChoices.AlphaCalypso);
		}
	}

	public void SetLoki(bool activate)
    {
		if (activate) {
			SetPlanetaryMode(PlanetChoices.AlphaLoki);
		}
	}

	public void SetBlackHole(bool activate)
    {
		if (activate) {
			SetPlanetaryMode(PlanetChoices.BlackHole);
		}
	}

	/// <summary>
	/// Loads through the MissionManager on this object; any planet other than Calypso, Loki or the
	/// black hole loads the Centauri dive.
	/// </summary>
	public void LoadEndlessDive(){
		MissionManager missMang = this.GetComponent<MissionManager> ();
		if (currentPlanet == PlanetChoices.AlphaCalypso) {
			missMang.LoadMission ("AlphaCalypsoDive");
		} else if (currentPlanet == PlanetChoices.AlphaLoki) {
			missMang.LoadMission("AlphaLokiDive");
		} else if (currentPlanet == PlanetChoices.BlackHole) {
			missMang.LoadMission("AlphaBlackHoleDive");
		}else {
			missMang.LoadMission ("AlphaCentauriDive");
		}
	}

	/// <summary>
	/// GetCurrentPlanet reads the same key back and returns 0 if it was never saved.
	/// </summary>
	private static void SaveCurrentPlanet (PlanetChoices planet) {
		PlayerPrefs.SetInt ("CurrentlySelectedPlanet", (int) planet);
	}

	public static int GetCurrentPlanet () {
		return PlayerPrefs.GetInt ("CurrentlySelectedPlanet", 0);
	}

	/// <summary>
	/// Saves the choice, destroys the old surface, slides out the open menu, loads the new surface
	/// and tab art, raises OnPlanetChange, and then unloads unused assets.
	/// </summary>
	private void SetPlanetaryMode (PlanetChoices planet){
		currentPlanet = planet;
		SaveCurrentPlanet (currentPlanet);

		if (initd) {
			buttonAudio3.Play();
			Instantiate (Resources.Load ("PlanetSurface/Spaceship Flying Panel"));
		}

		// The old surface is destroyed at once, while the open menu keeps 0.5 s to play its
		// "Slider" animation.
		if (curSurface != null) {
			Destroy (curSurface);
		}

		//Destroy any menus tied to previous surface
		if (curMenu != null) {
			curMenu.GetComponentInChildren<Animator>();
			Animator menuAnim = curMenu.GetComponentInChildren<Animator>();
			if (menuAnim != null) {
				menuAnim.SetTrigger("Slider");

				Destroy(curMenu, 0.5f);
			}
		}

		// Each planet loads its prefab under surfaceWrapper at the local origin, switches on its
		// own highlight and records its toggle as the controller's planet selection.
		if (planet == PlanetChoices.AlphaCentauri) {
			curSurface = Instantiate (Resources.Load ("PlanetSurface/Centauri")) as GameObject;
			curSurface.transform.parent = surfaceWrapper;
			curSurface.transform.localPosition = Vector3.zero;

			centauriButtonHighlight.SetActive (true);
			calypsoButtonHighlight.SetActive (false);
			lokiButtonHighlight.SetActive(false);
			blackholeButtonHighlight.SetActive(false);

			storyTabImage.sprite = centauri_planetImage;
			arcadeTabImage.sprite = centauri_planetImage;

			currentPlanetSelection = toggleCentauri;

			SetStoryModeAvailability(true);

		} else if (planet == PlanetChoices.AlphaCalypso) {
			curSurface = Instantiate (Resources.Load ("PlanetSurface/Calypso")) as GameObject;
			curSurface.transform.parent = surfaceWrapper;
			curSurface.transform.localPosition = Vector3.zero;

			centauriButtonHighlight.SetActive (false);
			calypsoButtonHighlight.SetActive (true);
			lokiButtonHighlight.SetActive(false);
			blackholeButtonHighlight.SetActive(false);

			storyTabImage.sprite = calypso_planetImage;
			arcadeTabImage.sprite = calypso_planetImage;

			currentPlanetSelection = toggleCalypso;

			SetStoryModeAvailability(true);
		} else if (planet == PlanetChoices.AlphaLoki) {
			curSurface = Instantiate(Resources.Load("PlanetSurface/Loki")) as GameObject;
			curSurface.transform.parent = surfaceWrapper;
			curSurface.transform.localPosition = Vector3.zero;

			centauriButtonHighlight.SetActive(false);
			calypsoButtonHighlight.SetActive(false);
			lokiButtonHighlight.SetActive(true);
			blackholeButtonHighlight.SetActive(false);

			storyTabImage.sprite = loki_planetImage;
			arcadeTabImage.sprite = loki_planetImage;

			currentPlanetSelection = toggleLoki;

			SetStoryModeAvailability(true);
		} else if (planet == PlanetChoices.BlackHole) {
			// The black hole loads from a different Resources folder, sits 17 units back on z, and
			// switches story mode off.
			curSurface = 
				Instantiate(Resources.Load("Black Hole/Black Hole CONSOLE")) as GameObject;
			curSurface.transform.parent = surfaceWrapper;
			curSurface.transform.localPosition = new Vector3(0f, 0f, -17f);

			centauriButtonHighlight.SetActive(false);
			calypsoButtonHighlight.SetActive(false);
			lokiButtonHighlight.SetActive(false);
			blackholeButtonHighlight.SetActive(true);

			storyTabImage.sprite = blackhole_planetImage;
			arcadeTabImage.sprite = blackhole_planetImage;

			currentPlanetSelection = toggleBlackHole;

			SetStoryModeAvailability(false);
		}

		if (OnPlanetChange != null) {
			OnPlanetChange(planet);
		}

		// Frees assets that the destroyed surface was holding.
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Navigation is a struct, so the copies are changed and then assigned back; when story is off,
	/// the exit and arcade tabs point to themselves, so the controller cannot move onto the
	/// disabled story tab.
	/// </summary>
	void SetStoryModeAvailability (bool active) {
		toggleMenuMid_story.interactable = active;
		var storyArcade = toggleMenuMid_arcade;
		var storyArcadeNav = toggleMenuMid_arcade.navigation;
		var storyExit = toggleMenuMid_exit;
		var storyExitNav = toggleMenuMid_exit.navigation;

		if (active) {
			storyExitNav.selectOnRight = toggleMenuMid_story;
			storyArcadeNav.selectOnLeft = toggleMenuMid_story;
		} else {
			storyExitNav.selectOnRight = storyExit;
			storyArcadeNav.selectOnLeft = storyArcade;
		}

		storyExit.navigation = storyExitNav;
		storyArcade.navigation = storyArcadeNav;
	}

    /// <summary>
    /// Called after TriggerMenu_Story has built the menu; if the tab press closed the menu instead,
    /// nothing is done.
    /// </summary>
    public void SetMissionPanel() {
		if (curMenu == null) {
			return;
		}
		
		UIStoryOption matchOption = null;

		UIStoryOptionWrapper optionWrapper = curMenu.GetComponentInChildren<UIStoryOptionWrapper>();

		string defaultName = MissionName.MissionCentauri1.ToString();

		if (currentPlanet == PlanetChoices.AlphaCalypso) {
			defaultName = MissionName.MissionCalypso1.ToString();
		} else if (currentPlanet == PlanetChoices.AlphaLoki) {
			defaultName = MissionName.MissionLoki1.ToString();
		}

		// On a continued run it picks the option whose prerequisite is the continued mission, and
		// falls back to the planet's first mission. The menu must contain that default option,
		// because matchOption is used without a null check.
		if (PlayerPrefs.GetInt("Continue", 0) == 1) {
			PlayerPrefs.SetInt ("Continue", 0);
			// If current mission, then select it.
			matchOption = optionWrapper.storyOptions.Find((x => x.prereqMissionName == continuedMission));
			if (matchOption == null) {
				matchOption = optionWrapper.storyOptions.Find((x => x.missionName.ToString().Equals(defaultName)));
			}
		} else {
			matchOption = optionWrapper.storyOptions.Find((x => x.missionName.ToString().Equals(defaultName)));
		}

		Toggle storySelect = matchOption.GetComponent<Toggle>();
		if (storySelect != null) {
			PointerEventData eventData = new PointerEventData (EventSystem.current);
			// A simulated click plus selection makes the option behave as if the player had chosen
			// it, both for the mouse and for controller focus.
			storySelect.OnPointerClick (eventData);

			EventSystem.current.SetSelectedGameObject (storySelect.gameObject, eventData);

			ScrollRect arcadeRect = curMenu.GetComponentInChildren<ScrollRect>();

			RectTransform indexToSibling = matchOption.GetComponent<RectTransform>();

			if (arcadeRect != null) {
				RectTransform viewPort = arcadeRect.GetComponent<RectTransform>();

				// Scrolls to the option's share of the row: for example, sibling index 3 of 8
				// children gives 0.375.
				float tempVal = (float) matchOption.transform.GetSiblingIndex() / (float) arcadeRect.content.transform.childCount;
				arcadeRect.horizontalNormalizedPosition = tempVal;
				
				// The scroll position is applied again each frame for one second.
				StartCoroutine (DelayedMissionPanelSet (tempVal, arcadeRect));
			}
		}

		matchOption.SetText ();
	}

	/// <summary>
	/// Opens the bought item in the stash; maps have no stash entry, so they return at once.
	/// </summary>
	void SetStashSelection (StashSkinType type, string itemName, BuyMoreStashButton stashScript) {
		scrollToStashItem = false;

		if (type == StashSkinType.Map) {
			return;
		}

		GameObject storeWrapper = null;
		if (type == StashSkinType.Diver) {
			storeWrapper = stashScript.stashWrapper_suits;
		} else if (type == StashSkinType.Buddy) {
			storeWrapper = stashScript.stashWrapper_mods;
		} else if (type == StashSkinType.Music) {
			storeWrapper = stashScript.stashWrapper_songs;
		}

		if (storeWrapper != null) {
			List<StashToggle> arrOfWrapper = new List<StashToggle>(storeWrapper.GetComponentsInChildren<StashToggle>());

			if (arrOfWrapper.Count > 0) {
				// The first toggle whose Name appears inside the purchase key is taken: a toggle
				// named X matches any key containing X.
				StashToggle stashTog = arrOfWrapper.Find( (x) => { return itemName.Contains(x.Name); } );
				if (stashTog == null) {
					return;
				}
				Toggle itemToggle = stashTog.GetComponent<Toggle>();

				if (itemToggle != null) {
					PointerEventData eventData = new PointerEventData(EventSystem.current);
					itemToggle.OnPointerClick(eventData);

					EventSystem.current.SetSelectedGameObject(itemToggle.gameObject);

					// Auto-scroll BuyMore Arcade
					if (Application.isMobilePlatform) {
						ScrollRect stashRect = curMenu.GetComponentInChildren<ScrollRect>();
						RectTransform desiredPos = itemToggle.GetComponent<RectTransform>();

						if (stashRect != null) {
							RectTransform viewPort = stashRect.GetComponent<RectTransform>();

							float tempVal = (float)itemToggle.transform.GetSiblingIndex() / (float)stashRect.content.transform.childCount;
							stashRect.horizontalNormalizedPosition = tempVal;
						}
					}
				}
			}
		}
	}

	public void LoadDiveLevel()
    {
		//CrashMenu2 has hardcoded value for CurrentMission, thus it ignores FailNumber >0
		CrashMenu2.superMode_failNumCur = 1;
		// The first mission of each planet plays a comic panel, disables input and loads 5 s
		// later; diveAnimPlaying stops repeated presses from starting it twice. Other missions
		// load at once.
		string mission = UIStoryOption.GetCurrentMission();
		//Trigger Dive transition prefab
		if (mission.Equals(MissionName.MissionCentauri1.ToString()) || 
				mission.Equals(MissionName.MissionCalypso1.ToString()) || 
				mission.Equals(MissionName.MissionLoki1.ToString())) {
			if (!diveAnimPlaying) {
				diveAnimPlaying = true;
				if (currentPlanet == PlanetChoices.AlphaCentauri) {
					Instantiate (Resources.Load ("Comics/Level1 Dive Panel - Centauri"));
				} else if (currentPlanet == PlanetChoices.AlphaCalypso) {
					Instantiate (Resources.Load ("Comics/Level1 Dive Panel - Calypso"));
				} else if (currentPlanet == PlanetChoices.AlphaLoki) {
					Instantiate (Resources.Load ("Comics/Level1 Dive Panel - Loki"));
				}

				// Disable Event system during comic dive
				if (EventSystem.current != null) {
					EventSystem.current.enabled = false;
				}

				Invoke ("LevelLoadDelay", 5f);
			}
		} else {
			this.LevelLoadDelay();
		}
	}

	/// <summary>
	/// On the first load the tutorial scene replaces the chosen mission; "TutorialSeen" is set
	/// before loading so this happens once.
	/// </summary>
	void LevelLoadDelay()
    {
		// Reenable Event System for console skipcontrols
		if (EventSystem.current != null) {
			EventSystem.current.enabled = true;
		}

		MissionManager missMang = this.GetComponent<MissionManager>();
		if (PlayerPrefs.GetInt("TutorialSeen", 0) == 0)
			{
			PlayerPrefs.SetInt("TutorialSeen", 1);
			SceneManager.LoadScene("TutorialScene");
		}
        else
			{
			missMang.LoadMission(UIStoryOption.GetCurrentMission());
		}
	}

	//--------------------------------------------

	void TriggerMenu (Object newMenu) {
		if (curMenu != null) {
			// Close Past Menu first
			Animator[] animArr = curMenu.GetComponentsInChildren<Animator>();
			Animator menuAnim = null;

			// Prefers the second Animator in the children when it is named "Window", and otherwise
			// uses the first Animator found.
			if (animArr.Length >= 2) {
				menuAnim = animArr[1];
			}
			if (menuAnim == null || !menuAnim.name.Equals("Window")) {
				menuAnim = curMenu.GetComponentInChildren<Animator>();
			}
			if (menuAnim != null) {
				menuAnim.SetTrigger("Slider");

				// curMenu is cleared before the delayed Destroy, so ExitInputCheck sees the menu
				// as gone right away.
				GameObject temp = curMenu;
				curMenu = null;
				Destroy(temp, Application.isConsolePlatform ? 0.25f : 0.5f);
			}

			// The main tabs become interactable again; the story tab stays as it is on the black
			// hole, where SetStoryModeAvailability turned it off.
			for (int x = 0; x < console_mainMenuButtons.Length; x++) {
				if (console_mainMenuButtons[x] != null) {
					if (currentPlanet == PlanetChoices.BlackHole && 
						console_mainMenuButtons[x].gameObject.Equals(toggleMenuMid_story.gameObject)) {
						// Skip this button
					} else {
						console_mainMenuButtons[x].interactable = true;
					}
				}
			}
		}

		// The tab methods set NULL when their own tab is pressed again, so a second press only
		// closes the menu.
		if (curMenuType != MenuType.NULL) {
			shopPopup = false;

			curMenu = Instantiate(newMenu) as GameObject;
			curMenu.transform.parent = menusWrapper.transform;

			Canvas curCanvas = curMenu.GetComponentInChildren<Canvas>();
			if (curCanvas != null) {
				// Editor, Windows and macOS players render menu canvases through console_camera,
				// and other platforms through Camera.main.
				curCanvas.worldCamera = Application.isEditor || Application.platform == RuntimePlatform.WindowsPlayer || 
						Application.platform == RuntimePlatform.OSXPlayer
					? console_camera : Camera.main;
			}

			Animator curAnim = curMenu.GetComponentInChildren<Animator> ();

			// ConfirmPurchase sets this flag before it opens the stash, so the bought item is
			// clicked and selected once the stash exists.
			if (scrollToStashItem) {
				scrollToStashItem = false;
				BuyMoreStashButton buyMoreStash = curMenu.GetComponentInChildren<BuyMoreStashButton>();
				if (buyMoreStash != null) {
					SetStashSelection(currentItemType, currentItemChoice, buyMoreStash);
				}
			}

			// overrideObjSelection leaves focus where it is for exactly one opening and is then
			// cleared.
			if (!overrideObjSelection) {
				// Remembers what had focus before the menu opened, so CheckMenuExit can return
				// there.
				console_currentReturnSelection = EventSystem.current.currentSelectedGameObject;
				if (curMenuType == MenuType.Story) {
					currentMainMenuSelection = toggleMenuMid_story;
				} else if (curMenuType == MenuType.Arcade) {
					currentMainMenuSelection = toggleMenuMid_arcade;
				} else if (curMenuType == MenuType.Stash) {
					currentMainMenuSelection = toggleMenuMid_stash;
				} else if (curMenuType == MenuType.Shop) {
					currentMainMenuSelection = toggleMenuMid_shop;
				} else if (curMenuType == MenuType.Prefs) {
					currentMainMenuSelection = toggleMenuMid_prefs;
				}

				Console_MenuSelectionStart menuStart = curMenu.GetComponentInChildren<Console_MenuSelectionStart> ();
				if (menuStart != null) {
					EventSystem.current.SetSelectedGameObject(menuStart.gameObject);
				}
			} else {
				overrideObjSelection = false;
			}

			// The old poll loop is stopped first, so only one ExitInputCheck runs for the current
			// menu.
			if (Application.isConsolePlatform || Application.isEditor || Application.platform == RuntimePlatform.WindowsPlayer || 
					Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.LinuxPlayer) {
				if (exitInputCheck != null) {
					StopCoroutine(exitInputCheck);
				}
				exitInputCheck = StartCoroutine(ExitInputCheck());
			}
		}
	}

	/// <summary>
	/// NULL means no menu is open; the other values select which input checks ExitInputCheck runs.
	/// </summary>
	public enum MenuType {
		NULL=0, Story, Arcade, Stash, Shop, Prefs, BuyMore
	}

	MenuType curMenuType;

	/// <summary>
	/// Static, so a caller outside this class can keep TriggerMenu from moving focus on the next
	/// opening.
	/// </summary>
	public static bool overrideObjSelection;

	/// <summary>
	/// Console, standalone, Windows and macOS builds use the CONSOLE prefabs; the black hole has no
	/// story menu, so neither branch calls TriggerMenu for it.
	/// </summary>
	public void TriggerMenu_Story () {
		if (curMenuType == MenuType.Story) {
			curMenuType = MenuType.NULL;
		} else {
			curMenuType = MenuType.Story;
		}

		if (Application.isConsolePlatform || 
			UtilityManager.IsStandalone || Application.platform == RuntimePlatform.WindowsPlayer || 
			Application.platform == RuntimePlatform.OSXPlayer) {

			if (currentPlanet == PlanetChoices.AlphaCentauri) {
				TriggerMenu(Resources.Load("Master Menus/CONSOLE/Master Story Menu - Centauri CONSOLE"));
			} else if (currentPlanet == PlanetChoices.AlphaCalypso) {
				TriggerMenu(Resources.Load("Master Menus/CONSOLE/Master Story Menu - Calypso CONSOLE"));
			} else if (currentPlanet == PlanetChoices.AlphaLoki) {
				TriggerMenu(Resources.Load("Master Menus/CONSOLE/Master Story Menu - Loki CONSOLE"));
			} else {
				//Black Hole -> Not supported.
			}
		} else {
			if (currentPlanet == PlanetChoices.AlphaCentauri)
			{
				TriggerMenu(Resources.Load ("Master Menus/Master Story Menu - Centauri"));
			} else if (currentPlanet == PlanetChoices.AlphaCalypso) {
				TriggerMenu(Resources.Load("Master Menus/Master Story Menu - Calypso"));
			} else if (currentPlanet == PlanetChoices.AlphaLoki) {
				TriggerMenu(Resources.Load ("Master Menus/Master Story Menu - Loki"));
			} else {
				//Black Hole -> Not supported.
			}
		}
		SetMissionPanel ();
	}

	/// <summary>
	/// The prefab depends on the planet, whether MySteamManager has initialized, and Linux; Linux
	/// gets the same prefab whichever way initialization went.
	/// </summary>
	public void TriggerMenu_Arcade () {
		if (curMenuType == MenuType.Arcade) {
			curMenuType = MenuType.NULL;
		} else {
			curMenuType = MenuType.Arcade;
		}

		if (currentPlanet == PlanetChoices.AlphaCentauri) {
			if (!MySteamManager.Initialized) {
				string platformSpecific = Application.platform == RuntimePlatform.LinuxPlayer 
					? "Master Menus/CONSOLE/Master Arcade Menu - Centauri CONSOLE STEAM LINUX"
					: "Master Menus/CONSOLE/Master Arcade Menu - Centauri CONSOLE";
			
				TriggerMenu (Resources.Load (platformSpecific));
			} else {
				string platformSpecific = Application.platform == RuntimePlatform.LinuxPlayer 
					? "Master Menus/CONSOLE/Master Arcade Menu - Centauri CONSOLE STEAM LINUX"
					: "Master Menus/CONSOLE/Master Arcade Menu - Centauri CONSOLE STEAM";
			
				TriggerMenu (Resources.Load (platformSpecific));
			}
		} else if (currentPlanet == PlanetChoices.AlphaCalypso) {
			if (!MySteamManager.Initialized) {
				string platformSpecific = Application.platform == RuntimePlatform.LinuxPlayer 
					? "Master Menus/CONSOLE/Master Arcade Menu - Calypso CONSOLE STEAM LINUX"
					: "Master Menus/CONSOLE/Master Arcade Menu - Calypso CONSOLE";
			
				TriggerMenu (Resources.Load (platformSpecific));
			} else {
				string platformSpecific = Application.platform == RuntimePlatform.LinuxPlayer 
					? "Master Menus/CONSOLE/Master Arcade Menu - Calypso CONSOLE STEAM LINUX"
					: "Master Menus/CONSOLE/Master Arcade Menu - Calypso CONSOLE STEAM";
			
				TriggerMenu (Resources.Load (platformSpecific));
			}
		} else if (currentPlanet == PlanetChoices.AlphaLoki) {
			if (!MySteamManager.Initialized) {
				string platformSpecific = Application.platform == RuntimePlatform.LinuxPlayer 
					? "Master Menus/CONSOLE/Master Arcade Menu - Loki CONSOLE STEAM LINUX"
					: "Master Menus/CONSOLE/Master Arcade Menu - Loki CONSOLE";
			
				TriggerMenu (Resources.Load (platformSpecific));
			} else {
				string platformSpecific = Application.platform == RuntimePlatform.LinuxPlayer 
					? "Master Menus/CONSOLE/Master Arcade Menu - Loki CONSOLE STEAM LINUX"
					: "Master Menus/CONSOLE/Master Arcade Menu - Loki CONSOLE STEAM";
			
				TriggerMenu (Resources.Load (platformSpecific));
			}
		} else if (currentPlanet == PlanetChoices.BlackHole) {
			if (Application.platform == RuntimePlatform.LinuxPlayer) {
				TriggerMenu(Resources.Load("Black Hole/Master Arcade Menu - Black Hole CONSOLE LINUX"));
			} else {
				TriggerMenu(Resources.Load("Black Hole/Master Arcade Menu - Black Hole CONSOLE"));
			}
		}
	}

	/// <summary>
	/// Console, standalone, Windows and macOS builds load the CONSOLE stash menu.
	/// </summary>
	public void TriggerMenu_Stash () {
		if (curMenuType == MenuType.Stash) {
			curMenuType = MenuType.NULL;
		} else {
			curMenuType = MenuType.Stash;
		}

		if (Application.isConsolePlatform || 
			UtilityManager.IsStandalone || Application.platform == RuntimePlatform.WindowsPlayer || 
			Application.platform == RuntimePlatform.OSXPlayer) {
			TriggerMenu (Resources.Load ("Master Menus/CONSOLE/Master Stash Menu CONSOLE"));
		} else {
			TriggerMenu (Resources.Load ("Master Menus/Master Stash Menu"));
		}
	}

	/// <summary>
	/// The Linux prefab is chosen only when one of the first two conditions holds, since the
	/// platform list itself does not include Linux.
	/// </summary>
	public void TriggerMenu_Shop () {
		if (curMenuType == MenuType.Shop) {
			curMenuType = MenuType.NULL;
		} else {
			curMenuType = MenuType.Shop;
		}

		if (Application.isConsolePlatform || 
			UtilityManager.IsStandalone || Application.platform == RuntimePlatform.WindowsPlayer || 
			Application.platform == RuntimePlatform.OSXPlayer) {

			string platformSpecific = Application.platform == RuntimePlatform.LinuxPlayer
				? "Master Menus/CONSOLE/Master Shop Menu CONSOLE LINUX"
				: "Master Menus/CONSOLE/Master Shop Menu CONSOLE";

			TriggerMenu(Resources.Load(platformSpecific));
		} else {
			TriggerMenu(Resources.Load("Master Menus/Master Shop Menu"));
		}
	}

	/// <summary>
	/// Opens the buy-more menu, or closes it when it is already the open type.
	/// </summary>
	public void TriggerMenu_BuyMore (bool active) {
		if (curMenuType == MenuType.BuyMore) {
			curMenuType = MenuType.NULL;
		} else {
			curMenuType = MenuType.BuyMore;
		}

		TriggerMenu(Resources.Load("Master Menus/Master Menu BuyMore"));
	}

	/// <summary>
	/// Called when a purchase is validated; setting NULL first makes TriggerMenu close the menu
	/// without opening another.
	/// </summary>
	void HideBuyMore () {
		// If it exists and is currently open, close it.
		if (curMenu != null && curMenuType == MenuType.BuyMore) {
			curMenuType = MenuType.NULL;
			TriggerMenu(null);
		}
	}

	/// <summary>
	/// Called when the store reports that it is available; both the prompt and the toggle are
	/// optional.
	/// </summary>
	void EnableBuyMore () {
		if (buyMore_imagePrompt != null) {
			buyMore_imagePrompt.SetActive (true);
		}
		if (buyMore_toggle != null) {
			buyMore_toggle.interactable = true;
		}
	}

	/// <summary>
	/// Uses scaled time for the one-second window and stops early once the scroll rect is
	/// destroyed.
	/// </summary>
	IEnumerator DelayedMissionPanelSet (float scrollVal, ScrollRect scrollRect) {
		float dur = 1f + Time.time;
		while (dur > Time.time) {
			if (scrollRect != null) {
				scrollRect.horizontalNormalizedPosition = scrollVal;
				yield return null;
			} else {
				break;
			}
		}
	}

	/// <summary>
	/// Same platform split as the shop, with a Linux variant of the console settings menu.
	/// </summary>
	public void TriggerMenu_Prefs () {
		if (curMenuType == MenuType.Prefs) {
			curMenuType = MenuType.NULL;
		} else {
			curMenuType = MenuType.Prefs;
		}

		if (UtilityManager.IsStandalone || 
			Application.platform == RuntimePlatform.WindowsPlayer || 
			Application.platform == RuntimePlatform.OSXPlayer || 
			Application.isConsolePlatform) {

			string platformSpecific = Application.platform == RuntimePlatform.LinuxPlayer
				? "Master Menus/CONSOLE/Settings Menu CONSOLE LINUX"
				: "Master Menus/CONSOLE/Settings Menu CONSOLE";

			TriggerMenu(Resources.Load(platformSpecific));
		} else {
			TriggerMenu (Resources.Load ("Master Menus/Master Settings Menu"));
		}
	}

	/// <summary>
	/// The tab that controller focus returns to; the trigger handlers move it along the tabs'
	/// navigation links.
	/// </summary>
	Selectable currentMainMenuSelection;
	/// <summary>
	/// Set by SetPlanetaryMode to the toggle of the chosen planet.
	/// </summary>
	Selectable currentPlanetSelection;

	List<Toggle> menuTabs;

	// Variables to help keep track of updating focused GO
	bool shopPopup;

	/// <summary>
	/// Focus saved when a menu opens; CheckMenuExit returns to it when overrideObjSelection is set.
	/// </summary>
	GameObject console_currentReturnSelection;

	/// <summary>
	/// When keyboard or controller navigation moves focus onto a Toggle, the Toggle is turned on,
	/// so moving focus also selects the item.
	/// </summary>
	void UpdateMenuToggle (ref GameObject cachedSelection) {
		if (cachedSelection != EventSystem.current.currentSelectedGameObject) {
			cachedSelection = EventSystem.current.currentSelectedGameObject;

			// Don't highlight with mouse
			if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2)) {
				return;
			}

			if (cachedSelection != null && !cachedSelection.CompareTag("CodeIgnore")) {
				Toggle temp = cachedSelection.GetComponent<Toggle>();
				if (temp != null) {
					// In settings and in the black-hole arcade, only tab toggles are turned on by
					// navigation, so option toggles are not flipped just by moving past them.
					if ((curMenuType == MenuType.Prefs || (curMenuType == MenuType.Arcade && currentPlanet == PlanetChoices.BlackHole)) && menuTabs != null && !menuTabs.Contains(temp)) {
						return;
					}
					temp.isOn = true;
				}
			}
		}
	}

	/// <summary>
	/// Three confirm paths start the dive: Submit, Return for the "KeyboardAndMouse" configuration,
	/// and AltInput2 for other configurations.
	/// </summary>
	void CheckDiveMenuInput () {
		if (TeamUtility.IO.InputManager.GetButtonDown("Submit")) {
			UIStoryOption obj = EventSystem.current.currentSelectedGameObject != null ? EventSystem.current.currentSelectedGameObject.GetComponent<UIStoryOption>() : null;
			// && binds tighter than ||, so an unlocked story option qualifies on any menu, and an
			// arcade menu qualifies off the black hole even when nothing is selected.
			if (obj != null && !obj.lockImage.enabled || (curMenuType == MenuType.Arcade && currentPlanet != PlanetChoices.BlackHole)) {
				MasterMenuDiveButton diveButton = curMenu.GetComponentInChildren<MasterMenuDiveButton>();
				if (diveButton != null) {
					diveButton.TriggerMission();
				}
			}
		} else if (TeamUtility.IO.InputManager.GetKeyDown(KeyCode.Return) && TeamUtility.IO.InputManager.PlayerOneConfiguration.name == "KeyboardAndMouse") {
			UIStoryOption obj = EventSystem.current.currentSelectedGameObject != null ? EventSystem.current.currentSelectedGameObject.GetComponent<UIStoryOption>() : null;
			if (obj != null && !obj.lockImage.enabled || (curMenuType == MenuType.Arcade)) {
				MasterMenuDiveButton diveButton = curMenu.GetComponentInChildren<MasterMenuDiveButton>();
				if (diveButton != null) {
					diveButton.TriggerMission();
				}
			}
		} else if (TeamUtility.IO.InputManager.GetButtonDown("AltInput2") && TeamUtility.IO.InputManager.PlayerOneConfiguration.name != "KeyboardAndMouse") {
			UIStoryOption obj = EventSystem.current.currentSelectedGameObject != null ? EventSystem.current.currentSelectedGameObject.GetComponent<UIStoryOption>() : null;
			if (obj != null && !obj.lockImage.enabled || (curMenuType == MenuType.Arcade)) {
				MasterMenuDiveButton diveButton = curMenu.GetComponentInChildren<MasterMenuDiveButton>();
				if (diveButton != null) {
					diveButton.TriggerMission();
				}
			}
		}
	}

	/// <summary>
	/// On top of the confirm checks, the vertical axis scrolls the arcade list at half its
	/// normalized range per second: an axis of 1 at 30 fps adds about 0.0167 per frame.
	/// </summary>
	void CheckDiveMenuInput (ScrollRect scrollRect) {
		CheckDiveMenuInput();
		if (curMenuType == MenuType.Arcade && scrollRect != null) {
			if (TeamUtility.IO.InputManager.GetAxis("Vertical") != 0) {
				scrollRect.verticalNormalizedPosition += TeamUtility.IO.InputManager.GetAxis("Vertical") * 0.5f * Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Submit equips a stash item only while it still shows its default image.
	/// </summary>
	void CheckStashMenuInput () {
		if (TeamUtility.IO.InputManager.GetButtonDown("Submit") && EventSystem.current.currentSelectedGameObject != null) {
			StashToggle equipStash = EventSystem.current.currentSelectedGameObject.GetComponent<StashToggle>();
			if (equipStash != null) {
				Image equipSprite = equipStash.GetComponent<Image>();
				if (equipSprite != null && equipSprite.sprite == equipStash.defaultImage) {
					equipStash.RegisterEffect(true);
				}
			}
		}
	}

	/// <summary>
	/// Submit asks the shop to buy the focused item, but only when its ShopStatusCheck reports it
	/// available.
	/// </summary>
	void CheckShopMenuInput (MasterMenuShopUtility shopUtil) {
		if (TeamUtility.IO.InputManager.GetButtonDown("Submit") && shopUtil != null && EventSystem.current.currentSelectedGameObject != null) {
			ShopStatusCheck shopCheck = EventSystem.current.currentSelectedGameObject.GetComponent<ShopStatusCheck>();
			if (shopCheck != null && shopCheck.Available) {
				shopUtil.RequestPurchase();
			}
		}
	}

	/// <summary>
	/// Returns true when Cancel closes the menu, which ends ExitInputCheck; the toggle that is
	/// turned off is assumed to close the menu through its own handler.
	/// </summary>
	bool CheckMenuExit () {
		// Exit Menus
		if (TeamUtility.IO.InputManager.GetButtonDown("Cancel")) {
			// On a "CodeIgnore" object, Cancel is taken by that control and the menu stays open,
			// unless the object has a disabled SliderFocus.
			if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.CompareTag("CodeIgnore")) {
				SliderFocus sliderRef = EventSystem.current.currentSelectedGameObject.GetComponent<SliderFocus> ();
				if (sliderRef != null && !sliderRef.enabled) {
					// Don't close menu if slider is active (too much clutter otherwise)
				} else {
					return false;
				}
			} if (currentMainMenuSelection != null) {
				Toggle curMenuTog = currentMainMenuSelection.GetComponent<Toggle> ();
				if (curMenuTog != null) {
					curMenuTog.isOn = false;
				}
				// Focus returns to the object saved when the menu opened if focus was overridden;
				// otherwise it goes to the current tab.
				if (overrideObjSelection && console_currentReturnSelection != null) {
					EventSystem.current.SetSelectedGameObject (console_currentReturnSelection.gameObject);
				} else {
					EventSystem.current.SetSelectedGameObject (currentMainMenuSelection.gameObject);
				}
			} else {
				if (curMenuType == MenuType.Story) {
					EventSystem.current.SetSelectedGameObject (toggleMenuMid_story.gameObject);
				} else if (curMenuType == MenuType.Arcade) {
					EventSystem.current.SetSelectedGameObject (toggleMenuMid_arcade.gameObject);
				} else if (curMenuType == MenuType.Stash) {
					EventSystem.current.SetSelectedGameObject (toggleMenuMid_stash.gameObject);
				} else if (curMenuType == MenuType.Shop) {
					EventSystem.current.SetSelectedGameObject (toggleMenuMid_shop.gameObject);
				} else if (curMenuType == MenuType.Prefs) {
					EventSystem.current.SetSelectedGameObject (toggleMenuMid_prefs.gameObject);
				} else {
					EventSystem.current.SetSelectedGameObject (toggleMenuMid_exit.gameObject);
				}
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Handle to the running poll loop, so TriggerMenu can stop it before starting a new one.
	/// </summary>
	Coroutine exitInputCheck;

	/// <summary>
	/// Pans the camera to the menu, skips a frame so the press that opened it is not read again,
	/// and then polls until the menu is gone or Cancel closes it.
	/// </summary>
	IEnumerator ExitInputCheck ()
    {
		bool clicked = false;

		GameObject cachedSelection = null;

		MasterMenuCamera masterCam = this.gameObject.GetComponentInParent<MasterMenuCamera> ();
		if (masterCam != null) {
			StartCoroutine(masterCam.PanCamera(curMenuType));
		}
		//Do not register menu select event
		yield return null;
		bool missionAvailable = false;

		ScrollRect arcadeRect = null;
		MasterMenuShopUtility shop = null;
		
		// The scroll rect or shop utility is looked up once, because the menu does not change
		// while this loop runs.
		if (curMenuType == MenuType.Arcade) {
			arcadeRect = curMenu.GetComponentInChildren<ScrollRect> ();
		} else if (curMenuType == MenuType.Shop) {
			shop = curMenu.GetComponent<MasterMenuShopUtility>();
		}

		while (curMenu != null && !clicked) {
			if (curMenuType == MenuType.Story) {
				UpdateMenuToggle (ref cachedSelection);
				CheckDiveMenuInput ();
			} else if (curMenuType == MenuType.Arcade) {
				UpdateMenuToggle (ref cachedSelection);
				CheckDiveMenuInput (arcadeRect);
			} else if (curMenuType == MenuType.Stash) {
				UpdateMenuToggle (ref cachedSelection);
				CheckStashMenuInput ();
			} else if (curMenuType == MenuType.Shop) {
				if (shop != null) {
					shopPopup = shop.purchasePopUp.activeInHierarchy;
				}
				if (!shopPopup) {
					UpdateMenuToggle (ref cachedSelection);
					CheckShopMenuInput (shop);
				}
			} else if (curMenuType == MenuType.Prefs) {
				UpdateMenuToggle (ref cachedSelection);
			} //else: this means current menu is buy more. No need for special behaviors

			//Exit Input can take place even if purchase pop up is currently active
			clicked = CheckMenuExit ();

			yield return null;
		}

		if (masterCam != null) {
			StartCoroutine(masterCam.PanCamera(MenuType.NULL));
		}
	}

	//--------------------------------------------
	// Console and Menu stuffs
	float lastLTrigger;
	float lastRTrigger;

	/// <summary>
	/// Endless per-frame loop that handles tab and planet switching, radio and buddy buttons.
	/// </summary>
	IEnumerator Console_InputCheck ()
    {
		while (true) {
			if (titleScreen != null) {
				yield return null;
				continue;
			}
			// For now, no inputs available when purchase result is shown
			if (!popUp_planet1Completed.transform.parent.gameObject.activeInHierarchy && !shopPopup) {
				string horizontalStrSp = "Horizontal";

				// Initialize StoryMenu under certain circumstances
				if (curMenu == null && 
						EventSystem.current.currentSelectedGameObject == null) {
					if (EventSystem.current != null && 
						EventSystem.current.currentSelectedGameObject == null) {
						EventSystem.current.SetSelectedGameObject(toggleMenuMid_story.gameObject);
						currentMainMenuSelection = EventSystem.current.currentSelectedGameObject.GetComponent<Selectable>();
					}
				} else {
					// Planets cycle in the order Centauri, Calypso, Loki, black hole, with
					// wrap-around, and skip maps that are not owned: for example, from the black
					// hole without Loki but with Calypso, LeftBumper goes to Calypso.
					if (TeamUtility.IO.InputManager.GetButtonDown("LeftBumper")) {
						// Jump to the previous planet
						switch (currentPlanet) {
						case PlanetChoices.AlphaCentauri:
						default:
							EventSystem.current.SetSelectedGameObject (toggleBlackHole.gameObject);
							toggleBlackHole.isOn = true;
							break;
						case PlanetChoices.AlphaCalypso:
							EventSystem.current.SetSelectedGameObject (toggleCentauri.gameObject);
							toggleCentauri.isOn = true;
							break;
						case PlanetChoices.AlphaLoki:
							if (HasPlanet(ShopItem_Map.CalypsoMap)) {
								EventSystem.current.SetSelectedGameObject (toggleCalypso.gameObject);
								toggleCalypso.isOn = true;
							} else {
								EventSystem.current.SetSelectedGameObject (toggleCentauri.gameObject);
								toggleCentauri.isOn = true;
							}
							break;
						case PlanetChoices.BlackHole:
							if (HasPlanet(ShopItem_Map.LokiMap)) {
								EventSystem.current.SetSelectedGameObject(toggleLoki.gameObject);
								toggleLoki.isOn = true;
							} else if (HasPlanet(ShopItem_Map.CalypsoMap)) {
								EventSystem.current.SetSelectedGameObject (toggleCalypso.gameObject);
								toggleCalypso.isOn = true;
							} else {
								EventSystem.current.SetSelectedGameObject (toggleCentauri.gameObject);
								toggleCentauri.isOn = true;
							}
							break;
						}
					} else if (TeamUtility.IO.InputManager.GetAxisDownRaw("LeftTrigger") != 0 /* <- */ ) {
						if (currentMainMenuSelection != null) {
							if (currentMainMenuSelection.navigation.selectOnLeft == toggleMenuMid_exit) {
								Toggle tog = currentMainMenuSelection.GetComponent<Toggle> ();
								if (tog != null) {
									tog.isOn = false;
								}

								curMenuType = MenuType.NULL;
	                            TriggerMenu (null);
							}

							Selectable currentButton = currentMainMenuSelection.GetComponent<Selectable> ();
							AxisEventData moveData = new AxisEventData(EventSystem.current);
							moveData.moveDir = MoveDirection.Left;
							moveData.moveVector = -Vector2.right;
							currentButton.OnMove (moveData);
							currentMainMenuSelection = currentMainMenuSelection.navigation.selectOnLeft;
						}
					} else if (TeamUtility.IO.InputManager.GetButtonDown("RightBumper")) {
						// RightBumper goes the other way round: from Centauri with only Loki
						// owned, it jumps to Loki.
						switch (currentPlanet) {
						case PlanetChoices.AlphaCentauri:
						default:
							if (HasPlanet(ShopItem_Map.CalypsoMap)) {
								EventSystem.current.SetSelectedGameObject (toggleCalypso.gameObject);
								toggleCalypso.isOn = true;
							} else if (HasPlanet(ShopItem_Map.LokiMap)) {
								EventSystem.current.SetSelectedGameObject (toggleLoki.gameObject);
								toggleLoki.isOn = true;
							} else {
								EventSystem.current.SetSelectedGameObject (toggleBlackHole.gameObject);
								toggleBlackHole.isOn = true;
							}
							break;
						case PlanetChoices.AlphaCalypso:
							if (HasPlanet(ShopItem_Map.LokiMap)) {
								EventSystem.current.SetSelectedGameObject (toggleLoki.gameObject);
								toggleLoki.isOn = true;
							} else {
								EventSystem.current.SetSelectedGameObject (toggleBlackHole.gameObject);
								toggleBlackHole.isOn = true;
							}
							break;
						case PlanetChoices.AlphaLoki:
							EventSystem.current.SetSelectedGameObject (toggleBlackHole.gameObject);
							toggleBlackHole.isOn = true;
							break;
						case PlanetChoices.BlackHole:
							EventSystem.current.SetSelectedGameObject (toggleCentauri.gameObject);
							toggleCentauri.isOn = true;
							break;
						}
					} else if (TeamUtility.IO.InputManager.GetAxisDownRaw("RightTrigger") != 0 /* -> */ ) {
						if (currentMainMenuSelection.navigation.selectOnRight == toggleMenuMid_exit) {
							Toggle tog = currentMainMenuSelection.GetComponent<Toggle> ();
							if (tog != null) {
								tog.isOn = false;
							}
							curMenuType = MenuType.NULL;
							TriggerMenu (null);
						}

						Selectable currentButton = currentMainMenuSelection.GetComponent<Selectable> ();
						AxisEventData moveData = new AxisEventData(EventSystem.current);
						moveData.moveDir = MoveDirection.Right;
						moveData.moveVector = Vector2.right;
						currentButton.OnMove (moveData);
						currentMainMenuSelection = currentMainMenuSelection.navigation.selectOnRight;
					} else if (TeamUtility.IO.InputManager.GetButtonDown("AltInput1")) {
						ToggleRadio2();
					} else if (TeamUtility.IO.InputManager.GetButtonDown("AltInput2") && buddyButton != null) {
						buddyButton.OnPointerClick (new PointerEventData (EventSystem.current));
					}
				}
			}

			// Records the trigger values each frame, whether or not input was handled.
			lastLTrigger = TeamUtility.IO.InputManager.GetAxisRaw("LeftTrigger");
			lastRTrigger = TeamUtility.IO.InputManager.GetAxisRaw("RightTrigger");

			yield return null;
		}
	}

	/// <summary>
	/// Optional; AltInput2 clicks it from the main screen.
	/// </summary>
	public Button buddyButton;

	/// <summary>
	/// Map chosen in the shop for ConfirmPurchase; it is reset to NULL once its unlock has started.
	/// </summary>
	public static ShopItem_Map selectedMap;

	/// <summary>
	/// Does nothing when the balance cannot cover currentItemPrice; otherwise it charges, records
	/// the item and shows it.
	/// </summary>
	public void ConfirmPurchase () {
		if (UtilityManager.CheckCurrentStarStuff (currentItemPrice)) {

			// With the doubler owned, a true ItemDoublerActive sets the key to 0 and charges
			// nothing; otherwise the key is set to 1 and the price is deducted.
			if (MarketplaceScript.HasItemDoubler) {
				if (MarketplaceScript.ItemDoublerActive) {
					PlayerPrefs.SetInt ("item_doubler_enabled_and_active", 0);
				} else {
					PlayerPrefs.SetInt ("item_doubler_enabled_and_active", 1);
					UtilityManager.SetCurrentStarStuff (-currentItemPrice, false);
				}
			} else {
				UtilityManager.SetCurrentStarStuff (-currentItemPrice, false);
			}

			// A map runs the full unlock sequence with its dialog and then closes the shop through
			// its own tab toggle.
			if (currentItemType == StashSkinType.Map) {
				StartCoroutine(UnlockPlanet(selectedMap));
				
				selectedMap = ShopItem_Map.NULL; // reset planet selected

				TriggerMenu_Shop ();
			} else {
				UtilityManager.RegisterPurchase (currentItemChoice);
				MarketplaceScript.RegisterShopPurchase (currentItemType);

				// Rebuilds the playlist so a bought song can be played on the radio straight away.
				AssignRadioAudio ();

				animatorMenuMid_stash.SetTrigger("Glow");
				// Turning the stash tab on opens the stash, and TriggerMenu then uses this flag to
				// select the new item.
				scrollToStashItem = true;
				toggleMenuMid_stash.isOn = true;
			}
		}
    }

    /// <summary>
    /// Static so the request survives between calls, and Awake clears it each time the scene loads.
    /// </summary>
    static bool scrollToStashItem;

    void UpdateStarStuff () {
		if (currentStarStuff != null) {
			currentStarStuff.text = UtilityManager.GetCurrentStarStuff().ToString ();
		}

		if (currentStarStuff3D != null) {
			currentStarStuff3D.text = UtilityManager.GetCurrentStarStuff ().ToString ();
		}

		if (currentStarStuff2 != null) {
			currentStarStuff2.text = UtilityManager.GetCurrentStarStuff().ToString();
		}

		if (currentStarStuff3D2 != null) {
			currentStarStuff3D2.text = UtilityManager.GetCurrentStarStuff ().ToString ();
		}
	}

	/// <summary>
	/// Runs the current mod preview again for each shop wrapper that has one.
	/// </summary>
	void RenderShopWrappers (GameObject _curMenu) {
		ShopStatusWrapper[] arr = _curMenu.GetComponentsInChildren<ShopStatusWrapper> ();
		for (int x = 0; x < arr.Length; x++) {
			if (arr[x].currentModPreview != null) {
				arr [x].currentModPreview.PreviewSelect ();
			}
		}
	}

	/// <summary>
	/// Asks each stash wrapper in the given menu to rebuild its list.
	/// </summary>
	void RenderStashWrappers (GameObject _curMenu) {
		StashToggleWrapper[] arr = _curMenu.GetComponentsInChildren<StashToggleWrapper> ();
		for (int x = 0; x < arr.Length; x++) {
			arr [x].RenderStashList ();
		}
	}

	/// <summary>
	/// texture is null until Start creates it, so an early settings event or Start's own call
	/// updates only the day-night circle.
	/// </summary>
	void SetVFXEffects (bool active) {
		dayNightCircle.SetActive (active);
		if (texture != null) {
			texture.SetActive (active);
		}
	}
}

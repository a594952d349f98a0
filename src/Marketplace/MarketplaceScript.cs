/*
 * Keeps the player's progress counters, publishes them as achievements and leaderboard scores, and
 * runs in-app purchases for the shop. Awake loads level-completion counts and endless-mode stats
 * from PlayerPrefs into static properties. Game code then calls the static Log*, Increment and
 * Register methods, which update those counters, write them back to PlayerPrefs, and report them
 * to Game Center, Google Play or Steam. Each service is reported to only when its initialized flag
 * is true. Initialize must be called once to load the platform store. The store callbacks then set
 * the IAP flags, and successful purchases pass through UnlockProducts, which grants the item and
 * raises OnPurchaseValid.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class MarketplaceScript : MonoBehaviour 
{
    #region stats & achievements component
    /// <summary>
    /// PlayerPrefs keys for the endless-mode stats, six for each of the four planets: dive count,
    /// summed distance and kills, and the best distance, star stuff and kills from a single run.
    /// </summary>
    public const string TOTAL_DIVES_CENTAURI = "total_dives_centauri";
    public const string TOTAL_DISTANCE_CENTAURI = "total_distance_centauri";
    public const string TOTAL_KILLS_CENTAURI = "total_kills_centauri";
    public const string BEST_DISTANCE_CENTAURI = "best_distance_centauri";
    public const string BEST_STARSTUFF_CENTAURI = "best_starstuff_centauri";
    public const string BEST_KILLS_CENTAURI = "best_kills_centauri";

    public const string TOTAL_DIVES_CALYPSO = "total_dives_calypso";
    public const string TOTAL_DISTANCE_CALYPSO = "total_distance_calypso";
    public const string TOTAL_KILLS_CALYPSO = "total_kills_calypso";
    public const string BEST_DISTANCE_CALYPSO = "best_distance_calypso";
    public const string BEST_STARSTUFF_CALYPSO = "best_starstuff_calypso";
    public const string BEST_KILLS_CALYPSO = "best_kills_calypso";

    public const string TOTAL_DIVES_LOKI = "total_dives_loki";
    public const string TOTAL_DISTANCE_LOKI = "total_distance_loki";
    public const string TOTAL_KILLS_LOKI = "total_kills_loki";
    public const string BEST_DISTANCE_LOKI = "best_distance_loki";
    public const string BEST_STARSTUFF_LOKI = "best_starstuff_loki";
    public const string BEST_KILLS_LOKI = "best_kills_loki";

    public const string TOTAL_DIVES_BLACKHOLE = "total_dives_blackHole";
    public const string TOTAL_DISTANCE_BLACKHOLE = "total_distance_blackHole";
    public const string TOTAL_KILLS_BLACKHOLE = "total_kills_blackHole";
    public const string BEST_DISTANCE_BLACKHOLE = "best_distance_blackHole";
    public const string BEST_STARSTUFF_BLACKHOLE = "best_starstuff_blackHole";
    public const string BEST_KILLS_BLACKHOLE = "best_kills_blackHole";

    /// <summary>
    /// Steam stat names passed to MySteamManager.UpdateAchievements. The level and gold stats hold
    /// per-planet and combined completion counts.
    /// </summary>
    public const string STEAM_CENT_LEVELS = "cent_levels";
    public const string STEAM_CAL_LEVELS = "cal_levels";
    public const string STEAM_LOKI_LEVELS = "lok_levels";
    public const string STEAM_CENT_GOLD = "cent_gold";
    public const string STEAM_CAL_GOLD = "cal_gold";
    public const string STEAM_LOKI_GOLD = "lok_gold";
    public const string STEAM_ALL_LEVELS = "all_levels";
    public const string STEAM_ALL_GOLD = "all_gold";

    public const string STEAM_CENT_DEPTH = "cent_depth";
    public const string STEAM_CAL_DEPTH = "cal_depth";
    public const string STEAM_LOKI_DEPTH = "lok_depth";

    public const string STEAM_MODS_BOUGHT = "mods_bought";
    public const string STEAM_SUITS_BOUGHT = "suits_bought";
    public const string STEAM_ALL_BOUGHT = "total_bought";

    /// <summary>
    /// Steam stat names for the all-planet totals that LogTotalStats maintains.
    /// </summary>
    public const string STEAM_TOTAL_DISTANCE_ALL = "total_depth";
    public const string STEAM_TOTAL_KILLS_ALL = "enem_killed";
    public const string STEAM_TOTAL_STARSTUFF_ALL = "total_starstuff";

    /// <summary>
    /// PlayerPrefs keys for the all-planet totals that InitializeTotalStats and LogTotalStats read
    /// and write.
    /// </summary>
    public const string TOTAL_DISTANCE_ALL = "total_distance_all";
    public const string TOTAL_KILLS_ALL = "total_kills_all";
    public const string TOTAL_STARSTUFF_ALL = "total_starstuff_all";


    /// <summary>
    /// Count of missions per planet whose stored Base flag is 1, or whose Gold flag is 1 for the
    /// gold properties. Awake and SyncInitialAchievements recompute these from PlayerPrefs, and
    /// IncrementLevelCompletion raises them by one.
    /// </summary>
    public static int levelCompletion_centauri { get; private set; }
    public static int levelCompletion_calypso { get; private set; }
    public static int levelCompletion_loki { get; private set; }
    public static int goldCompletion_centauri { get; private set; }
    public static int goldCompletion_calypso { get; private set; }
    public static int goldCompletion_loki { get; private set; }

    /// <summary>
    /// Adds one to a planet's completion count, or to its gold count when goldOnly is true, but
    /// only while StoryGoals reports that this mission has not yet succeeded in that variant. A win
    /// on a mission that is already marked as succeeded therefore does not count again. Which
    /// branch runs depends on goldOnly alone, so a caller needs a separate call for each variant.
    /// </summary>
    public static void CheckLevelCompletionProgress(PlanetChoices planet, MissionName mission, bool goldOnly = false)
    {
        // Check level base completetion
        if (goldOnly == false)
        {
            // The counter moves only on a first success, which keeps the count in step with what
            // GetLevelCompletion would count from PlayerPrefs.
            if (StoryGoals.GetMissionSuccess(mission, MissionCheckVariant.Base) == false)
            {
                IncrementLevelCompletion(planet, goldOnly);
            }
        }
        // Check gold completion
        else
        {
            if (StoryGoals.GetMissionSuccess(mission, MissionCheckVariant.Gold) == false)
            {
                IncrementLevelCompletion(planet, goldOnly);
            }
        }
    }

    /// <summary>
    /// Best single-run values for each planet. LogArcadeStats replaces one when a run's value is
    /// greater than or equal to it.
    /// </summary>
    public static int bestDistance_centauri { get; private set; }
    public static int bestStarStuff_centauri { get; private set; }
    public static int bestKills_centauri { get; private set; }

    /// <summary>
    /// Running totals for each planet. LogArcadeStats adds every run to them, whether or not the
    /// run sets a best.
    /// </summary>
    public static int totalDives_centauri { get; private set; }
    public static int totalDistance_centauri { get; private set; }
    public static int totalKills_centauri { get; private set; }

    public static int bestDistance_calypso { get; private set; }
    public static int bestStarStuff_calypso { get; private set; }
    public static int bestKills_calypso { get; private set; }

    public static int totalDives_calypso { get; private set; }
    public static int totalDistance_calypso { get; private set; }
    public static int totalKills_calypso { get; private set; }

    public static int bestDistance_loki { get; private set; }
    public static int bestStarStuff_loki { get; private set; }
    public static int bestKills_loki { get; private set; }

    public static int totalDives_loki { get; private set; }
    public static int totalDistance_loki { get; private set; }
    public static int totalKills_loki { get; private set; }

    public static int bestDistance_blackHole { get; private set; }
    public static int bestStarStuff_blackHole { get; private set; }
    public static int bestKills_blackHole { get; private set; }

    public static int totalDives_blackHole { get; private set; }
    public static int totalDistance_blackHole { get; private set; }
    public static int totalKills_blackHole { get; private set; }

    /// <summary>
    /// Loads all 24 per-planet endless stats from PlayerPrefs. A key that was never written reads
    /// as 0, so a new player starts with zeroed totals and bests.
    /// </summary>
    static void InitializeEndlessStats()
    {
        bestDistance_centauri = PlayerPrefs.GetInt(BEST_DISTANCE_CENTAURI, 0);
        bestStarStuff_centauri = PlayerPrefs.GetInt(BEST_STARSTUFF_CENTAURI, 0);
        bestKills_centauri = PlayerPrefs.GetInt(BEST_KILLS_CENTAURI, 0);
        totalDistance_centauri = PlayerPrefs.GetInt(TOTAL_DISTANCE_CENTAURI, 0);
        totalKills_centauri = PlayerPrefs.GetInt(TOTAL_KILLS_CENTAURI, 0);
        totalDives_centauri = PlayerPrefs.GetInt(TOTAL_DIVES_CENTAURI, 0);

        bestDistance_calypso = PlayerPrefs.GetInt(BEST_DISTANCE_CALYPSO, 0);
        bestStarStuff_calypso = PlayerPrefs.GetInt(BEST_STARSTUFF_CALYPSO, 0);
        bestKills_calypso = PlayerPrefs.GetInt(BEST_KILLS_CALYPSO, 0);
        totalDistance_calypso = PlayerPrefs.GetInt(TOTAL_DISTANCE_CALYPSO, 0);
        totalKills_calypso = PlayerPrefs.GetInt(TOTAL_KILLS_CALYPSO, 0);
        totalDives_calypso = PlayerPrefs.GetInt(TOTAL_DIVES_CALYPSO, 0);

        bestDistance_loki = PlayerPrefs.GetInt(BEST_DISTANCE_LOKI, 0);
        bestStarStuff_loki = PlayerPrefs.GetInt(BEST_STARSTUFF_LOKI, 0);
        bestKills_loki = PlayerPrefs.GetInt(BEST_KILLS_LOKI, 0);
        totalDistance_loki = PlayerPrefs.GetInt(TOTAL_DISTANCE_LOKI, 0);
        totalKills_loki = PlayerPrefs.GetInt(TOTAL_KILLS_LOKI, 0);
        totalDives_loki = PlayerPrefs.GetInt(TOTAL_DIVES_LOKI, 0);

        bestDistance_blackHole = PlayerPrefs.GetInt(BEST_DISTANCE_BLACKHOLE, 0);
        bestStarStuff_blackHole = PlayerPrefs.GetInt(BEST_STARSTUFF_BLACKHOLE, 0);
        bestKills_blackHole = PlayerPrefs.GetInt(BEST_KILLS_BLACKHOLE, 0);
        totalDistance_blackHole = PlayerPrefs.GetInt(TOTAL_DISTANCE_BLACKHOLE, 0);
        totalKills_blackHole = PlayerPrefs.GetInt(TOTAL_KILLS_BLACKHOLE, 0);
        totalDives_blackHole = PlayerPrefs.GetInt(TOTAL_DIVES_BLACKHOLE, 0);

    }

    /// <summary>
    /// Totals summed over every planet. These are kept apart from the per-planet totals and updated
    /// only by LogTotalStats.
    /// </summary>
    public static int totalKills_all { get; private set; }
    public static int totalDistance_all { get; private set; }
    public static int totalStarStuff_all { get; private set; }

    /// <summary>
    /// Loads the three all-planet totals from PlayerPrefs, with 0 for any key that is missing.
    /// </summary>
    static void InitializeTotalStats()
    {
        totalDistance_all = PlayerPrefs.GetInt(TOTAL_DISTANCE_ALL, 0);
        totalStarStuff_all = PlayerPrefs.GetInt(TOTAL_STARSTUFF_ALL, 0);
        totalKills_all = PlayerPrefs.GetInt(TOTAL_KILLS_ALL, 0);
    }
    #endregion

    #region purchasing component
    /// <summary>
    /// Static events for the UI. OnPurchaseValid is raised from UnlockProducts and again at the end
    /// of every iOS transaction callback. OnStoreAvailable is raised once the product list has been
    /// loaded on either platform.
    /// </summary>
    public delegate void PurchaseAttempted();
    public static event PurchaseAttempted OnPurchaseAttempted;

    public delegate void PurchaseValid();
    public static event PurchaseValid OnPurchaseValid;

    /// <summary>
    /// Raised by SetFullStashUnlock with the Calypso and Loki maps so that listeners can open those
    /// planets.
    /// </summary>
    public delegate void UnlockPlanet(ShopItem_Map map);
    public static event UnlockPlanet OnUnlockPlanet;

    public delegate void StoreAvailable();
    public static event StoreAvailable OnStoreAvailable;
    
    public enum IAP_Option
    {
        SmallStarStuff,
        MediumStarStuff,
        LargeStarStuff,
        StarStuffDoubler,
        ItemDoubler,
    }
    
    // Marketplace IAP product keys
    public const string SMALL_STARSTUFF = "starstuff2000";
    /// <summary>
    /// These ids are passed to the store's buy and purchase calls, and are also matched as switch
    /// cases against the ids the store returns. Each value has to equal the product id set up in
    /// the store, or UnlockProducts reaches its default error branch.
    /// </summary>
    public const string MEDIUM_STARSTUFF = "starstuff5000";
    public const string LARGE_STARSTUFF = "starstuff10000";
    public const string DOUBLER_STARSTUFF = "starstuffdoubler";
    public const string DOUBLER_ITEM = "itemdoubler";
    public const string FULL_UNLOCK = "ultrapack2";

    /// <summary>
    /// PlayerPrefs flags stored as int 1. The doubler flags are written by UnlockProducts. The
    /// active key is read together with the item-doubler flag by ItemDoublerActive.
    /// </summary>
    public const string DOUBLE_STARSTUFF_PREF_KEY = "star_stuff_doubler_enabled";
    public const string DOUBLE_ITEM_PREF_KEY = "item_doubler_enabled";
    public const string DOUBLE_ITEM_PREF_ACTIVE_KEY = "item_doubler_enabled_and_active";

    /// <summary>
    /// Static flags that the store and service callbacks set to true. Every reporting and
    /// purchasing method checks them, so nothing is sent to a platform until its callback has
    /// succeeded.
    /// </summary>
    static bool iOS_iAPInitialized = false;
    static bool iOS_GameCenterInitialized = false;
    static bool android_IAPInitialized = false;
    static bool android_PlayServicesInitialized = false;

    /// <summary>
    /// Per-instance guard that makes repeated Initialize calls on the same component do nothing.
    /// </summary>
    private bool _initialized = false;

    static MarketplaceScript instance;

    /// <summary>
    /// EventSystem captured in Awake. AttemptPurchase disables it during an iOS purchase and
    /// OnTransactionComplete enables it again.
    /// </summary>
    static EventSystem curEventSys = null;

    /// <summary>
    /// Runs before Initialize. It caches the component and the current EventSystem, then reads
    /// every counter from PlayerPrefs so the static properties are valid before any Log or
    /// Increment call adds to them.
    /// </summary>
    void Awake()
    {
        instance = this;
        curEventSys = EventSystem.current;

        // Base and gold completion counts are recomputed from the stored mission flags, so they
        // agree with whatever a loaded save contains.
        levelCompletion_centauri = GetLevelCompletion(PlanetChoices.AlphaCentauri);
        levelCompletion_calypso = GetLevelCompletion(PlanetChoices.AlphaCalypso);
        levelCompletion_loki = GetLevelCompletion(PlanetChoices.AlphaLoki);
        goldCompletion_centauri = GetLevelCompletion(PlanetChoices.AlphaCentauri, true);
        goldCompletion_calypso = GetLevelCompletion(PlanetChoices.AlphaCalypso, true);
        goldCompletion_loki = GetLevelCompletion(PlanetChoices.AlphaLoki, true);

        // Only the local values are loaded here. Nothing is reported, because no service flag has
        // been set yet at this point.
        InitializeEndlessStats();
        InitializeTotalStats();
    }

    /// <summary>
    /// Removes the achievements-loaded handler that OnAuthFinished adds, so the static event does
    /// not hold on to a destroyed component.
    /// </summary>
    void OnDestroy()
    {
        GameCenterManager.OnAchievementsLoaded -= OnAchievementsLoaded_IOS;
    }

    /// <summary>
    /// Starts store loading for the current platform. The purchase and billing handlers are
    /// subscribed before LoadStore is called, so the init callback cannot fire before anything is
    /// listening. Other platforms only get the shop tally.
    /// </summary>
    public void Initialize()
    {
        // The flag is set before any work is done, so a second call returns at once even while the
        // first store load is still in progress.
        if (_initialized) return;
        _initialized = true;

        // Counts owned mods and suits and reports the shop achievements. Reporting only happens
        // for services that are already flagged as initialized; OnAchievementsLoaded runs this
        // again after Google Play connects.
        InitShopStatus();

        // On iOS the transaction and restore handlers stay subscribed. Only the init-complete
        // handler removes itself when it runs.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IOSInAppPurchaseManager.OnStoreKitInitComplete += OnStoreKitInitComplete;
            IOSInAppPurchaseManager.OnTransactionComplete += OnTransactionComplete;
            IOSInAppPurchaseManager.OnRestoreComplete += OnRestoreComplete;
            ISN_Singleton<IOSInAppPurchaseManager>.Instance.LoadStore();
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the work is chained: billing setup, then product details, then any
            // restoring of purchases, as the handlers below show.
            AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
            AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
            AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.LoadStore();
        }
    }

    /// <summary>
    /// True once either platform's store has reported success in its callback. Before that,
    /// AttemptPurchase does nothing.
    /// </summary>
    public static bool IsStoreInitialized()
    {
        return iOS_iAPInitialized || android_IAPInitialized;
    }

    #region purchase attempts
    public void AttemptPurchase_StarStuffSmall()
    {
        AttemptPurchase(SMALL_STARSTUFF);
    }
    public void AttemptPurchase_StarStuffMedium()
    {
        AttemptPurchase(MEDIUM_STARSTUFF);
    }
    public void AttemptPurchase_StarStuffLarge()
    {
        AttemptPurchase(LARGE_STARSTUFF);
    }
    
    /// <summary>
    /// The doubler attempts return early if the PlayerPrefs flag is already 1, so a product the
    /// player owns is not bought a second time.
    /// </summary>
    public void AttemptPurchase_StarStuffDoubler()
    {
		if (HasSSDoubler)
			return;

        AttemptPurchase(DOUBLER_STARSTUFF);
    }
    public void AttemptPurchase_ItemDoubler()
    {
		if (HasItemDoubler)
			return;

		AttemptPurchase(DOUBLER_ITEM);
    }
    public void AttemptPurchase_FullUnlock()
    {
		AttemptPurchase(FULL_UNLOCK);
    }

    /// <summary>
    /// Calls only the iOS purchase manager. On other platforms this still asks for the iOS
    /// singleton.
    /// </summary>
    public void RestorePurcahses()
    {
        ISN_Singleton<IOSInAppPurchaseManager>.Instance.RestorePurchases();
    }
    #endregion

    #endregion

    #region leaderboards & achievements reporting

    /// <summary>
    /// Subscribes the one-shot OnScoreSubmitted handler before reporting. That handler unsubscribes
    /// itself, so each submission adds and later removes a single subscription.
    /// </summary>
    public static void SubmitPlayerScore(long hiScore, string leaderBoardId)
    {
        GameCenterManager.OnScoreSubmitted += OnScoreSubmitted;
        GameCenterManager.ReportScore(hiScore, leaderBoardId);
    }
    /// <summary>
    /// Requests scores ranked 1 to 10 from the player's friends for all time, on the given Game
    /// Center leaderboard.
    /// </summary>
    public static void LoadLeaderboardScores(string leaderBoardId)
    {
        GameCenterManager.OnScoresListLoaded += OnScoresListLoaded;
        GameCenterManager.LoadScore(leaderBoardId, 1, 10, GK_TimeSpan.ALL_TIME, GK_CollectionType.FRIENDS);
    }

    /// <summary>
    /// Recomputes the completion counts from PlayerPrefs and sends the combined base and gold
    /// totals to each initialized service, for example after services connect or a save is loaded.
    /// The per-planet achievements are left to IncrementLevelCompletion.
    /// </summary>
    public static void SyncInitialAchievements()
    {
        levelCompletion_centauri = GetLevelCompletion(PlanetChoices.AlphaCentauri);
        levelCompletion_calypso = GetLevelCompletion(PlanetChoices.AlphaCalypso);
        levelCompletion_loki = GetLevelCompletion(PlanetChoices.AlphaLoki);
        goldCompletion_centauri = GetLevelCompletion(PlanetChoices.AlphaCentauri, true);
        goldCompletion_calypso = GetLevelCompletion(PlanetChoices.AlphaCalypso, true);
        goldCompletion_loki = GetLevelCompletion(PlanetChoices.AlphaLoki, true);

        // Combined base wins over the three story planets, reported against a target of 75. For
        // example, 10 + 12 + 5 = 27 gives 36 percent on iOS.
        var levelVictories = levelCompletion_centauri + levelCompletion_calypso + levelCompletion_loki;

        if (iOS_GameCenterInitialized)
        {
            _iOSAchievementReport(levelVictories, 75, "A31");
        }
        if (android_PlayServicesInitialized)
        {
            _GPAchievementReport(levelVictories, 75, "CgkI_8zVp-UaEAIQQQ", "achievement_star_child");
        }
		if (MySteamManager.Initialized) 
		{
		    MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_ALL_LEVELS, levelVictories));
		}

        // The same variable is reused for the gold total, which goes to the second combined
        // achievement and Steam stat.
        levelVictories = goldCompletion_centauri + goldCompletion_calypso + goldCompletion_loki;

        if (iOS_GameCenterInitialized)
        {
            _iOSAchievementReport(levelVictories, 75, "A32");
        }
        if (android_PlayServicesInitialized)
        {
            _GPAchievementReport(levelVictories, 75, "CgkI_8zVp-UaEAIQQg", "achievement_queen_of_the_galaxy");
        }
		if (MySteamManager.Initialized) 
		{
		    MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_ALL_GOLD, levelVictories));
		}
    }

    /// <summary>
    /// Raises a Google Play incremental achievement until its step count reaches val, and never
    /// lowers it. Nothing happens when the achievement cannot be found, when the id does not match,
    /// or when it is already unlocked.
    /// </summary>
    static void _GPAchievementReport(float val, int totalSteps, string id, string name)
    {
        GPAchievement achv = null;
        achv = SA_Singleton<GooglePlayManager>.Instance.GetAchievement(id);
        // GetAchievement can return null before achievements have loaded. The id comparison stops
        // a different achievement from being incremented.
        if (achv != null && achv.id == id)
        {
            // When the target used here is larger than the step count configured in the service,
            // val is scaled down by an integer ratio. For example, a target of 100000 against 1000
            // service steps gives a divider of 100, so a distance of 25000 becomes 250 steps.
            if (totalSteps > achv.totalSteps)
            {
                // This is integer division, so any remainder is dropped. A target of 15000 against
                // 1000 steps gives 15, not 15.0.
                int divider = totalSteps / achv.totalSteps;
                val = val / divider;      
            }
            // A value below the current step count sends nothing, so a shorter run after a longer
            // one leaves the progress as it was.
            if (val >= achv.currentSteps && achv.state != GPAchievementState.STATE_UNLOCKED)
            {
                // Only the difference is sent, because IncrementAchievementById adds steps. With
                // 250 scaled steps and 200 current steps, 50 is sent.
                int value = (int)val - achv.currentSteps;
                if (value > 0)
                {
                    SA_Singleton<GooglePlayManager>.Instance.IncrementAchievementById(id, value);
                }
            }
        }
    }

    /// <summary>
    /// Sends Game Center a percentage instead of a step count.
    /// </summary>
    static void _iOSAchievementReport(float val, int totalSteps, string id)
    {
        // The fraction is computed in float and then truncated. For example, 12 of 25 gives 48.
        // Values above the target are not clamped, so 30 of 25 sends 120.
        long progress = (long)((val / totalSteps) * 100);
        GameCenterManager.SubmitAchievement(progress, id);
    }

    /// <summary>
    /// Records one endless run for a planet and then publishes it. The order is: add to dives and
    /// totals, update bests, then report to each initialized service. The long inputs are cast to
    /// int for storage, so values beyond int range are truncated by the cast.
    /// </summary>
    public static void LogArcadeStats(PlanetChoices planet, long distance, long starStuff, long kills)
    {
        if (planet == PlanetChoices.AlphaCentauri)
        {
            // The dive count is increased and saved first, so the leaderboard below receives the
            // count that includes this run.
            totalDives_centauri++;
            PlayerPrefs.SetInt(TOTAL_DIVES_CENTAURI, totalDives_centauri);

            // Totals are written back to PlayerPrefs at once. If the app is closed later, the
            // values are not lost, though PlayerPrefs.Save is not called here.
            totalDistance_centauri += (int)distance;
            PlayerPrefs.SetInt(TOTAL_DISTANCE_CENTAURI, totalDistance_centauri);

            totalKills_centauri += (int)kills;
            PlayerPrefs.SetInt(TOTAL_KILLS_CENTAURI, totalKills_centauri);

            // The comparison is greater than or equal, so a tie writes the same value again. A new
            // best is stored even when no service is connected.
            if (distance >= bestDistance_centauri)
            {
                bestDistance_centauri = (int)distance;
                PlayerPrefs.SetInt(BEST_DISTANCE_CENTAURI, bestDistance_centauri);
            }
            if (starStuff >= bestStarStuff_centauri)
            {
                bestStarStuff_centauri = (int)starStuff;
                PlayerPrefs.SetInt(BEST_STARSTUFF_CENTAURI, bestStarStuff_centauri);
            }
            if (kills >= bestKills_centauri)
            {
                bestKills_centauri = (int)kills;
                PlayerPrefs.SetInt(BEST_KILLS_CENTAURI, bestKills_centauri);
            }

            // iOS
            if (iOS_GameCenterInitialized)
            {
                // Game Center gets the raw values from this run, plus the dive count after the
                // increment.
                GameCenterManager.ReportScore(distance, "centauridistance");
                GameCenterManager.ReportScore(starStuff, "centauristarstuff");
                GameCenterManager.ReportScore(kills, "centaurikills");
                GameCenterManager.ReportScore(totalDives_centauri, "centauridives");

                // Each distance achievement is measured against this single run's distance, not
                // the planet total. A 7500 run gives 150, 75, 50 and 37 percent for the four
                // targets.
                _iOSAchievementReport(distance, 5000, "A33");
                _iOSAchievementReport(distance, 10000, "A34");
                _iOSAchievementReport(distance, 15000, "A35");
                _iOSAchievementReport(distance, 20000, "A36");
            }
            // Android
            if (android_PlayServicesInitialized)
            {
                SA_Singleton<GooglePlayManager>.Instance.SubmitScore("leaderboard_centauri_distance", distance);
                SA_Singleton<GooglePlayManager>.Instance.SubmitScore("leaderboard_centauri_star_stuff", starStuff);
                SA_Singleton<GooglePlayManager>.Instance.SubmitScore("leaderboard_centauri_kills", kills);
                SA_Singleton<GooglePlayManager>.Instance.SubmitScore("leaderboard_centauri_dives", (long)totalDives_centauri);

                // The Google Play thresholds run from 5000 to 100000, so their scaling through
                // _GPAchievementReport differs from the iOS percentages above.
                _GPAchievementReport(distance, 5000, "CgkI_8zVp-UaEAIQQw", "achievement_centauri_hobbyist");
                _GPAchievementReport(distance, 10000, "CgkI_8zVp-UaEAIQRA", "achievement_centauri_jock");
                _GPAchievementReport(distance, 50000, "CgkI_8zVp-UaEAIQRQ", "achievement_centauri_athlete");
                _GPAchievementReport(distance, 100000, "CgkI_8zVp-UaEAIQRg", "achievement_centauri_olympist");
            }
            // Steam
            if (MySteamManager.Initialized) 
            {
                // Steam gets the run distance as a depth stat plus four leaderboard entries. No
                // CommitStats call follows in this method.
                MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_CENT_DEPTH, (int)distance));
                MySteamManager.UpdateLeaderboards(new MySteamManager.SteamStatValI("Centauri Distance", (int)distance));
                MySteamManager.UpdateLeaderboards(new MySteamManager.SteamStatValI("Centauri Star Stuff", (int)starStuff));
                MySteamManager.UpdateLeaderboards(new MySteamManager.SteamStatValI("Centauri Kills", (int)kills));
                MySteamManager.UpdateLeaderboards(new MySteamManager.SteamStatValI("Centauri Dives", (int)totalDives_centauri));
            }
        }
        // calypso
        else if (planet == PlanetChoices.AlphaCalypso)
        {
            // Same steps as the Centauri branch, with the Calypso keys, leaderboards and
            // achievement ids.
            totalDives_calypso++;
            PlayerPrefs.SetInt(TOTAL_DIVES_CALYPSO, totalDives_calypso);

            totalDistance_calypso += (int)distance;
            PlayerPrefs.SetInt(TOTAL_DISTANCE_CALYPSO, totalDistance_calypso);

            totalKills_calypso += (int)kills;
            PlayerPrefs.SetInt(TOTAL_KILLS_CALYPSO, totalKills_calypso);

            if (distance >= bestDistance_calypso)
            {
                bestDistance_calypso = (int)distance;
                PlayerPrefs.SetInt(BEST_DISTANCE_CALYPSO, bestDistance_calypso);
            }
            if (starStuff >= bestStarStuff_calypso)
            {
                bestStarStuff_calypso = (int)starStuff;
                PlayerPrefs.SetInt(BEST_STARSTUFF_CALYPSO, bestStarStuff_calypso);
            }
            if (kills >= bestKills_calypso)
            {
                bestKills_calypso = (int)kills;
                PlayerPrefs.SetInt(BEST_KILLS_CALYPSO, bestKills_calypso);
            }

            // iOS
            if (iOS_GameCenterInitialized)
            {
                GameCenterManager.ReportScore(distance, "calypsodistance");
                GameCenterManager.ReportScore(starStuff, "calypsostarstuff");
                GameCenterManager.ReportScore(kills, "calypsokills");
                GameCenterManager.ReportScore(totalDives_calypso, "calypsodives");

                _iOSAchievementReport(distance, 5000, "A37");
                _iOSAchievementReport(distance, 10000, "A38");
                _iOSAchievementReport(distance, 15000, "A39");
                _iOSAchievementReport(distance, 20000, "A40");
            }
            // Android
            if (android_PlayServicesInitialized)
            {
                SA_Singleton<GooglePlayManager>.Instance.SubmitScore("leaderboard_calypso_distance", distance);
                SA_Singleton<GooglePlayManager>.Instance.SubmitScore("leaderboard_calypso_star_stuff", starStuff);
                SA_Singleton<GooglePlayManager>.Instance.SubmitScore("leaderboard_calypso_kills", kills);
                SA_Singleton<GooglePlayManager>.Instance.SubmitScore("leaderboard_calypso_dives", (long)totalDives_calypso);

                _GPAchievementReport(distance, 5000, "CgkI_8zVp-UaEAIQRw", "achievement_calypso_hobbyist");
                _GPAchievementReport(distance, 10000, "CgkI_8zVp-UaEAIQSA", "achievement_calypso_jock");
                _GPAchievementReport(distance, 50000, "CgkI_8zVp-UaEAIQSQ", "achievement_calypso_athlete");
                _GPAchievementReport(distance, 100000, "CgkI_8zVp-UaEAIQSg", "achievement_calypso_olympist");
            }
            // Steam
            if (MySteamManager.Initialized) 
            {
                MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_CAL_DEPTH, (int)distance));
                MySteamManager.UpdateLeaderboards(new MySteamManager.SteamStatValI("Calypso Distance", (int)distance));
                MySteamManager.UpdateLeaderboards(new MySteamManager.SteamStatValI("Calypso Star Stuff", (int)starStuff));
                MySteamManager.UpdateLeaderboards(new MySteamManager.SteamStatValI("Calypso Kills", (int)kills));
                MySteamManager.UpdateLeaderboards(new MySteamManager.SteamStatValI("Calypso Dives", (int)totalDives_calypso));
            }
        }
        // loki
        else if (planet == PlanetChoices.AlphaLoki)
        {
            // Same steps as the Centauri branch, with the Loki keys, leaderboards and achievement
            // ids.
            totalDives_loki++;
            PlayerPrefs.SetInt(TOTAL_DIVES_LOKI, totalDives_loki);

            totalDistance_loki += (int)distance;
            PlayerPrefs.SetInt(TOTAL_DISTANCE_LOKI, totalDistance_loki);

            totalKills_loki += (int)kills;
            PlayerPrefs.SetInt(TOTAL_KILLS_LOKI, totalKills_loki);

            if (distance >= bestDistance_loki)
            {
                bestDistance_loki = (int)distance;
                PlayerPrefs.SetInt(BEST_DISTANCE_LOKI, bestDistance_loki);
            }
            if (starStuff >= bestStarStuff_loki)
            {
                bestStarStuff_loki = (int)starStuff;
                PlayerPrefs.SetInt(BEST_STARSTUFF_LOKI, bestStarStuff_loki);
            }
            if (kills >= bestKills_loki)
            {
                bestKills_loki = (int)kills;
                PlayerPrefs.SetInt(BEST_KILLS_LOKI, bestKills_loki);
            }

            // iOS
            if (iOS_GameCenterInitialized)
            {
                GameCenterManager.ReportScore(distance, "lokidistance");
                GameCenterManager.ReportScore(starStuff, "lokistarstuff");
                GameCenterManager.ReportScore(kills, "lokikills");
                GameCenterManager.ReportScore(totalDives_loki, "lokidives");

                _iOSAchievementReport(distance, 5000, "A41");
                _iOSAchievementReport(distance, 10000, "A42");
                _iOSAchievementReport(distance, 15000, "A43");
                _iOSAchievementReport(distance, 20000, "A44");
            }
            // Android
            if (android_PlayServicesInitialized)
            {
                SA_Singleton<GooglePlayManager>.Instance.SubmitScore("leaderboard_loki_distance", distance);
                SA_Singleton<GooglePlayManager>.Instance.SubmitScore("leaderboard_loki_star_stuff", starStuff);
                SA_Singleton<GooglePlayManager>.Instance.SubmitScore("leaderboard_loki_kills", kills);
                SA_Singleton<GooglePlayManager>.Instance.SubmitScore("leaderboard_loki_dives", (long)totalDives_loki);

                _GPAchievementReport(distance, 5000, "CgkI_8zVp-UaEAIQSw", "achievement_loki_hobbyist");
                _GPAchievementReport(distance, 10000, "CgkI_8zVp-UaEAIQTA", "achievement_loki_jock");
                _GPAchievementReport(distance, 50000, "CgkI_8zVp-UaEAIQTQ", "achievement_loki_athlete");
                _GPAchievementReport(distance, 100000, "CgkI_8zVp-UaEAIQTg", "achievement_loki_olympist");
            }
            // Steam
            if (MySteamManager.Initialized) 
            {
                MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_LOKI_DEPTH, (int)distance));
                MySteamManager.UpdateLeaderboards(new MySteamManager.SteamStatValI("Loki Distance", (int)distance));
                MySteamManager.UpdateLeaderboards(new MySteamManager.SteamStatValI("Loki Star Stuff", (int)starStuff));
                MySteamManager.UpdateLeaderboards(new MySteamManager.SteamStatValI("Loki Kills", (int)kills));
                MySteamManager.UpdateLeaderboards(new MySteamManager.SteamStatValI("Loki Dives", (int)totalDives_loki));
            }
        }
        //black hole
        else if (planet == PlanetChoices.BlackHole)
        {
            // The black-hole branch only updates local totals and bests. It reports to no service.
            // A planet that matches no branch changes nothing.
            totalDives_blackHole++;
            PlayerPrefs.SetInt(TOTAL_DIVES_BLACKHOLE, totalDives_blackHole);

            totalDistance_blackHole += (int)distance;
            PlayerPrefs.SetInt(TOTAL_DISTANCE_BLACKHOLE, totalDistance_blackHole);

            totalKills_blackHole += (int)kills;
            PlayerPrefs.SetInt(TOTAL_KILLS_BLACKHOLE, totalKills_blackHole);

            // These bests are kept only in the static properties and PlayerPrefs.
            if (distance >= bestDistance_blackHole)
            {
                bestDistance_blackHole = (int)distance;
                PlayerPrefs.SetInt(BEST_DISTANCE_BLACKHOLE, bestDistance_blackHole);
            }
            if (starStuff >= bestStarStuff_blackHole)
            {
                bestStarStuff_blackHole = (int)starStuff;
                PlayerPrefs.SetInt(BEST_STARSTUFF_BLACKHOLE, bestStarStuff_blackHole);
            }
            if (kills >= bestKills_blackHole)
            {
                bestKills_blackHole = (int)kills;
                PlayerPrefs.SetInt(BEST_KILLS_BLACKHOLE, bestKills_blackHole);
            }
            // no steam achievements to sync at this point
        }
    }

    /// <summary>
    /// Raises a story planet's base or gold completion count by one and reports the per-planet and
    /// combined achievements. It returns the count from before the increment. For example, if
    /// Calypso had 4, it returns 4 and the property becomes 5.
    /// </summary>
    static int IncrementLevelCompletion(PlanetChoices planet, bool goldOnly = false)
    {
        // Stays 0 for a planet outside the three story planets. In that case no count changes, but
        // the combined achievement is still reported with the unchanged sums.
        int total = 0;

        if (goldOnly == false)
        {
            if (planet == PlanetChoices.AlphaCentauri)
            {
                // Post-increment: total gets the old value, and the reports below use the new
                // value.
                total = levelCompletion_centauri++;

                if (iOS_GameCenterInitialized)
                {
                    // Five tiers per planet at 5, 10, 15, 20 and 25 completions. At 7 completions
                    // the iOS percentages are 140, 70, 46, 35 and 28.
                    _iOSAchievementReport(levelCompletion_centauri, 5, "A1");
                    _iOSAchievementReport(levelCompletion_centauri, 10, "A2");
                    _iOSAchievementReport(levelCompletion_centauri, 15, "A3");
                    _iOSAchievementReport(levelCompletion_centauri, 20, "A4");
                    _iOSAchievementReport(levelCompletion_centauri, 25, "A5");
                }
                if (android_PlayServicesInitialized)
                {
                    // Google Play receives the same tiers. _GPAchievementReport only adds the
                    // steps that are missing and skips any tier already unlocked.
                    _GPAchievementReport(levelCompletion_centauri, 5, "CgkI_8zVp-UaEAIQIw", "achievement_centauri_newbie");
                    _GPAchievementReport(levelCompletion_centauri, 10, "CgkI_8zVp-UaEAIQJA", "achievement_centauri_novice");
                    _GPAchievementReport(levelCompletion_centauri, 15, "CgkI_8zVp-UaEAIQJQ", "achievement_centauri_explorer");
                    _GPAchievementReport(levelCompletion_centauri, 20, "CgkI_8zVp-UaEAIQJg", "achievement_centauri_regular");
                    _GPAchievementReport(levelCompletion_centauri, 25, "CgkI_8zVp-UaEAIQJw", "achievement_centauri_expert");
                }
				if (MySteamManager.Initialized) 
				{
				    // Steam gets the absolute count. It is committed once at the end of the
				    // method, not per branch.
				    MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_CENT_LEVELS, levelCompletion_centauri));
				}
            }
            else if (planet == PlanetChoices.AlphaCalypso)
            {
                total = levelCompletion_calypso++;

                if (iOS_GameCenterInitialized)
                {
                    _iOSAchievementReport(levelCompletion_calypso, 5, "A11");
                    _iOSAchievementReport(levelCompletion_calypso, 10, "A12");
                    _iOSAchievementReport(levelCompletion_calypso, 15, "A13");
                    _iOSAchievementReport(levelCompletion_calypso, 20, "A14");
                    _iOSAchievementReport(levelCompletion_calypso, 25, "A15");
                }
                if (android_PlayServicesInitialized)
                {
                    _GPAchievementReport(levelCompletion_calypso, 5, "CgkI_8zVp-UaEAIQLQ", "achievement_calypso_newbie");
                    _GPAchievementReport(levelCompletion_calypso, 10, "CgkI_8zVp-UaEAIQLg", "achievement_calypso_novice");
                    _GPAchievementReport(levelCompletion_calypso, 15, "CgkI_8zVp-UaEAIQLw", "achievement_calypso_explorer");
                    _GPAchievementReport(levelCompletion_calypso, 20, "CgkI_8zVp-UaEAIQMA", "achievement_calypso_regular");
                    _GPAchievementReport(levelCompletion_calypso, 25, "CgkI_8zVp-UaEAIQMQ", "achievement_calypso_expert");
                }
				if (MySteamManager.Initialized) 
				{
				    MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_CAL_LEVELS, levelCompletion_calypso));
				}
            }
            else if (planet == PlanetChoices.AlphaLoki)
            {
                total = levelCompletion_loki++;

                if (iOS_GameCenterInitialized)
                {
                    _iOSAchievementReport(levelCompletion_loki, 5, "A21");
                    _iOSAchievementReport(levelCompletion_loki, 10, "A22");
                    _iOSAchievementReport(levelCompletion_loki, 15, "A23");
                    _iOSAchievementReport(levelCompletion_loki, 20, "A24");
                    _iOSAchievementReport(levelCompletion_loki, 25, "A25");
                }
                if (android_PlayServicesInitialized)
                {
                    _GPAchievementReport(levelCompletion_loki, 5, "CgkI_8zVp-UaEAIQNw", "achievement_loki_newbie");
                    _GPAchievementReport(levelCompletion_loki, 10, "CgkI_8zVp-UaEAIQOA", "achievement_loki_novice");
                    _GPAchievementReport(levelCompletion_loki, 15, "CgkI_8zVp-UaEAIQOQ", "achievement_loki_explorer");
                    _GPAchievementReport(levelCompletion_loki, 20, "CgkI_8zVp-UaEAIQOg", "achievement_loki_regular");
                    _GPAchievementReport(levelCompletion_loki, 25, "CgkI_8zVp-UaEAIQOw", "achievement_loki_expert");
                }
				if (MySteamManager.Initialized) 
				{
				    MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_LOKI_LEVELS, levelCompletion_loki));
				}
            }

            // Recomputed after the increment so that the combined target of 75 includes this win.
            var levelVictories = levelCompletion_centauri + levelCompletion_calypso + levelCompletion_loki;
            if (iOS_GameCenterInitialized)
            {
                _iOSAchievementReport(levelVictories, 75, "A31");
            }
            if (android_PlayServicesInitialized)
            {
                _GPAchievementReport(levelVictories, 75, "CgkI_8zVp-UaEAIQQQ", "achievement_star_child");
            }
			if (MySteamManager.Initialized) 
			{
			    MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_ALL_LEVELS, levelVictories));
			}
        }
        else
        {
            // The gold branch matches the base branch but moves the gold counters and its own
            // achievement ids and Steam stats.
            if (planet == PlanetChoices.AlphaCentauri)
            {
                // Post-increment here too: the old gold count is returned and the new one is
                // reported.
                total = goldCompletion_centauri++;

                if (iOS_GameCenterInitialized)
                {
                    _iOSAchievementReport(goldCompletion_centauri, 5, "A6");
                    _iOSAchievementReport(goldCompletion_centauri, 10, "A7");
                    _iOSAchievementReport(goldCompletion_centauri, 15, "A8");
                    _iOSAchievementReport(goldCompletion_centauri, 20, "A9");
                    _iOSAchievementReport(goldCompletion_centauri, 25, "A10");
                }
                if (android_PlayServicesInitialized)
                {
                    _GPAchievementReport(goldCompletion_centauri, 5, "CgkI_8zVp-UaEAIQKA", "achievement_centauri_star");
                    _GPAchievementReport(goldCompletion_centauri, 10, "CgkI_8zVp-UaEAIQKQ", "achievement_centauri_hero");
                    _GPAchievementReport(goldCompletion_centauri, 15, "CgkI_8zVp-UaEAIQKg", "achievement_centauri_veteran");
                    _GPAchievementReport(goldCompletion_centauri, 20, "CgkI_8zVp-UaEAIQKw", "achievement_centauri_champion");
                    _GPAchievementReport(goldCompletion_centauri, 25, "CgkI_8zVp-UaEAIQLA", "achievement_centauri_legend");
                }
				if (MySteamManager.Initialized) 
				{
				    MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_CENT_GOLD, goldCompletion_centauri));
				}
            }
            else if (planet == PlanetChoices.AlphaCalypso)
            {
                total = goldCompletion_calypso++;

                if (iOS_GameCenterInitialized)
                {
                    _iOSAchievementReport(goldCompletion_calypso, 5, "A16");
                    _iOSAchievementReport(goldCompletion_calypso, 10, "A17");
                    _iOSAchievementReport(goldCompletion_calypso, 15, "A18");
                    _iOSAchievementReport(goldCompletion_calypso, 20, "A19");
                    _iOSAchievementReport(goldCompletion_calypso, 25, "A20");
                }
                if (android_PlayServicesInitialized)
                {
                    _GPAchievementReport(goldCompletion_calypso, 5, "CgkI_8zVp-UaEAIQMg", "achievement_calypso_star");
                    _GPAchievementReport(goldCompletion_calypso, 10, "CgkI_8zVp-UaEAIQMw", "achievement_calypso_hero");
                    _GPAchievementReport(goldCompletion_calypso, 15, "CgkI_8zVp-UaEAIQNA", "achievement_calypso_veteran");
                    _GPAchievementReport(goldCompletion_calypso, 20, "CgkI_8zVp-UaEAIQNQ", "achievement_calypso_champion");
                    _GPAchievementReport(goldCompletion_calypso, 25, "CgkI_8zVp-UaEAIQNg", "achievement_calypso_legend");
                }
				if (MySteamManager.Initialized) 
				{
				    MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_CAL_GOLD, goldCompletion_calypso));
				}
            }
            else if (planet == PlanetChoices.AlphaLoki)
            {
                total = goldCompletion_loki++;

                if (iOS_GameCenterInitialized)
                {
                    _iOSAchievementReport(goldCompletion_loki, 5, "A26");
                    _iOSAchievementReport(goldCompletion_loki, 10, "A27");
                    _iOSAchievementReport(goldCompletion_loki, 15, "A28");
                    _iOSAchievementReport(goldCompletion_loki, 20, "A29");
                    _iOSAchievementReport(goldCompletion_loki, 25, "A30");
                }
                if (android_PlayServicesInitialized)
                {
                    _GPAchievementReport(goldCompletion_loki, 5, "CgkI_8zVp-UaEAIQPA", "achievement_loki_star");
                    _GPAchievementReport(goldCompletion_loki, 10, "CgkI_8zVp-UaEAIQPQ", "achievement_loki_hero");
                    _GPAchievementReport(goldCompletion_loki, 15, "CgkI_8zVp-UaEAIQPg", "achievement_loki_veteran");
                    _GPAchievementReport(goldCompletion_loki, 20, "CgkI_8zVp-UaEAIQPw", "achievement_loki_champion");
                    _GPAchievementReport(goldCompletion_loki, 25, "CgkI_8zVp-UaEAIQQA", "achievement_loki_legend");
                }
				if (MySteamManager.Initialized) 
				{
				    MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_LOKI_GOLD, goldCompletion_loki));
				}
            }

            // Combined gold count, also measured against 75.
            var levelVictories = goldCompletion_centauri + goldCompletion_calypso + goldCompletion_loki;
            if (iOS_GameCenterInitialized)
            {
                _iOSAchievementReport(levelVictories, 75, "A32");
            }
            if (android_PlayServicesInitialized)
            {
                _GPAchievementReport(levelVictories, 75, "CgkI_8zVp-UaEAIQQg", "achievement_queen_of_the_galaxy");
            }
			if (MySteamManager.Initialized) 
			{
			    MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_ALL_GOLD, levelVictories));
			}
        }

		// A single CommitStats covers every UpdateAchievements call made above in either branch.
		if (MySteamManager.Initialized) 
		{
		    MySteamManager.CommitStats();
		}
        // Callers get the count as it was before this win.
        return total;
    }

    /// <summary>
    /// Adds one run to the all-planet totals and reports three achievements against them: 500
    /// kills, and 1000000 each for distance and star stuff. It is separate from LogArcadeStats, so
    /// the caller decides which runs reach these totals.
    /// </summary>
    public static void LogTotalStats(long distance, long starStuff, long kills)
    {
        // Like LogArcadeStats, the long inputs are cast to int before they are added.
        totalDistance_all += (int)distance;
        PlayerPrefs.SetInt(TOTAL_DISTANCE_ALL, totalDistance_all);

        totalStarStuff_all += (int)starStuff;
        PlayerPrefs.SetInt(TOTAL_STARSTUFF_ALL, totalStarStuff_all);

        totalKills_all += (int)kills;
        PlayerPrefs.SetInt(TOTAL_KILLS_ALL, totalKills_all);

        // iOS
        if (iOS_GameCenterInitialized)
        {
            // Percent of target. For example, 250 total kills gives 50 for the 500-kill
            // achievement.
            _iOSAchievementReport(totalKills_all, 500, "A50");
            _iOSAchievementReport(totalDistance_all, 1000000, "A51");
            _iOSAchievementReport(totalStarStuff_all, 1000000, "A52");
        }
        // Android
        if (android_PlayServicesInitialized)
        {
            _GPAchievementReport(totalKills_all, 500, "CgkI_8zVp-UaEAIQVA", "achievement_big_game_hunter");
            _GPAchievementReport(totalDistance_all, 1000000, "CgkI_8zVp-UaEAIQVQ", "achievement_explorer_of_depth");
            _GPAchievementReport(totalStarStuff_all, 1000000, "CgkI_8zVp-UaEAIQVw", "achievement_midas_touch");
        }
		if (MySteamManager.Initialized) 
		{
		    MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_TOTAL_KILLS_ALL, totalKills_all));
		    MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_TOTAL_DISTANCE_ALL, totalDistance_all));
		    MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_TOTAL_STARSTUFF_ALL, totalStarStuff_all));
		    MySteamManager.CommitStats();
		}
    }

    #endregion

    #region local storage methods

    /// <summary>
    /// Counts of owned mods and suits. InitShopStatus rebuilds them from the purchase registry, and
    /// RegisterShopPurchase adds one per purchase.
    /// </summary>
    public static int stashOwnership_mods { get; private set; }
    public static int stashOwnership_suits { get; private set; }

    /// <summary>
    /// Adds one owned item of the given type, reports that type's achievements, then recounts the
    /// whole stash. Types other than DivingSuit and Buddy skip the counter and only trigger the
    /// stash recount.
    /// </summary>
    public static void RegisterShopPurchase(StashSkinType type)
    {
        if (type == StashSkinType.DivingSuit)
        {
            stashOwnership_suits++;
            SubmitDiverSuitAchievements();
        }
        else if (type == StashSkinType.Buddy)
        {
            stashOwnership_mods++;
            SubmitBuddyModAchievements();
        }

        // The full recount runs after every purchase, so the stash achievement and the
        // FULL_STASH_UNLOCKED flag follow the registry and not the counters.
        CheckFullStashUnlock();
    }

    /// <summary>
    /// Rebuilds both ownership counters by checking a purchase key for every enum value, then
    /// reports them and the stash total. It is safe to run more than once because each counter is
    /// reset to 0 first.
    /// </summary>
    static void InitShopStatus()
    {
        // The reset is needed because this method runs again from OnAchievementsLoaded, and
        // without it the count would double.
        stashOwnership_mods = 0;

        // Buddies
        var mods = System.Enum.GetValues(typeof(Stash_ModName));
        // Keys take the form "ShopItem.Mod." followed by the enum name. Every value of the enum is
        // checked here, with none skipped.
        foreach (Stash_ModName m in mods)
        {
            if (UtilityManager.CheckPurchase("ShopItem.Mod." + m.ToString()))
            {
                // Buddy mod is registered
                stashOwnership_mods++;
            }
        }

        // The mod achievements are reported as soon as the mod count is complete, before suits are
        // counted.
        SubmitBuddyModAchievements();

        stashOwnership_suits = 0;
        // Suits
        var suits = System.Enum.GetValues(typeof(Stash_SuitName));
        foreach (Stash_SuitName s in suits)
        {
            if (UtilityManager.CheckPurchase("ShopItem.Suit." + s.ToString()))
            {
                // Suit is registered
                stashOwnership_suits++;
            }
        }

        // Suit achievements, reported after the suit counter has been rebuilt.
        SubmitDiverSuitAchievements();

        CheckFullStashUnlock();
    }

    /// <summary>
    /// Reports the mod count against an iOS target of 1 and one of 5. Google Play uses a direct
    /// unlock for the first mod and an incremental achievement of 5 for the second, and Steam gets
    /// the raw count.
    /// </summary>
    static void SubmitBuddyModAchievements()
    {
        // iOS
        if (iOS_GameCenterInitialized)
        {
            // With 3 mods the first target reports 300 percent and the second reports 60.
            _iOSAchievementReport(stashOwnership_mods, 1, "A45");
            _iOSAchievementReport(stashOwnership_mods, 5, "A46");
        }
        // Android
        if(android_PlayServicesInitialized)
        {
            // This achievement is unlocked outright instead of incremented, so it needs only the
            // check that at least one mod is owned.
            if (stashOwnership_mods >= 1)
                SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("CgkI_8zVp-UaEAIQTw");
            // The name argument is passed along but is not read by _GPAchievementReport.
            _GPAchievementReport(stashOwnership_mods, 5, "CgkI_8zVp-UaEAIQUA", "achievement_buddy_engineer");
        }
		if (MySteamManager.Initialized) 
		{
		    MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_MODS_BOUGHT, stashOwnership_mods));
		    MySteamManager.CommitStats();
		}
    }

    /// <summary>
    /// Same pattern as the mod reporting, using the suit count, achievement ids and Steam stat.
    /// </summary>
    static void SubmitDiverSuitAchievements()
    {
        // iOS
        if (iOS_GameCenterInitialized)
        {
            _iOSAchievementReport(stashOwnership_suits, 1, "A47");
            _iOSAchievementReport(stashOwnership_suits, 5, "A48");
        }
        // Android
        if (android_PlayServicesInitialized)
        {
            if (stashOwnership_suits >= 1)
                SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("CgkI_8zVp-UaEAIQUQ");
            _GPAchievementReport(stashOwnership_suits, 5, "CgkI_8zVp-UaEAIQUg", "achievement_fashionista");
        }
		if (MySteamManager.Initialized) 
		{
		    MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_SUITS_BOUGHT, stashOwnership_suits));
		    MySteamManager.CommitStats();
		}
    }

    /// <summary>
    /// Counts owned shop items in the map, mod, suit and song categories against the number that
    /// can be bought. It reports that tally and sets FULL_STASH_UNLOCKED when every item counted is
    /// owned. A flag that is already set is left alone when the tally falls short.
    /// </summary>
    static void CheckFullStashUnlock()
    {
        int stashTally = 0;
        int checkTotal = 0;


        // Maps
        var maps = System.Enum.GetValues(typeof(ShopItem_Map));
        // Each category checks its own key prefix: Map, Mod, Suit or Music.
        foreach (ShopItem_Map m in maps)
        {
            // These three map values are left out of both checkTotal and stashTally, so they are
            // not needed to reach a full stash.
            if (m == ShopItem_Map.NoMap || m == ShopItem_Map.CentaruiMap || m == ShopItem_Map.GanymedeMap)
                continue;

            // checkTotal grows by one for each value that is not skipped, so adding an enum value
            // raises the target without any other change.
            checkTotal++;

            if (UtilityManager.CheckPurchase("ShopItem.Map." + m.ToString()))
            {
                // Map is registered
                stashTally++;
            }
        }

        // Buddies
        var mods = System.Enum.GetValues(typeof(Stash_ModName));
        // NoMod, BasicSuit and NoSong are skipped the same way in the loops that follow.
        foreach (Stash_ModName m in mods)
        {
            if (m == Stash_ModName.NoMod)
                continue;
            checkTotal++;
            if (UtilityManager.CheckPurchase("ShopItem.Mod." + m.ToString()))
            {
                // Buddy mod is registered
                stashTally++;
            }
        }

        // Suits
        var suits = System.Enum.GetValues(typeof(Stash_SuitName));
        foreach (Stash_SuitName s in suits)
        {
            if (s == Stash_SuitName.BasicSuit)
                continue;
            checkTotal++;
            if (UtilityManager.CheckPurchase("ShopItem.Suit." + s.ToString()))
            {
                // Suit is registered
                stashTally++;
            }
        }

        // Music
        var songs = System.Enum.GetValues(typeof(ShopItem_Song));
        foreach (ShopItem_Song s in songs)
        {
            if (s == ShopItem_Song.NoSong)
                continue;
            checkTotal++;
            if (UtilityManager.CheckPurchase("ShopItem.Music." + s.ToString()))
            {
                // Song is registered
                stashTally++;
            }
        }

        // iOS
        if (iOS_GameCenterInitialized)
        {
            // Tally over total. For example, 17 of 34 sends 50 percent.
            _iOSAchievementReport(stashTally, checkTotal, "A49");
        }
        // Android
        if (android_PlayServicesInitialized)
        {
            // The computed checkTotal is used as the target, so scaling happens only when the
            // configured step count is smaller than it.
            _GPAchievementReport(stashTally, checkTotal, "CgkI_8zVp-UaEAIQUw", "achievement_shop-a-holic");
        }
		if (MySteamManager.Initialized) 
		{
		    // Steam gets the raw tally and commits right away.
		    MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_ALL_BOUGHT, stashTally));
		    MySteamManager.CommitStats();
		}

        // IAP Full Unlock
        if (stashTally == checkTotal)
        {
            // Written only when every counted item is owned. HasUltraPack reads this flag.
            PlayerPrefs.SetInt("FULL_STASH_UNLOCKED", (int)1);
        }
    }

    /// <summary>
    /// Grants every shop item after the full-unlock purchase, then sets the flag and tells
    /// listeners to open Calypso and Loki. It also forces all five shop achievements to complete on
    /// iOS and Google Play.
    /// </summary>
    static void SetFullStashUnlock()
    {
        // Set before anything is registered, so HasUltraPack returns true even if a later step
        // throws.
        PlayerPrefs.SetInt("FULL_STASH_UNLOCKED", (int)1);

        // Maps
        var maps = System.Enum.GetValues(typeof(ShopItem_Map));
        foreach (ShopItem_Map m in maps)
        {
            // Every enum value is registered here, including the placeholders that
            // CheckFullStashUnlock skips.
            UtilityManager.RegisterPurchase("ShopItem.Map." + m.ToString());
        }
        // The null check avoids a NullReferenceException when nothing has subscribed to the event.
        if (OnUnlockPlanet != null)
        {
            OnUnlockPlanet(ShopItem_Map.CalypsoMap);
            OnUnlockPlanet(ShopItem_Map.LokiMap);
        }

        // Buddies
        var mods = System.Enum.GetValues(typeof(Stash_ModName));
        foreach (Stash_ModName m in mods)
        {
            UtilityManager.RegisterPurchase("ShopItem.Mod." + m.ToString());
        }

        // Suits
        var suits = System.Enum.GetValues(typeof(Stash_SuitName));
        foreach (Stash_SuitName s in suits)
        {
            UtilityManager.RegisterPurchase("ShopItem.Suit." + s.ToString());
        }

        // Music
        var songs = System.Enum.GetValues(typeof(ShopItem_Song));
        foreach (ShopItem_Song s in songs)
        {
            UtilityManager.RegisterPurchase("ShopItem.Music." + s.ToString());
        }

        // iOS
        if (iOS_GameCenterInitialized)
        {
            // Sends 100 percent directly, without going through _iOSAchievementReport.
            GameCenterManager.SubmitAchievement(100, "A45");
            GameCenterManager.SubmitAchievement(100, "A46");
            GameCenterManager.SubmitAchievement(100, "A47");
            GameCenterManager.SubmitAchievement(100, "A48");
            GameCenterManager.SubmitAchievement(100, "A49");
        }
        // Android
        if (android_PlayServicesInitialized)
        {
            // Each of these is unlocked outright, whatever its current step count.
            SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("CgkI_8zVp-UaEAIQTw");
            SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("CgkI_8zVp-UaEAIQUA");
            SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("CgkI_8zVp-UaEAIQUQ");
            SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("CgkI_8zVp-UaEAIQUg");
            SA_Singleton<GooglePlayManager>.Instance.UnlockAchievementById("CgkI_8zVp-UaEAIQUw");
        }
		if (MySteamManager.Initialized) 
		{
		    // A fixed value is sent here. The CheckFullStashUnlock call below then reports the
		    // recounted tally to Steam.
		    MySteamManager.UpdateAchievements(new MySteamManager.SteamStatValI(STEAM_ALL_BOUGHT, 34));
		    MySteamManager.CommitStats();
		}

        // Recounts from the registry that has just been filled in, which reports the real tally to
        // each service and writes the flag again.
        CheckFullStashUnlock();
    }

    #endregion

    #region utilities

    /// <summary>
    /// Counts the missions for one planet whose stored flag is 1. A mission belongs to the planet
    /// when its MissionName contains the planet's name. The key is the mission name plus "_Base",
    /// or "_Gold" when goldOnly is set.
    /// </summary>
    static int GetLevelCompletion(PlanetChoices planet, bool goldOnly = false)
    {
        var count = 0;
        // The enum name is used as the key suffix, so renaming a MissionCheckVariant value changes
        // the keys that are read.
        string suffix = MissionCheckVariant.Base.ToString();
        if(goldOnly)
            suffix = MissionCheckVariant.Gold.ToString();

        string planetName = string.Empty;
        // Only these three planets have a name to match against.
        if (planet == PlanetChoices.AlphaCentauri)
            planetName = "Centauri";
        else if (planet == PlanetChoices.AlphaCalypso)
            planetName = "Calypso";
        else if (planet == PlanetChoices.AlphaLoki)
            planetName = "Loki";

        // find all available missions per planet
        foreach(var mission in System.Enum.GetNames(typeof(MissionName)))
        {
            // searching through a lot of string work here, but its only at scene load & save/reload
            if (mission.Contains(planetName) == false)
                continue;

            // Count the keys that exist as a true bool
            string key = mission + "_" + suffix;
            // PlayerPrefs returns 0 when a key is missing, so a mission that was never played does
            // not count. Only exactly 1 counts.
            if(PlayerPrefs.GetInt(key) == 1)
                count++;
        }
 
        // Because the count is rebuilt from stored keys, calling this again gives the same result
        // as long as no flag has changed.
        return count;
    }
    #endregion

    #region IOS
    /// <summary>
    /// Game Center sign-in result. On success it turns on iOS reporting and subscribes the
    /// achievements-loaded handler, which OnDestroy removes.
    /// </summary>
    void OnAuthFinished(ISN_Result res)
    {
        if (res.IsSucceeded)
        {
            iOS_GameCenterInitialized = true;
            // LOAD ACHIVEMENTS INFO
            GameCenterManager.OnAchievementsLoaded += OnAchievementsLoaded_IOS;
        }
    }

    /// <summary>
    /// Checks the result but does nothing with it.
    /// </summary>
    void OnAchievementsLoaded_IOS(ISN_Result result)
    {
        if (result.IsSucceeded)
        {

        }
    }

    /// <summary>
    /// One-shot handler. It unsubscribes first on every result, which balances the subscription
    /// that SubmitPlayerScore adds for each call.
    /// </summary>
    static void OnScoreSubmitted(ISN_Result result)
    {
        GameCenterManager.OnScoreSubmitted -= OnScoreSubmitted;
        if (result.IsSucceeded)
        {

        }
    }

    /// <summary>
    /// Subscribed by LoadLeaderboardScores. The loaded scores are not processed.
    /// </summary>
    static void OnScoresListLoaded(ISN_Result res) { }
    #endregion

    #region Android
    /// <summary>
    /// Google Play sign-in result. On success it enables Android reporting and asks for achievement
    /// data, because _GPAchievementReport cannot find achievements until they are loaded.
    /// </summary>
    void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        if (result.IsSuccess)
        {
            android_PlayServicesInitialized = true;
            GooglePlayManager.ActionAchievementsLoaded += OnAchievementsLoaded;
            SA_Singleton<GooglePlayManager>.Instance.LoadAchievements();
        }
        else
        {
            // On failure Android reporting stays disabled, and only the result code is logged.
            Debug.Log("Cnnection failed with code: " + result.code);
        }
    }

    /// <summary>
    /// Runs once achievements are available to _GPAchievementReport.
    /// </summary>
    void OnAchievementsLoaded(GooglePlayResult result)
    {
        if (result.isSuccess)
        {
            // Runs the shop tally again so the mod, suit and stash achievements reach Google Play
            // now that reporting is on.
            InitShopStatus();
        }
    }
    #endregion

    #region IAP
    /// <summary>
    /// Shared processing once a product has been successfully purchased, or retrieved from record
    /// </summary>
    static void UnlockProducts(string id)
    {
        // The event fires before the grant, so listeners run before the PlayerPrefs changes below.
        if (OnPurchaseValid != null)
            OnPurchaseValid();

        // Doublers set a flag, the full unlock grants the whole stash, and star-stuff packs pass
        // an amount to SetCurrentStarStuff. An unknown id only logs an error, though
        // OnPurchaseValid has already fired.
        switch (id)
        {
            case DOUBLER_STARSTUFF:
				PlayerPrefs.SetInt(DOUBLE_STARSTUFF_PREF_KEY, (int)1);
                break;
            case DOUBLER_ITEM:
				PlayerPrefs.SetInt(DOUBLE_ITEM_PREF_KEY, (int)1);
                break;
            case FULL_UNLOCK:
				SetFullStashUnlock();
                break;
            case SMALL_STARSTUFF:
                // The pack amount is doubled when the star-stuff doubler flag is set. For example,
                // the medium pack gives 150000, or 300000 with the doubler.
                UtilityManager.SetCurrentStarStuff(50000 * (HasSSDoubler ? 2 : 1), false);
                break;
            case MEDIUM_STARSTUFF:
                UtilityManager.SetCurrentStarStuff(150000 * (HasSSDoubler ? 2 : 1), false);
                break;
            case LARGE_STARSTUFF:
                UtilityManager.SetCurrentStarStuff(300000 * (HasSSDoubler ? 2 : 1), false);
                break;
            default:
                Debug.LogError("ERROR WITH IN APP PURCHASE ID");
                break;
        }

        // Writes PlayerPrefs to disk so that an owned doubler or an unlock is kept even if the app
        // closes soon after.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reads PlayerPrefs on every access instead of caching, so the value changes as soon as
    /// UnlockProducts writes the flag.
    /// </summary>
    public static bool HasSSDoubler
    {
        get
        {
            if (PlayerPrefs.GetInt(DOUBLE_STARSTUFF_PREF_KEY, 0) == 1)
                return true;
            return false;
        }
    }

    public static bool HasItemDoubler
    {
        get
        {
			if (PlayerPrefs.GetInt(DOUBLE_ITEM_PREF_KEY, 0) == 1)
				return true;
			return false;
        }
    }

    /// <summary>
    /// Reads the FULL_STASH_UNLOCKED flag, which SetFullStashUnlock and CheckFullStashUnlock can
    /// both set.
    /// </summary>
    public static bool HasUltraPack
    {
        get 
        { 
            if (PlayerPrefs.GetInt("FULL_STASH_UNLOCKED", 0) == (int)1)
				return true;
			return false;
        }
    }

	/// <summary>
	/// True if player has Item doubler & active state
	/// </summary>
	public static bool ItemDoublerActive
	{
		// Both flags must equal 1. Owning the item doubler alone is not enough.
		get
		{
			if (HasItemDoubler && PlayerPrefs.GetInt(DOUBLE_ITEM_PREF_ACTIVE_KEY, 0) == 1)
				return true;
			return false;
		}
	}

    /// <summary>
    /// Copies of the store's product lists, taken in the init callbacks. They stay null until the
    /// store loads.
    /// </summary>
    public static List<IOSProductTemplate> iosProducts { get; private set; }
	public static List<GoogleProductTemplate> androidProducts { get; private set; }

    /// <summary>
    /// Passes the product id to whichever store has initialized. If neither has, nothing happens
    /// and no event fires.
    /// </summary>
    void AttemptPurchase(string id)
    {
        // On iOS the EventSystem is turned off so no UI input reaches the game while the StoreKit
        // transaction is open. OnTransactionComplete turns it back on.
        if (iOS_iAPInitialized)
        {
            if (curEventSys != null)
                curEventSys.enabled = false;
            ISN_Singleton<IOSInAppPurchaseManager>.Instance.BuyProduct(id);
        }
        // Android leaves the EventSystem enabled. The result arrives through OnProductPurchased.
        if (android_IAPInitialized)
        {
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(id);
        }
    }
    #region iOS
    static void HandleOnVerificationComplete(IOSStoreKitVerificationResponse response)
    { 
    }

    /// <summary>
    /// One-shot StoreKit init handler. It unsubscribes itself, stores the product list, marks the
    /// iOS store ready, and tells listeners.
    /// </summary>
    static void OnStoreKitInitComplete(ISN_Result result)
    {
        IOSInAppPurchaseManager.OnStoreKitInitComplete -= OnStoreKitInitComplete;
        if (result.IsSucceeded)
        {
            iOS_iAPInitialized = true;
            // A new list is built so later changes to the manager's Products collection do not
            // change this one.
            iosProducts = new List<IOSProductTemplate>(ISN_Singleton<IOSInAppPurchaseManager>.Instance.Products);

            if (OnStoreAvailable != null)
                OnStoreAvailable();
        }
    }

    /// <summary>
    /// Handles every iOS transaction state. Purchased and restored products are granted, while
    /// deferred and failed ones are not.
    /// </summary>
    static void OnTransactionComplete(IOSStoreKitResult responce)
    {
        switch (responce.State)
        {
            // Restored goes through the same grant as Purchased, which is how the restore flow
            // gives back owned items.
            case InAppPurchaseState.Purchased:
            case InAppPurchaseState.Restored:
                UnlockProducts(responce.ProductIdentifier);
                break;
            // Deferred and Failed grant nothing, but still fall through to the event and
            // EventSystem steps below.
            case InAppPurchaseState.Deferred:
                break;
            case InAppPurchaseState.Failed:
                break;
        }

        // Raised for every state, including Failed, so the UI can leave its waiting state.
        if (OnPurchaseValid != null)
            OnPurchaseValid();

        // Input is restored in this order: the cached EventSystem, then whichever one is current,
        // and as a last resort a new one loaded from the Resources prefab named "EventSystem".
        if (curEventSys != null)
            curEventSys.enabled = true;
        else if (EventSystem.current != null)
            EventSystem.current.enabled = true;
        else
            Instantiate(Resources.Load("EventSystem"));
    }

    /// <summary>
    /// Shows a native popup with the restore result. Items come back through OnTransactionComplete
    /// with the Restored state, not through this handler.
    /// </summary>
    static void OnRestoreComplete(IOSStoreKitRestoreResult res)
    {
        if (res.IsSucceeded)
        {
            IOSNativePopUpManager.showMessage("Success", "Restore Completed");
        }
        else
        {
            IOSNativePopUpManager.showMessage("Error: " + res.Error.Code, res.Error.Description);
        }
    }
    #endregion  // ios stuff

    #region android
    /// <summary>
    /// Billing setup handler. It unsubscribes itself and, on success, requests product details. The
    /// store is not marked ready until those details arrive.
    /// </summary>
    static void OnBillingConnected(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        if (result.isSuccess)
        {
            // The details handler is subscribed before the request so the callback cannot be
            // missed.
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetriveProductsFinised;
            SA_Singleton<AndroidInAppPurchaseManager>.Instance.RetrieveProducDetails();
        }
    }

    /// <summary>
    /// Finishes Android store setup. It marks billing ready, stores products, tells listeners,
    /// restores owned non-consumables, and consumes any leftover star-stuff purchases.
    /// </summary>
    static void OnRetriveProductsFinised(BillingResult result)
    {
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetriveProductsFinised;
        if (result.isSuccess)
        {
            // Set before the restore and consume calls below, so AttemptPurchase works as soon as
            // listeners react to OnStoreAvailable.
            android_IAPInitialized = true;
            androidProducts = new List<GoogleProductTemplate>(SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.products);

            if(OnStoreAvailable!=null)
                OnStoreAvailable();
            
            // Non-consumables are granted from the inventory only when the local flag is missing.
            // This restores them after a reinstall and avoids granting them twice.
            if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(DOUBLER_STARSTUFF))
            {
                if (!HasSSDoubler)
                    UnlockProducts(DOUBLER_STARSTUFF);
            }

            if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(DOUBLER_ITEM))
            {
                if (!HasItemDoubler)
                    UnlockProducts(DOUBLER_ITEM);
            }

            if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(FULL_UNLOCK))
            {
                if (!HasUltraPack)
                    UnlockProducts(FULL_UNLOCK);
            }

            // A star-stuff pack still in the inventory is consumed here. The coins are granted in
            // OnProductConsumed, so a pack left unconsumed is delivered on the next launch.
            if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(SMALL_STARSTUFF))
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(SMALL_STARSTUFF);
            }
            if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(MEDIUM_STARSTUFF))
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(MEDIUM_STARSTUFF);
            }
            if (SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.IsProductPurchased(LARGE_STARSTUFF))
            {
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(LARGE_STARSTUFF);
            }
        }
    }

    /// <summary>
    /// Ignores failed purchases. Successful ones are sent on by SKU.
    /// </summary>
    static void OnProductPurchased(BillingResult result)
    {
        if (result.isSuccess)
        {
            OnProcessingPurchasedProduct(result);
        }
    }

    /// <summary>
    /// Consumables and non-consumables take different routes. Non-consumables are granted at once,
    /// while consumables are only consumed here and granted when the consume callback returns.
    /// </summary>
    static void OnProcessingPurchasedProduct(BillingResult result)
    {
        switch (result.purchase.SKU)
        {
            case SMALL_STARSTUFF:
            case MEDIUM_STARSTUFF:
            case LARGE_STARSTUFF:
                // Consuming first lets the same pack be bought again. Star stuff is added only
                // after the store confirms the consumption.
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(result.purchase.SKU);
                break;
            case DOUBLER_STARSTUFF:
            case DOUBLER_ITEM:
            case FULL_UNLOCK:
                // These stay owned in the inventory, which is what the restore check in
                // OnRetriveProductsFinised relies on.
                UnlockProducts(result.purchase.SKU);
                break;
        }
    }

    /// <summary>
    /// Grants a star-stuff pack when the consume callback reports its SKU. Any other SKU is
    /// ignored.
    /// </summary>
    static void OnProductConsumed(BillingResult result)
    {
        switch (result.purchase.SKU)
        {
            case SMALL_STARSTUFF:
            case MEDIUM_STARSTUFF:
            case LARGE_STARSTUFF:
                UnlockProducts(result.purchase.SKU);
                break;
        }
    }
    #endregion
    #endregion IAP
}

/*
 * Keeps a local top-20 list per planet for distance, star stuff and kills in PlayerPrefs, and
 * writes them into child leaderboard rows. The lists, the planet they belong to and the init flag
 * are static, so SetArcadeScores works without an instance and reuses the cached lists while the
 * planet matches. An instance loads the current planet's lists and MarketplaceScript totals in
 * Start and on each SurfaceButtons.OnPlanetChange. Its children are then filled from one list, or
 * on the crash menu from all three by row type.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class PCLeaderboards : MonoBehaviour {
	/// <summary>
	/// Each key gets the planet's enum name appended, e.g. the distance key plus AlphaLoki gives
	/// PCLeaderboardsDistArrayAlphaLoki, so each planet has its own arrays.
	/// </summary>
	private const string LEADERBOARDS_DIST_PREF_KEY = "PCLeaderboardsDistArray";
	private const string LEADERBOARDS_SS_PREF_KEY = "PCLeaderboardsSSArray";
	private const string LEADERBOARDS_KILLS_PREF_KEY = "PCLeaderboardsKillsArray";

	public Text totalDistance;
	public Text totalDistance3D;
	public Text totalKills;
	public Text totalKills3D;
	public Text totalDives;
	public Text totalDives3D;
	
	/// <summary>
	/// Shared by every instance and by SetArcadeScores; SetArcadeScore keeps them highest-first and
	/// at most 20 long.
	/// </summary>
	private static List<int> leaderboardScores_distance;
	private static List<int> leaderboardScores_starStuff;
	private static List<int> leaderboardScores_kills;

	public bool isCrashMenuPC;

	private Transform tr;
	/// <summary>
	/// False until the first Start, so SetArcadeScores reloads from PlayerPrefs before then.
	/// </summary>
	private static bool initd;
	private static PlanetChoices scoresPlanet;
	
	
	void Start () {
		initd = true;

		// Must be set before the SetLeaderboard calls below, which read it.
		tr = transform;
		
		PlanetChoices currentPlanet = (PlanetChoices)SurfaceButtons.GetCurrentPlanet();
		SetPlanetScores (currentPlanet);
		
		if (isCrashMenuPC) {
			SetLeaderboard_Mixed();
		} else {
			SetLeaderboard_Distance();
		}
	}
	
	void OnEnable(){
		SurfaceButtons.OnPlanetChange += SetPlanetScores;
	}
	
	void OnDisable(){
		SurfaceButtons.OnPlanetChange -= SetPlanetScores;
	}
	
	/// <summary>
	/// Inserts before the first entry the score strictly beats, so ties go below: [500, 300, 100]
	/// plus 300 gives [500, 300, 300, 100]. Inserts trim the list back to 20. A score beating
	/// nothing is appended while fewer than 20 entries exist, else dropped. Only the insert path
	/// saves; the caller saves appends.
	/// </summary>
	private static void SetArcadeScore(PlanetChoices planet, int score, List<int> leaderboardScores){
		for (int i = 0; i < leaderboardScores.Count; i++) {
			if (score > leaderboardScores [i]) {
				leaderboardScores.Insert (i, score);
				if (leaderboardScores.Count > 20)
					leaderboardScores.RemoveRange (20, leaderboardScores.Count - 20);
				leaderboardScores.TrimExcess ();
				SetArcadePrefs (planet);
				return;
			}
		}
		
		if (leaderboardScores.Count < 20) {
			leaderboardScores.Add (score);
		}
	}

	/// <summary>
	/// Saves all three cached lists under this planet's keys, so they must be the lists loaded for
	/// that planet.
	/// </summary>
	private static void SetArcadePrefs(PlanetChoices planet){
		PlayerPrefsX.SetIntArray(LEADERBOARDS_DIST_PREF_KEY + planet.ToString(), leaderboardScores_distance.ToArray());
		PlayerPrefsX.SetIntArray(LEADERBOARDS_SS_PREF_KEY + planet.ToString(), leaderboardScores_starStuff.ToArray());
		PlayerPrefsX.SetIntArray(LEADERBOARDS_KILLS_PREF_KEY + planet.ToString(), leaderboardScores_kills.ToArray());
	}
	
	private static int[] GetArcadeScores(string id){
		return PlayerPrefsX.GetIntArray (id);
	}
	
	
	/// <summary>
	/// Child i shows entry i; children past the list's end are blanked. A child without
	/// LeaderboardsChild still uses up its index.
	/// </summary>
	private static void PopulateLeaderboardChildren(List<int> leaderboardScores, Transform _tr){
		for (int i = 0; i < _tr.childCount; i++) {
			Transform child = _tr.GetChild(i);
			if (child != null){
				LeaderboardsChild lbChild = child.GetComponent<LeaderboardsChild>();
				if (lbChild != null){
					if (i >= 0 && i < leaderboardScores.Count){
						lbChild.signature.text = "Local <color=#b70000>Player One</color>";
						lbChild.signature3D.text = "Local Player One";
						lbChild.score.text = "" + leaderboardScores[i];
						lbChild.score3D.text = "" + leaderboardScores[i];
					} else {
						lbChild.signature.text = string.Empty;
						lbChild.signature3D.text = string.Empty;
						lbChild.score.text = string.Empty;
						lbChild.score3D.text = string.Empty;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Each row type keeps its own counter, so with rows Distance, Enemy, Distance the second
	/// Distance row shows distance entry 1. Unknown types count as Distance.
	/// </summary>
	private static void PopulateLeaderboardChildrenMixed(Transform _tr){
		int distCount = 0;
		int killCount = 0;
		int ssCount = 0;
		
		for (int i = 0; i < _tr.childCount; i++) {
			Transform child = _tr.GetChild(i);
			if (child != null){
				LeaderboardsChild lbChild = child.GetComponent<LeaderboardsChild>();
				if (lbChild != null){
					
					List<int> listToDraw = null;
					int index = -1;
					switch (lbChild.type){
					default:
					case LeaderboardsChild.DisplayType.Distance:
						index = distCount;
						distCount++;
						listToDraw = leaderboardScores_distance;
						break;
					case LeaderboardsChild.DisplayType.Enemy:
						index = killCount;
						killCount++;
						listToDraw = leaderboardScores_kills;
						break;
					case LeaderboardsChild.DisplayType.Starstuff:
						index = ssCount;
						ssCount++;
						listToDraw = leaderboardScores_starStuff;
						break;
					}

					if (listToDraw != null && index >= 0 && index < listToDraw.Count){
						lbChild.signature.text = "Local <color=#b70000>Player One</color>";
						lbChild.signature3D.text = "Local Player One";
						lbChild.score.text = "" + listToDraw[index];
						lbChild.score3D.text = "" + listToDraw[index];
					} else {
						lbChild.signature.text = string.Empty;
						lbChild.signature3D.text = string.Empty;
						lbChild.score.text = string.Empty;
						lbChild.score3D.text = string.Empty;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Reloads from PlayerPrefs before the first Start or when the planet differs from the cached
	/// one. Distance is truncated, e.g. 123.9 becomes 123. The last SetArcadePrefs stores appended
	/// scores.
	/// </summary>
	public static void SetArcadeScores(PlanetChoices planet, float distance, int starStuff, int kills){
		if (!initd || planet != scoresPlanet){
			scoresPlanet = planet;
			leaderboardScores_distance = new List<int>(GetArcadeScores(LEADERBOARDS_DIST_PREF_KEY + planet.ToString()));
			leaderboardScores_starStuff = new List<int>(GetArcadeScores(LEADERBOARDS_SS_PREF_KEY + planet.ToString()));
			leaderboardScores_kills = new List<int>(GetArcadeScores(LEADERBOARDS_KILLS_PREF_KEY + planet.ToString()));
		}
		
		SetArcadeScore (planet, (int)distance, leaderboardScores_distance);
		SetArcadeScore (planet, starStuff, leaderboardScores_starStuff);
		SetArcadeScore (planet, kills, leaderboardScores_kills);
		SetArcadePrefs (planet);
	}

	/// <summary>
	/// Also sets scoresPlanet so later SetArcadeScores calls for this planet reuse these lists.
	/// Rows are not redrawn here; they change when a SetLeaderboard method runs.
	/// </summary>
	public void SetPlanetScores(PlanetChoices newPlanet){
		scoresPlanet = newPlanet;
		leaderboardScores_distance = new List<int>(GetArcadeScores(LEADERBOARDS_DIST_PREF_KEY + newPlanet.ToString()));
		leaderboardScores_starStuff = new List<int>(GetArcadeScores(LEADERBOARDS_SS_PREF_KEY + newPlanet.ToString()));
		leaderboardScores_kills = new List<int>(GetArcadeScores(LEADERBOARDS_KILLS_PREF_KEY + newPlanet.ToString()));

		// Missing labels skip only the totals; the lists are already reloaded.
		if (totalDistance == null || totalDistance3D == null || totalKills == null || totalKills3D == null ||totalDives == null || totalDives3D == null)
			return;

		// Other planets leave the totals showing their previous values.
		if (newPlanet == PlanetChoices.AlphaCentauri) {
			totalDistance.text = "" + MarketplaceScript.totalDistance_centauri;
			totalDistance3D.text = "" + MarketplaceScript.totalDistance_centauri;

			totalKills.text = "" + MarketplaceScript.totalKills_centauri;
			totalKills3D.text = "" + MarketplaceScript.totalKills_centauri;
			
			totalDives.text = "" + MarketplaceScript.totalDives_centauri;
			totalDives3D.text = "" + MarketplaceScript.totalDives_centauri;
		} else if (newPlanet == PlanetChoices.AlphaCalypso){
			totalDistance.text = "" + MarketplaceScript.totalDistance_calypso;
			totalDistance3D.text = "" + MarketplaceScript.totalDistance_calypso;
			
			totalKills.text = "" + MarketplaceScript.totalKills_calypso;
			totalKills3D.text = "" + MarketplaceScript.totalKills_calypso;
			
			totalDives.text = "" + MarketplaceScript.totalDives_calypso;
			totalDives3D.text = "" + MarketplaceScript.totalDives_calypso;
		} else if (newPlanet == PlanetChoices.AlphaLoki){
			totalDistance.text = "" + MarketplaceScript.totalDistance_loki;
			totalDistance3D.text = "" + MarketplaceScript.totalDistance_loki;
			
			totalKills.text = "" + MarketplaceScript.totalKills_loki;
			totalKills3D.text = "" + MarketplaceScript.totalKills_loki;
			
			totalDives.text = "" + MarketplaceScript.totalDives_loki;
			totalDives3D.text = "" + MarketplaceScript.totalDives_loki;
		} else if (newPlanet == PlanetChoices.BlackHole){
			totalDistance.text = "" + MarketplaceScript.totalDistance_blackHole;
			totalDistance3D.text = "" + MarketplaceScript.totalDistance_blackHole;
			
			totalKills.text = "" + MarketplaceScript.totalKills_blackHole;
			totalKills3D.text = "" + MarketplaceScript.totalKills_blackHole;
			
			totalDives.text = "" + MarketplaceScript.totalDives_blackHole;
			totalDives3D.text = "" + MarketplaceScript.totalDives_blackHole;
		}
	}
	
	/// <summary>
	/// Each redraws the rows from the cached lists and needs tr from Start.
	/// </summary>
	public void SetLeaderboard_Distance(){
		PopulateLeaderboardChildren (leaderboardScores_distance, tr);
	}
	
	public void SetLeaderboard_StarStuff(){
		PopulateLeaderboardChildren (leaderboardScores_starStuff, tr);
	}
	
	public void SetLeaderboard_Kill(){
		PopulateLeaderboardChildren (leaderboardScores_kills, tr);
	}
	
	public void SetLeaderboard_Mixed(){
		PopulateLeaderboardChildrenMixed (tr);
	}
}

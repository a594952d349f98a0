/*
 * Shared helpers for the game: cached lookups of the level manager, player, controller and GUI;
 * the star stuff balance and purchase flags kept in PlayerPrefs; lane and row math; and small
 * hierarchy and debug-drawing utilities. The lookup getters search the scene only while their
 * cached field is null. A destroyed Unity object compares equal to null, so after a scene change
 * the new scene's objects are found on the next call. Every PlayerPrefs write is saved at once,
 * and each balance change raises OnStarStuffUpdate.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public static class UtilityManager {

	public enum AstroShopPurchaseType { Diver, Mod, Music }

	public delegate void StarStuffUpdate();
	public static event StarStuffUpdate OnStarStuffUpdate;

	// Seeded from the engine's generator, so that a seeded engine repeats a dive.
	public static System.Random rand = new System.Random(Random.Range(0, int.MaxValue));
	public static bool cutsceneActive;

	const string StarStuffKey = "StarStuff";

	static BaseLevelManager level;
	static Player player;
	static Player_Control playerController;
	static Player_GUI gui;

	public static BaseLevelManager GetLevel () {
		if (level == null) {
			GameObject go = GameObject.FindGameObjectWithTag("LevelManager");
			// With no tagged object, level stays null and the next call searches again.
			level = go != null ? go.GetComponent<BaseLevelManager>() : null;
		}
		return level;
	}

	public static Player GetPlayer () {
		if (player == null)
			player = Object.FindObjectOfType<Player>();
		return player;
	}

	public static LevelCameraScript GetCamera () {
		return GetLevel() != null ? GetLevel().MainCamera : null;
	}

	public static Player_Control GetPlayerController () {
		if (playerController == null)
			playerController = Object.FindObjectOfType<Player_Control>();
		return playerController;
	}

	public static Player_GUI GetGUI () {
		if (gui == null)
			gui = Object.FindObjectOfType<Player_GUI>();
		return gui;
	}

	public static bool IsStandalone {
		get {
			return Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.LinuxPlayer;
		}
	}

	public static void LoadMasterMenu () {
		Application.LoadLevel("MasterMenuConsole");
	}

	public static int GetCurrentStarStuff () {
		return PlayerPrefs.GetInt(StarStuffKey, 0);
	}

	public static bool CheckCurrentStarStuff (int cost) {
		return GetCurrentStarStuff() >= cost;
	}

	// Adds amount to the balance, or sets the balance to it when overwrite is on.
	public static void SetCurrentStarStuff (int amount, bool overwrite) {
		// Negative amounts spend, and the result never drops below 0: a balance of 500 with amount
		// -800 becomes 0, while overwrite with 1200 stores 1200.
		PlayerPrefs.SetInt(StarStuffKey, Mathf.Max(0, overwrite ? amount : GetCurrentStarStuff() + amount));
		PlayerPrefs.Save();
		if (OnStarStuffUpdate != null)
			OnStarStuffUpdate();
	}

	public static bool CheckPurchase (string storageKey) {
		// A missing key reads as 0, so an item counts as owned only once RegisterPurchase has
		// stored 1.
		return PlayerPrefs.GetInt(storageKey, 0) == 1;
	}

	public static void RegisterPurchase (string storageKey) {
		PlayerPrefs.SetInt(storageKey, 1);
		PlayerPrefs.Save();
	}

	// The lane whose centre is nearest x: the inverse of BaseLevelManager.CalculatedLane.
	public static int ReturnLane (float x) {
		// Lanes are taken as evenly spaced, at the gap between lanes 0 and 1. With lane 0 at -2
		// and lane 1 at 0, x = 1.1 gives (1.1 + 2) / 2 = 1.55, which rounds to lane 2.
		return Mathf.RoundToInt((x - BaseLevelManager.CalculatedLane(0)) / (BaseLevelManager.CalculatedLane(1) - BaseLevelManager.CalculatedLane(0)));
	}

	public static LevelRow GetNearestRow (float yPos, LevelRow[] rows) {
		// An empty array returns null, and on a tie the earlier row is kept, because the
		// comparison is strict.
		LevelRow nearest = null;
		foreach (LevelRow row in rows)
			if (nearest == null || Mathf.Abs(row.RowYPos - yPos) < Mathf.Abs(nearest.RowYPos - yPos))
				nearest = row;
		return nearest;
	}

	public static IEnumerable<TKey> RandomKeys<TKey, TValue> (IDictionary<TKey, TValue> dict) {
		// Each key is ordered by a fresh random number; ToList fixes that order once, so
		// enumerating the result twice gives the same sequence.
		return dict.Keys.OrderBy(k => rand.Next()).ToList();
	}

	public static float Map (float value, float fromMin, float fromMax, float toMin, float toMax) {
		// Maps linearly without clamping: Map(5, 0, 10, 100, 200) is 150, values outside the
		// source range extrapolate, and equal fromMin and fromMax give infinity or NaN.
		return toMin + (value - fromMin) * (toMax - toMin) / (fromMax - fromMin);
	}

	// The component on go, else below it, else above it.
	public static T GetComponentAll<T> (this GameObject go) where T : Component {
		T found = go.GetComponent<T>();
		if (found == null)
			found = go.GetComponentInChildren<T>(true);
		if (found == null)
			found = go.GetComponentInParent<T>();
		return found;
	}

	public static GameObject FindInChildren (GameObject go, string name) {
		// The search includes go itself and inactive objects, and returns the first match in
		// depth-first order, or null.
		foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
			if (t.name == name)
				return t.gameObject;
		return null;
	}

	public static void SetActiveRecursively (GameObject go, bool active) {
		// This sets go itself and every descendant, including inactive ones.
		foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
			t.gameObject.SetActive(active);
	}

	public static void DrawRayCust (Vector3 start, Vector3 dir, float length, Color color) {
		// dir is normalized, so the drawn line is exactly length long.
		Debug.DrawLine(start, start + dir.normalized * length, color);
	}

	public static void DrawSquare (Vector3 cornerA, Vector3 cornerB, Color color, float duration) {
		// Draws the axis-aligned rectangle spanned by the two corners in the XY plane at z = 0.
		Debug.DrawLine(new Vector3(cornerA.x, cornerA.y), new Vector3(cornerB.x, cornerA.y), color, duration);
		Debug.DrawLine(new Vector3(cornerB.x, cornerA.y), new Vector3(cornerB.x, cornerB.y), color, duration);
		Debug.DrawLine(new Vector3(cornerB.x, cornerB.y), new Vector3(cornerA.x, cornerB.y), color, duration);
		Debug.DrawLine(new Vector3(cornerA.x, cornerB.y), new Vector3(cornerA.x, cornerA.y), color, duration);
	}
}

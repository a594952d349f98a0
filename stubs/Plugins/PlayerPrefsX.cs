// Stand-in for the PlayerPrefsX array-prefs script: int arrays kept in PlayerPrefs as comma-joined strings.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetIntArray(string key, int[] intArray)
	{
		string[] parts = new string[intArray.Length];
		for (int i = 0; i < intArray.Length; i++)
			parts[i] = intArray[i].ToString(CultureInfo.InvariantCulture);
		PlayerPrefs.SetString(key, string.Join(",", parts));
	}

	// An absent key is an empty array.
	public static int[] GetIntArray(string key)
	{
		List<int> values = new List<int>();
		foreach (string part in PlayerPrefs.GetString(key, "").Split(',')) {
			int value;
			if (int.TryParse(part, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
				values.Add(value);
		}
		return values.ToArray();
	}
}

using UnityEngine;

public static class UtilityManager {

	public static System.Random rand = new System.Random();

	public static void LoadMasterMenu () {
		Application.LoadLevel("MasterMenuConsole");
	}
}

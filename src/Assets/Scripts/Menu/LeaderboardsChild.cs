/*
 * One leaderboard row: which score list it draws from, plus plain and 3D labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardsChild : MonoBehaviour {
	public enum DisplayType {
		Distance,
		Enemy,
		Starstuff,
	}
	
	public DisplayType type;
	
	
	public Text signature;
	public Text signature3D;
	public Text score;
	public Text score3D;
}

/*
 * Exposes a public Exit method whose body is empty.
 */
using UnityEngine;

public class LeaderboardsMenu : MonoBehaviour {

	public void Exit(){
	}
}

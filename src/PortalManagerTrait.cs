/*
 * Holds references to two portals for a level row.
 */
using UnityEngine;

public class PortalManagerTrait : MonoBehaviour {

	public PortalTrait portal1;
	public PortalTrait portal2;
	
	public void Init(LevelRow row) {
		
	}
}

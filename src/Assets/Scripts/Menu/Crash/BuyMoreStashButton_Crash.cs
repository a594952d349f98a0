/*
 * Handles two panels, stash and buy-more. Each button closes its own panel if it is open, switches
 * over from the other panel if that one is open, and otherwise opens its own, so neither handler
 * opens a panel while the other stays active.
 */
using UnityEngine;

public class BuyMoreStashButton_Crash : MonoBehaviour {

	public GameObject stash;
	public GameObject buyMore;

	private void buyMoreExit(){
		buyMore.gameObject.SetActive(false);
	}

	public void buyMoreButton() {

		if (buyMore.gameObject.activeInHierarchy){ Invoke("buyMoreExit", 0f); } else
		if (stash.gameObject.activeInHierarchy) { Invoke("stashSwitchToBuyMore", 0f); } else { buyMore.gameObject.SetActive(true); }

	}

	private void stashSwitchToBuyMore() {
		stash.gameObject.SetActive(false);
		buyMore.gameObject.SetActive(true);
	}

	private void stashExit(){
		stash.gameObject.SetActive(false);
	}

	public void stashButton() {
		
		if (stash.gameObject.activeInHierarchy){ 
			Invoke("stashExit", 0f); } else
			if (buyMore.gameObject.activeInHierarchy) { Invoke("buyMoreSwitchToStash", 0f); } 
			else { stash.gameObject.SetActive(true); }
	}
	
	private void buyMoreSwitchToStash() {
		buyMore.gameObject.SetActive(false);
		stash.gameObject.SetActive(true);
	}

}

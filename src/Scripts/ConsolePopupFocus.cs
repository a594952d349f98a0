/*
 * Moves UI focus to startSelect while the popup is enabled, restores the earlier selection on
 * disable unless OnYes ran, and makes Cancel press noButton.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TeamUtility.IO;

public class ConsolePopupFocus : MonoBehaviour {
	
	public Button yesButton;
	public Button noButton;
	public Selectable startSelect;
	private GameObject prevSelection;
	private bool yesSelected;
	
	
	void OnEnable(){
		yesSelected = false;
		prevSelection = EventSystem.current.currentSelectedGameObject;
		EventSystem.current.SetSelectedGameObject(startSelect.gameObject);
	}
	
	public void OnYes(){
		yesSelected = true;
		SurfaceButtons.overrideObjSelection = true;
	}
	
	void OnDisable(){
		if (!yesSelected) {
			EventSystem.current.SetSelectedGameObject(prevSelection);
		}
	}
	
	void Update () {
		if (InputManager.GetButtonDown ("Cancel")) {
			// Clears Unity's input for a frame so other Input readers miss this press.
			Input.ResetInputAxes();
			if (noButton != null)
				noButton.OnPointerClick(new PointerEventData(EventSystem.current));
		}
	}
}

/*
 * On start, hides the phone controls object and shows the PC controls object, both assigned in the
 * Inspector.
 */
using UnityEngine;

public class ControlDialogueToggle: MonoBehaviour {

    public GameObject phoneControls;
    public GameObject pcControls;

    // Use this for initialization
    void Start () {

        phoneControls.gameObject.SetActive(false);
        pcControls.gameObject.SetActive(true);

    }
}

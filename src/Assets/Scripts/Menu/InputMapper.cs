/*
 * Holds four assignable GameObjects; its enable and disable handlers are empty.
 */
using UnityEngine;
using TeamUtility.IO;
using UnityEngine.UI;

public class InputMapper : MonoBehaviour {
	public GameObject upInputObj;
	public GameObject downInputObj;
	public GameObject leftInputObj;
	public GameObject rightInputObj;
	void OnEnable() { 
	}

	void OnDisable() { 
	}
}

/*
 * Holds inspector references to three UI Images; no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level1DiveComic : MonoBehaviour {
	
	public Image storyDiveComicBG1;
	public Image storyDiveComicFloor1;
	public Image storyDiveComicBG2;
}

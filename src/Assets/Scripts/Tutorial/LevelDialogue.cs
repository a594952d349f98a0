/*
 * Types styled text segments into this object's Text one character at a time, rebuilding the whole
 * string each step so earlier segments keep their rich-text tags. Flags a cutscene as active when
 * it starts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using TeamUtility.IO;

public class LevelDialogue : MonoBehaviour {
	[System.Serializable]
	public class TextWHighlight {
		public string text;
		public bool highlight;
		public bool bold;
		public bool italics;
		public string color;
	}
	
	[SerializeField]
	private TextWHighlight [] texts;
	
	public AudioClip sound;
	public float letterPause = 0.01f;
	private Text typingText;
	
	void Start ()
	{
		UtilityManager.cutsceneActive = true;
		typingText = GetComponent<Text>();
		typingText.text = "";
		StartCoroutine(TypeText());
	}
	
	IEnumerator TypeText ()
	{
		// Segments not reached yet stay null and add nothing when joined.
		string[] textElements = new string[texts.Length];

		for (int i = 0; i < texts.Length; i++) {

			string curText = "";
			string startTag = "";
			string endTag = "";
			
			if (texts[i].highlight){
				startTag += "<color=" + texts[i].color + ">";
			}
			if (texts[i].bold){
				startTag += "<b>";
			}
			if (texts[i].italics){
				startTag += "<i>";
			}
			
			// Closing tags run in reverse order so nesting stays valid.
			if (texts[i].italics){
				endTag += "</i>";
			}
			if (texts[i].bold){
				endTag += "</b>";
			}
			if (texts[i].highlight){
				endTag += "</color>";
			}

			curText = "";
			
			foreach (char letter in texts[i].text.ToCharArray()) {
				curText += letter;
				// Tags wrap every partial string, e.g. colour red, bold, text Hi gives
				// <color=red><b>H</b></color>, then the same around Hi.
				textElements[i] = startTag + curText + endTag;
				typingText.text = GenerateArrayTexts(textElements);
				if(sound)
					audio.PlayOneShot(sound);
				yield return new WaitForSeconds(letterPause);
			}
		}
	}
	
	private string GenerateArrayTexts(string [] textArray){
		string newText = "";
		for (int i = 0; i < textArray.Length; i++) {
			newText += textArray[i];
		}
		return newText;
	}
}

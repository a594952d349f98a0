/*
 * Swaps a UI Image's sprite for the same-named sprite from a Resources sheet. At Start, the sheet
 * name for the "Diver" and "Buddy" folders comes from the player's skin preference. A Buddy sheet
 * can be replaced by the level goal's overriding sheet when the goal overrides mods. Each
 * LateUpdate also resizes the Image to its native size.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[System.Serializable]
public class ReSkin_Cutscene : MonoBehaviour {
	
	public string folderName;
	public string spriteSheetName;
	public bool start;
	private Sprite[] subSprites;
	
	private Image imageRenderer;
	
	public void ReloadSheet(){
		subSprites = Resources.LoadAll<Sprite>(folderName + "/" + spriteSheetName);
	}
	// Use this for initialization
	void Start () 
	{
		// For any other folder, the serialized spriteSheetName is used as set.
		if(folderName == "Diver")
			spriteSheetName = StashToggle.RetrievePlayerSkinPref(StashSkinType.Diver, true);
		else if(folderName == "Buddy"){
			if(UtilityManager.GetLevel().goal != null && UtilityManager.GetLevel().goal.overrideMods) 
				spriteSheetName = UtilityManager.GetLevel().goal.overridingSpritesheet;
			else
				spriteSheetName = StashToggle.RetrievePlayerSkinPref(StashSkinType.Buddy, true);
		}
		
		subSprites = Resources.LoadAll<Sprite>(folderName + "/" + spriteSheetName);
		
		imageRenderer = this.GetComponent<Image>();
	}
	// Update is called once per frame
	void LateUpdate () 
	{
		if(start){
			start = false;
			ReloadSheet();
		}

		
		string spriteName = string.Empty;
		
		if(imageRenderer != null){
			spriteName = imageRenderer.sprite.name;			
		}
		
		Sprite subSprite = Array.Find(subSprites, item => item.name == spriteName);
		
		// This runs before the swap below, so the native size comes from the sprite shown before
		// this frame's replacement.
		this.GetComponent<Image>().SetNativeSize();
		
		if(subSprite && imageRenderer != null){
			imageRenderer.sprite = subSprite;
		}
		
		
	}
}

/*
 * Every LateUpdate, replaces the sprite on an attached SpriteRenderer or UI Image with the
 * same-named sprite from the sheet loaded from Resources at folderName/spriteSheetName. Animations
 * authored against one sheet therefore display another. Setting start reloads the sheet on the
 * next LateUpdate.
 */
using
 UnityEngine;
using System;
using UnityEngine.UI;

[System.Serializable]
public class ReSkin : MonoBehaviour 
{
	public string folderName;
	public string spriteSheetName;
	public bool start;
	private Sprite[] subSprites;
	
	
	private SpriteRenderer spriteRenderer;
	private Image imageRenderer;
	
	public void ReloadSheet(){
		if(folderName != string.Empty && spriteSheetName != string.Empty)
			subSprites = Resources.LoadAll<Sprite>(folderName + "/" + spriteSheetName);
	}
	
	// Use this for initialization
	void Start () 
	{
		
		if(folderName != string.Empty && spriteSheetName != string.Empty)
			subSprites = Resources.LoadAll<Sprite>(folderName + "/" + spriteSheetName);
		
		spriteRenderer = this.GetComponent<SpriteRenderer>();
		imageRenderer = this.GetComponent<Image>();
	}
	
	// Update is called once per frame
	void LateUpdate ()
	 {
		if(start){
			start = false;
			ReloadSheet();
		} 
		// This returns early only when both names are empty. If just one is empty, ReloadSheet
		// loads nothing and the check on subSprites below stops the method instead.
		if(folderName == string.Empty && spriteSheetName == string.Empty)
			return;
		
		if(subSprites == null || subSprites.Length <= 0)
			return;
		
		string spriteName = string.Empty;
		
		if( spriteRenderer != null && spriteRenderer.sprite != null){
			// handle sprite renderers
			spriteName = spriteRenderer.sprite.name;
			
		
		} 
		// When both renderers exist, the Image's sprite name overrides the SpriteRenderer's. The
		// matched sprite is then written to both.
		if(imageRenderer != null && imageRenderer.sprite != null){
			spriteName = imageRenderer.sprite.name;
			
		}
			
		// If no sprite of that name exists, or the name stays empty, Find returns null and the
		// current sprite is left alone.
		Sprite subSprite = Array.Find(subSprites, item => item.name == spriteName);
		
		if(subSprite != null){
			if(spriteRenderer != null){
				spriteRenderer.sprite = subSprite;
			}
			if(imageRenderer != null)
				imageRenderer.sprite = subSprite;
		}
		
		
	}
}

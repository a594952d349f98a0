using UnityEngine;
using System;

/// <summary>
/// Loads Resources/Diver/spriteSheetName once at Start and swaps every SpriteRenderer to the
/// same-named sprite. Each renderer must hold a sprite, because its name is read unguarded.
/// </summary>
[System.Serializable]
public class ReSkin_Diver : MonoBehaviour {

	public string spriteSheetName;
	
	private Sprite[] subSprites;

	// Use this for initialization
	void Start () {
		subSprites = Resources.LoadAll<Sprite>("Diver/" + spriteSheetName);
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		foreach(SpriteRenderer spriteRenderer in GetComponents<SpriteRenderer>())
		{
			string spriteName = spriteRenderer.sprite.name;
			//change the sprite to the one matching its current one in the new spritesheet
			
			
			Sprite subSprite = Array.Find(subSprites, item => item.name == spriteName);
			if(subSprite)
				spriteRenderer.sprite = subSprite;
		}
		
	}


}

/*
 * Paints the camera background black on Awake and keeps static best-ever distance and ore values
 * that SetMenuScore updates.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour 
{
	public GUIStyle startStyle;
	public GUIStyle exitStyle;
	
	public Rect startButtonRect;
	public Rect exitButtonRect;
	
	private static float cachedDist = 0;
	private static float cachedOre = 0;
	
	private static float currentDist = 0;
	private static float currentOre = 0;
		
	// Use this for initialization
	void Awake () 
	{
		this.camera.backgroundColor = Color.black;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	
	public static void SetMenuScore(float distance, float ore){
		
		// The distance is negated and truncated toward zero, so -123.7 becomes 123. The cached
		// values only ever rise.
		currentDist = (int)(-distance);
		currentOre = ore;
		
		if(currentDist > cachedDist)
			cachedDist = currentDist;
		
		if(currentOre > cachedOre)
			cachedOre = currentOre;
		
	}
}

using UnityEngine;

/// <summary>
/// Init only forwards to the base, and there is no per-row override.
/// </summary>
[System.Serializable]
public class CavernLayout_Space : CavernLayout {
	#region Vars
	private bool	canIntensify;	
	private int		intensifyDistance;
	#endregion Vars
	
	// Init - Use this to setup everything in a layoout that needs to be set during runtime rather than pre-set through editor
	public override void Init(BaseLevelManager _level){
		base.Init(_level);
	}
}

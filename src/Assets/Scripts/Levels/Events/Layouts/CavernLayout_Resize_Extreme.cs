using UnityEngine;

/// <summary>
/// Behaves as CavernLayout_Resize; Setup only forwards the config.
/// </summary>
public class CavernLayout_Resize_Extreme : CavernLayout_Resize{
	public CavernLayout_Resize_Extreme() : base(){}
	
	// Setup -sets the core basic of the layoout, prepares the layout to plan based on the editor-assigned parameters.
	public override void Setup(LayoutConfig _config)
	{
		base.Setup(_config);
	}
}

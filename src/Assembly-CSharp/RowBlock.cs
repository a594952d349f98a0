/*
 * A pooled wall block in the level grid, made of a left and a right column, with four sprite
 * renderers for its quarters. UpdateBlock moves the block and switches each column on or off
 * according to its configuration type. LevelRow then reads whether each column is active to choose
 * neighboring wall sprites, and can switch all of the block's colliders at once.
 */
using UnityEngine;

[System.Serializable]
/// this defines a number of differnt positions on the grid
/// being used to be moveable terrain
public class RowBlock : MonoBehaviour{
	private Transform tr;
	[SerializeField] GameObject leftColumn;
	[SerializeField] GameObject rightColumn;
	[SerializeField] Vector3 blockCenter;
	[SerializeField] SpriteRenderer blockTL;
	[SerializeField] SpriteRenderer blockTR;
	[SerializeField] SpriteRenderer blockBL;
	[SerializeField] SpriteRenderer blockBR;
	public enum BlockConfigurationType{Empty, HalfLeft, HalfRight, Full};
	public enum BlockOccupantType{Empty, Wall, Collectible, Interactive, Hazard};
	[SerializeField] BlockConfigurationType blockConfigType;

	#region Accessors
	public GameObject LeftColumn{get{return leftColumn;}} 
	public GameObject RightColumn{get{return rightColumn;}} 
	public Vector3 BlockCenter{get{return blockCenter;}} 
	public SpriteRenderer BlockTL{get{return blockTL;}}
	public SpriteRenderer BlockTR{get{return blockTR;}}
	public SpriteRenderer BlockBL{get{return blockBL;}}
	public SpriteRenderer BlockBR{get{return blockBR;}}
	public BlockConfigurationType BlockConfigType{get{return blockConfigType;}}
	#endregion
	/// this caches the transform at the start of the game.
	private void Awake(){
		tr = transform;
	}

	/// <summary>
	/// blockCenter is taken only here, one unit left of and below the position at that moment;
	/// UpdateBlock moves the block without changing it, while BlockCenterAdjusted reads the current
	/// position.
	/// </summary>
	public void Init(Transform parent){
		transform.parent = parent;
		blockCenter = transform.position - new Vector3(1f, 1f, 0f);
	}
	// this is critical in that it be reloadable, pick it up and place it down wherever
	public void UpdateBlock(Vector3 pos, BlockConfigurationType type, string _name = "row block"){
		blockConfigType = type;
		switch(type){
			case BlockConfigurationType.Full:{
				leftColumn.gameObject.SetActive(true);
				rightColumn.gameObject.SetActive(true);
				break;
			}
			case BlockConfigurationType.HalfLeft:{
				leftColumn.gameObject.SetActive(true);
				rightColumn.gameObject.SetActive(false);
				break;
			}
			case BlockConfigurationType.HalfRight:{
				leftColumn.gameObject.SetActive(false);
				rightColumn.gameObject.SetActive(true);
				break;
			}
			// Empty, and any value not listed, hides both columns.
			case BlockConfigurationType.Empty:
			default:{
				leftColumn.gameObject.SetActive(false);
				rightColumn.gameObject.SetActive(false);
				break;
			}
		}
		transform.position = (pos);
		transform.name = _name;
	}
	public void SetBlockCollision(bool active){

		// Passing true also finds colliders on inactive children, so a hidden column's colliders
		// are switched too.
		BoxCollider2D[] cols = GetComponentsInChildren<BoxCollider2D>(true);
		foreach(BoxCollider2D _col in cols){
			_col.enabled = active;
		}
	}
	/// <summary>
	/// tr is cached in Awake, so this relies on Awake having already run.
	/// </summary>
	public Vector3 BlockCenterAdjusted(){
		return tr.position;
	}
}

/*
 * Enemy generator component whose availability adds a time gate on top of the base component's
 * rule.
 */
using UnityEngine;

public class CavernEntityGenerator : BaseCavernGeneratorComponent {
	public float cooldown; //Defined manually
	public float scaleX;
	public float scaleY;

	[SerializeField]
	private CavernEnemy enemyPrefab;
	[SerializeField]
	protected int maxPerRow;
	[SerializeField]
	protected ModifieableStat maxPlaceable;
	[SerializeField]
	protected ModifieableStat maxActive;

	public override bool Available{
		get{
			bool available = base.Available;
			// Available only while the base check passes and game time has moved past cooldown,
			// which is set by hand.
			if(available && this.cooldown < Time.time){
				available = true;
			} else {
				available = false;
			}
			return available;
		}
	}

	public void GenerateEnemy(){

	}
}

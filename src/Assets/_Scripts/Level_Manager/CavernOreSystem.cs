/*
 * Lays trails of pooled ore down cavern rows. UpdateOre, called with each new row, counts down a
 * per-call timer. At zero it picks a random row slot whose area is clear of Wall and Enemy
 * colliders and places up to five ore pieces down that slot over the row and its ancestors, either
 * straight or slanting left or right. It then resets the timer and rerolls the slant. Ore above
 * the player by more than recycleDist is deactivated for reuse. Init must run before UpdateOre,
 * because it sets level and the pool. Init also subscribes ChangeOre, which retriggers ore
 * animations when acceleration changes, and ResetEvents removes that subscription.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CavernOreSystem{
	//main stuff
	private BaseLevelManager level;
	private float recycleDist;
	//ore stuff
	private enum OreLaneType{
		Normal,
		Left,
		Right
	}
	private OreLaneType currentLaneType;
	[SerializeField]
	private BoxCollider2D pathNormal;
	[SerializeField]
	private BoxCollider2D pathLeft;
	[SerializeField]
	private BoxCollider2D pathRight;
	[SerializeField]
	private float oreReset = 15;
	[SerializeField]
	private bool oreField;
	[SerializeField]
	private int oreFieldRowNumber;
	private int oreLength;
	private int cachedOreLane;
	private int cachedOreAmount;
	private float oreTimer;
	private List<Transform> orePool;
	[SerializeField]
	private Transform orePrefab;
	#region propeties
	/// <summary>
	/// Applied to every ore that is spawned, and reapplied to active ore by ChangeOre.
	/// </summary>
	private string currentOreTrigger = "ToOre1";
	public bool OreField{
		get{
			return oreField;
		}
		set{
			oreField = value;
		}
	}
	public float OreReset{
		get{
			return oreReset;
		}
		set{
			oreReset = value;
		}
	}
	public List<Transform> OrePool{
		get{
			return orePool;
		}	
	}
	#endregion
	#region eventsystems
	void OnDestroy(){
		Player.OnAccelerationChange -= ChangeOre;
	}
	void OnDisable(){
		Player.OnAccelerationChange -= ChangeOre;
	}
	#endregion
	#region initialization
	public CavernOreSystem(){
		// oreTimer takes oreReset's value at construction time.
		oreTimer = oreReset;
		oreLength = 5;
		cachedOreLane = 3;
		cachedOreAmount = oreLength;
		currentLaneType = OreLaneType.Normal;
	}
	private void Awake(){		
		Player.OnAccelerationChange += ChangeOre;	
		orePool = new List<Transform>();
	}
	public void ResetEvents(){
		Player.OnAccelerationChange -= ChangeOre;
		if(orePool!=null){
			orePool.Clear();
		}
	}
	/// <summary>
	/// Each call adds another ChangeOre subscription, so ResetEvents should come before
	/// re-initializing.
	/// </summary>
	public void Init(BaseLevelManager _level){		
		level = _level;
		recycleDist = LayoutManager.backgroundRecycleOffset;
		if(orePool != null){
			orePool.Clear();
		}
		orePool = new List<Transform> ();
		Player.OnAccelerationChange += ChangeOre;
	}
	#endregion
	#region public methods
	public void CleanupOre(){
		for (int i = 0; i < orePool.Count; i++) {if(orePool[i].gameObject.activeInHierarchy){			
				// For example, with recycleDist 20 and the player at y -100, active ore above y
				// -80 is deactivated.
				if(orePool[i].transform.position.y > recycleDist + level.Player.transform.position.y){
					orePool[i].gameObject.SetActive(false);
				}
			}
		}
	}
	public void UpdateOre(LevelRow curRow){
		// Rows above y -50 get no ore and do not advance the timer.
		if(curRow.RowYPos>-50){return;}
		for (int i = 0; i < orePool.Count; i++) {if(orePool[i].gameObject.activeInHierarchy){			
				if(orePool[i].transform.position.y > recycleDist + level.Player.transform.position.y){
					orePool[i].gameObject.SetActive(false);
				}
			}
		}
		// The timer counts calls, not seconds. With oreReset 15, fifteen calls bring it to 0 and
		// the sixteenth places ore.
		if(oreTimer<=0){
			#region oreFields
			if (oreField) {
			} else
			#endregion
			#region randomOreField
			{
				List<int> slots = new List<int>();
				BoxCollider2D laneBox;
				// The chosen box sets the size of the clearance test and is moved onto the chosen
				// slot.
				switch (currentLaneType) {
				case OreLaneType.Left:
					laneBox = pathLeft;
					break;
				case OreLaneType.Right:
					laneBox = pathRight;
					break;
				case OreLaneType.Normal:
				default:
					laneBox = pathNormal;
					break;
				}		
				foreach (int item in curRow.RowBlockCors.Keys) {
					// A zero coordinate marks a slot with no position.
					if(curRow.RowBlockCors[item]==Vector3.zero){ continue;}
					bool validSlot = true;
					Vector2 min = new Vector2 (curRow.RowBlockCors [item].x - laneBox.size.x / 2, curRow.RowBlockCors [item].y - laneBox.size.y / 2);
					Vector2 max = new Vector2 (curRow.RowBlockCors [item].x + laneBox.size.x / 2, curRow.RowBlockCors [item].y + laneBox.size.y / 2);
					// The test area is centred on the slot and sized like laneBox. Any overlapping
					// Wall or Enemy collider rejects the slot.
					Collider2D[] detected = Physics2D.OverlapAreaAll (min, max);
					if(detected.Length>0){
						foreach (Collider2D _detected in detected) {
							if(_detected.CompareTag("Wall") || _detected.CompareTag("Enemy")){
								validSlot = false;
							}
						}
					}
					if(validSlot){
						slots.Add(item);
					}
				}
				if(slots.Count>0){		
					Transform ore;
					Vector3 oreSpawnCors = Vector3.zero;
					// rand is the chosen slot key, not a random value.
					int rand = slots[UnityEngine.Random.Range(0,slots.Count)];
					switch (currentLaneType) {
						case OreLaneType.Left:	
							// Steps through five ancestor rows and skips any that lack the slot.
							// Ore sits a third of the box height below the slot centre at z 2.
							// Steps 2, 3 and 4 shift 2, 4 and 4 units left, so the trail slants.
							for (int i = 0; i < 5; i++) {
								LevelRow cachedRow = BaseLevelManager.GetRowAncestor(curRow,i);
								if(!cachedRow.RowBlockCors.ContainsKey(rand)){continue;}
								oreSpawnCors = new Vector3(cachedRow.RowBlockCors[rand].x,cachedRow.RowBlockCors[rand].y-laneBox.size.y/3,2);
								if(i > 2){
									oreSpawnCors.x-= 4;
								}	
								else if(i > 1){
									oreSpawnCors.x-= 2;
								}
								ore = SpawnOre();
								ore.transform.position = oreSpawnCors;
								if(i==0){
									laneBox.transform.position = curRow.RowBlockCors [rand];
								}
							}	
						break;					
						case OreLaneType.Right:	
							// Mirrors the Left case, shifting right instead.
							for (int i = 0; i < 5; i++) {
								LevelRow cachedRow = BaseLevelManager.GetRowAncestor(curRow,i);
								if(!cachedRow.RowBlockCors.ContainsKey(rand)){continue;}
								oreSpawnCors = new Vector3(cachedRow.RowBlockCors[rand].x,cachedRow.RowBlockCors[rand].y-laneBox.size.y/3,2);
								if(i > 2){
									oreSpawnCors.x+= 4;
								}	
								else if(i > 1){
									oreSpawnCors.x+= 2;
								}
								ore = SpawnOre();
								ore.transform.position = oreSpawnCors;
								if(i==0){
								laneBox.transform.position = curRow.RowBlockCors [rand];
									}
								}	
						break;
						case OreLaneType.Normal:
						default:
							// Same column with no shift, so the trail runs straight.
							for (int i = 0; i < 5; i++) {
								LevelRow cachedRow = BaseLevelManager.GetRowAncestor(curRow,i);
								if(!cachedRow.RowBlockCors.ContainsKey(rand)){continue;}
								oreSpawnCors = new Vector3(cachedRow.RowBlockCors[rand].x,cachedRow.RowBlockCors[rand].y-laneBox.size.y/3,2);
								ore = SpawnOre();
								ore.transform.position = oreSpawnCors;
								if(i==0){
									laneBox.transform.position = curRow.RowBlockCors [rand];
								}
							}	
						break;
					}
					oreTimer = oreReset;
					// Range's exclusive upper bound gives 0..2, which covers the three lane types
					// evenly.
					currentLaneType = (OreLaneType) UnityEngine.Random.Range(0,3);
				}
			}
			#endregion
		}else{
			// If no slot passed the check, the timer stays at 0 or below, and the next call tries
			// again.
			oreTimer--;
		}
	}
	#region ore generation
	/// <summary>
	/// Reuses the first inactive pooled ore, or else instantiates one under levelOreParent and adds
	/// it to the pool. Either way it sets the current trigger, and the caller positions it.
	/// </summary>
	private Transform SpawnOre(){
		for (int i = 0; i < orePool.Count; i++) {
			if(!orePool[i].gameObject.activeInHierarchy){
				orePool[i].gameObject.SetActive(true);
				orePool[i].GetComponent<Animator>().SetTrigger(currentOreTrigger);
				return orePool[i];
			}
		}
		Transform ore = UnityEngine.Object.Instantiate(orePrefab) as Transform;
		ore.parent = level.levelOreParent.transform;
		ore.GetComponent<Animator>().SetTrigger(currentOreTrigger);
		orePool.Add(ore);
		return ore;
	}
	/// <summary>
	/// 1 maps to ToOre1 and 2 maps to ToOre2. Any other value, including 0 or a negative number,
	/// maps to ToOre3.
	/// </summary>
	public void ChangeOre(int oreIntensity){
		if(oreIntensity == 1){
			currentOreTrigger = "ToOre1";
		}else if(oreIntensity == 2){
			currentOreTrigger = "ToOre2";
		}else
		{
			currentOreTrigger = "ToOre3";
		}
		foreach(Transform ore in orePool){
			if(ore.gameObject.activeInHierarchy){
				Animator anim = ore.GetComponent<Animator>();
				if(anim!=null){
					anim.SetTrigger(currentOreTrigger);				
				}
			}
		}
	}
	#endregion
	#endregion
}

/*
 * Chooses and places cavern obstacles and owns the static object pools that obstacles spawn from.
 * UpdateObstacles waits for a cooldown measured in fallen distance scaled by blackHoleHazardFreq.
 * PlaceObstacles makes a weighted pick and, if that obstacle's CheckPlacement passes, advances the
 * cooldown and calls Setup. SpawnObstacle reuses inactive instances for each key. CleanupPool and
 * ResetObstacles deactivate objects that have left the view. Awake must run before any
 * SpawnObstacle call, because it creates the pool dictionary.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class ObstacleManager : MonoBehaviour {
	private BaseLevelManager level;
	private CavernObstacle currentObstacle;
	[SerializeField]
	private CavernObstacle defaultObstacle;
	public static Dictionary<string,List<Transform>> obstacleObjectPools;
	private Dictionary<string,float> cooldownTimers;
	public static List<BreakableProperty> activeBreakableProjectiles;

	private float managerCooldownTimer;
	private int curWeight;

	private CavernObstacle[] _obstacles;

	#region public properties
	public CavernObstacle DefaultObstacle{
		get{
			return defaultObstacle;
		}
	}

	public CavernObstacle[] levelObstacles{
		get{
			return level.CurrentBiome.AvailableObstacles.ToArray();
		}	
	}
	public Dictionary<string,float> CooldownTimers{
		get{
			return cooldownTimers;
		}
	}
	#endregion

	#region initialization
	private void Awake(){
		cooldownTimers = new Dictionary<string, float>();
		obstacleObjectPools = new Dictionary<string, List<Transform>>();
	}
	public void Init(BaseLevelManager _level){
		level = _level;
		currentObstacle = defaultObstacle;
		activeBreakableProjectiles = new List<BreakableProperty> ();
	}
	#endregion
	#region public methods
	public void UpdateObstacles(LevelRow latestWall){
		// For example, if the scaled distance is -100 and ObstaclePlacementCooldown is 30, the
		// timer becomes -130. The next placement then needs the scaled distance to go below -130.
		if(levelObstacles.Length>0&&level.Player.DistanceFallen * level.blackHoleHazardFreq < managerCooldownTimer){
			PlaceObstacles(latestWall);
		}
	}
	#region hazard spawning
	private void PlaceObstacles(LevelRow latestWall){
		_obstacles = levelObstacles;	
		// This uniform pick only survives when all weights sum to zero, because the roll of 1 then
		// matches nothing.
		currentObstacle = levelObstacles[UnityEngine.Random.Range(0,levelObstacles.Length)];
		int totalObstacleWeight = 0;
		foreach (CavernObstacle obstacle in levelObstacles) {
			totalObstacleWeight+= obstacle.ActivationWeight;
		}
		// For example, with weights 3, 1 and 2 the total is 6. A roll of 4 passes the running sums
		// 3 and then 4, so the second obstacle is chosen.
		int diceRoll = UnityEngine.Random.Range(1,totalObstacleWeight+1);
		totalObstacleWeight = 0;
		for (int i = 0; i < levelObstacles.Length; i++) {
			totalObstacleWeight+= levelObstacles[i].ActivationWeight;
			if(totalObstacleWeight>=diceRoll){
				curWeight = totalObstacleWeight;
				currentObstacle = levelObstacles[i];
				break;
			}
		}
		// A failed placement leaves the cooldown unchanged, so the next call tries again.
		if(currentObstacle.CheckPlacement(latestWall)){
			managerCooldownTimer = level.Player.DistanceFallen * level.blackHoleHazardFreq - level.CurrentBiome.GenerationValues.ObstaclePlacementCooldown;
			cooldownTimers[currentObstacle.Key] = managerCooldownTimer- currentObstacle.ActivationCooldown;
			currentObstacle.Setup(latestWall);
		}
	}
	
	#region spawning methods
	public static Transform SpawnObstacle(CavernObstacleObjectType key, Vector3 _pos,Transform _prefab,bool _parent = true){
		return SpawnObstacle(key.ToString(),_pos,_prefab,_parent);
	}
	/// <summary>
	/// Pools are keyed by string, and the enum overload uses the enum name. The prefab is only
	/// instantiated when the pool has no inactive instance, so the new instance joins that key's
	/// pool.
	/// </summary>
	public static Transform SpawnObstacle(string key,Vector3 _pos,Transform _prefab,bool _parent = true){
		if( !obstacleObjectPools.ContainsKey(key) ){
			obstacleObjectPools.Add(key,new List<Transform>());
		}
		foreach(Transform instanceObject in obstacleObjectPools[key]){
			if (!instanceObject.gameObject.activeInHierarchy) {	
				instanceObject.transform.position = _pos;
				instanceObject.gameObject.SetActive(true);
				return instanceObject; //spawned
			}
		}
		Transform temp = Instantiate(_prefab) as Transform; 
		obstacleObjectPools[key].Add(temp);
		temp.position = _pos;
		temp.gameObject.SetActive(true);
		return temp; //spawned
	}
	#endregion

	public void CleanupPool(){
		// Cleanup is skipped while the camera is flipping.
		if(LevelCameraScript.instance!=null&&LevelCameraScript.instance.isFlipping){
			return;
		}
		foreach(string trapType in obstacleObjectPools.Keys){
			foreach(Transform t in obstacleObjectPools[trapType]){
				if(t!=null){	
					// The threshold is the world Y of viewport height 3, two screen heights past
					// the top. When the camera is flipped, the comparison is reversed.
					bool flag = t.position.y>Camera.main.ViewportToWorldPoint(new Vector3(0,3,0)).y;	
					if(LevelCameraScript.instance!=null&&LevelCameraScript.instance.IsFlipped){
						flag = t.position.y<Camera.main.ViewportToWorldPoint(new Vector3(0,3,0)).y; 
					}
					if(flag){	
						HazardTrait ht = t.GetComponent<HazardTrait>();
						AudioSource audioChild = t.GetComponentInChildren<AudioSource>();
						// An object whose child audio is still playing stays active until the
						// sound ends.
						if(audioChild!=null && audioChild.isPlaying){
							continue;
						}
						if(ht!=null){
							if(t.position.y - (ht.Height/2) > Camera.main.ViewportToWorldPoint(new Vector3(0,3,0)).y){
								t.transform.parent = null;
								t.gameObject.SetActive(false);
								continue;
							}
						}
						// Unparenting before deactivation frees pooled objects from whatever they
						// were attached to.
						t.transform.parent = null;
						t.gameObject.SetActive(false);
					}
				}
			}
		}
	}
	#endregion
	#region manual calls
	public void ResetObstacles(){
		foreach(string item in obstacleObjectPools.Keys){
			foreach(Transform obstacle in obstacleObjectPools[item]){
				if(obstacle.gameObject.activeInHierarchy){		
					// xx holds the screen Y. Active objects outside the 0..1 range are
					// deactivated.
					float xx = LevelCameraScript.WorldToScreen(obstacle.position).y;
					if(xx > 1 || xx < 0){	
						obstacle.gameObject.SetActive(false);
					}
				}
			}
		}
	}
	#endregion
	#endregion
}

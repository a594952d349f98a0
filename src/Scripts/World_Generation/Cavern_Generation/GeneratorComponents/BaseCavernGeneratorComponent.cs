/*
 * Base class for cavern generator components. Each one decides whether it may activate from the
 * player's fall distance, the level, and per-biome overrides. Subclasses hook into Init, Setup,
 * Upkeep, CheckPlacement and Remove. Activation stats come from ModifieableStat, which derives a
 * value from distance either by manual thresholds or by stepped increments with an optional peak.
 * Static helpers find columns in a LevelRow for flying or wall enemies. Init must run before any
 * activation property is read, because they all dereference level.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseCavernGeneratorComponent : MonoBehaviour {
    
	public delegate void NotificationStart(Player_GUI.NotificationType type);
	public static event NotificationStart OnNotificationStart;
	
	public delegate void NotificationEnd(Player_GUI.NotificationType type);
	public static event NotificationEnd OnNotificationEnd;
	
	/// <summary>
	/// The component.
	/// </summary>
	private ICavernGenerationObject entity;
	/// <summary>
	/// Assigned only by Init; each activation property reads the current biome and the player
	/// through it.
	/// </summary>
	protected BaseLevelManager level;
	
	[SerializeField] [PreFabOverride]private bool disableActivation;

	/// <summary>
	/// The activation distance.
	/// </summary>
	[PreFabOverride]
	[SerializeField] private float activationDistance = 0;
	
	/// <summary>
	/// The first biome override whose biome matches the level's current biome wins; otherwise the
	/// serialized value is used. The cooldown, variance and weight properties follow the same rule.
	/// </summary>
	public float ActivationDistance{
		get{
			foreach(BiomeOverrides bo in biomeOverrides){
				if(bo.OverridingBiome == level.CurrentBiome.biomeType){
					return bo.ActivationDistance;
				}
			}
			return activationDistance;
		}
	}
	
	[SerializeField] [PreFabOverride]private ModifieableStat activationCooldown;
	[SerializeField] [PreFabOverride]private int activationVariance = 5;
	[SerializeField] [PreFabOverride]private ModifieableStat activationWeight;
	
	[SerializeField]private BiomeOverrides[] biomeOverrides;

	/// <summary>
	/// Gets the activation cooldown.
	/// </summary>
	/// <value>The activation cooldown.</value>
	public virtual int ActivationCooldown {
		get {
			foreach(BiomeOverrides bo in biomeOverrides){
				if(bo.OverridingBiome == level.CurrentBiome.biomeType){
					return bo.ActivationCooldown(level);
				}
			}
			// Without an override, the stat is computed from this component's own
			// activationDistance and the player's DistanceFallen.
			return activationCooldown.CalculatedValue(activationDistance,level.Player.DistanceFallen);
		}
	}

	public int ActivationVariance {
		get {
			foreach(BiomeOverrides bo in biomeOverrides){
				if(bo.OverridingBiome == level.CurrentBiome.biomeType){
					return bo.ActivationVariance;
				}
			}
			return activationVariance;
		}
	}
	
	public virtual int ActivationWeight {
		get {
			
			foreach(BiomeOverrides bo in biomeOverrides){
				if(bo.OverridingBiome == level.CurrentBiome.biomeType){
					return bo.ActivationWeight(level);
				}
			}
			return activationWeight.CalculatedValue(activationDistance,level.Player.DistanceFallen);
		}
	}
	
	public virtual bool Available {
		
		get {
			if(disableActivation) return false;
			// Example: DistanceFallen 100, blackHoleEnemyFreq 1, ActivationDistance 150 and a
			// positive weight give true. A weight of 0 or below, or a disabled component, gives
			// false.
			if (level.Player.DistanceFallen*level.blackHoleEnemyFreq < ActivationDistance && ActivationWeight > 0)
				return true;
			return false;
		}
	}

	
	protected float currentCooldown;
	

	
	#region Initialization
	public virtual void OnEnable(){}

	public virtual void OnDisable(){}

	/// <summary>
	/// The null check lets these raise safely when no listener has subscribed.
	/// </summary>
	protected void RaiseNotificationStart(Player_GUI.NotificationType type){
		if(OnNotificationStart != null)
			OnNotificationStart(type);
	}

	protected void RaiseNotificationEnd(Player_GUI.NotificationType type){
		if(OnNotificationEnd != null)
			OnNotificationEnd(type);
	}

	public virtual void Init(BaseLevelManager _level){
		level = _level;
	}
	
	public virtual void Setup(LevelRow row, ComponentConfig config = null){
    }

	/// <summary>
	/// Detaches and deactivates the object rather than destroying it.
	/// </summary>
	public virtual void Remove(){
		this.transform.parent = null;
		this.gameObject.SetActive(false);
    }
	
	/// <summary>
	/// Upkeeps the health and condition of the Component.
	/// </summary>
	public virtual void Upkeep(){
		
	}
	
	public virtual void Upkeep(LevelRow row){
		
    }
	
	
	#endregion
	
	#region Checks And Balances
	/// <summary>
	/// This verites that the generator is generating at a pace that is reasonable.
	/// </summary>
	/// <returns><c>true</c>, if placement was checked, <c>false</c> otherwise.</returns>
	/// <param name="row">Row.</param>
	public virtual bool CheckPlacement(LevelRow row){
		// The base always returns false; subclasses override this with their own pacing check.
		return false;
	}

	#endregion

	#region Useful For Children
    
    /// <summary>
    /// Keeps a column only if it has no block in RowBlocks and its water state suits the enemy:
    /// Terran needs dry, Aquatic needs water, others skip the test. It must also have no
    /// Enemy-tagged collider overlapping it, and it passes the edge test. The result follows the
    /// key order of RowBlockCors.
    /// </summary>
    protected static int[] FlightPlacementOptions(LevelRow _targetRow, CavernEnemyGenerator _generator) {
        List<int> placementColumns = new List<int>();
        foreach (int col in _targetRow.RowBlockCors.Keys) {
            bool valid = true;
            if (_targetRow.RowBlocks.ContainsKey(col)) {
                valid = false;
                continue;
            }
            
            // If the enemy is the type that must live outside of water, only proceed with the logic if the block is not currently water.
            if (_generator.EnemyPrefab.AcquaticType == WaterSurvivability.Terran) {
                if (WaterCheck(_targetRow.RowBlockCors[col])) {
                    valid = false;
                    continue;
                }
            }
            // Otherwise, the enemy can only live in water. Inverse of above logic
            else if (_generator.EnemyPrefab.AcquaticType == WaterSurvivability.Aquatic) {
                if (!WaterCheck(_targetRow.RowBlockCors[col])) {
                    valid = false;
                    continue;
                }
            }

            // The two corners span a 2x2 box centered on the block coordinate for the overlap
            // test.
            Vector3 centPoint = _targetRow.RowBlockCors[col] + new Vector3(1, 1);
            Vector3 belowPoint = _targetRow.RowBlockCors[col] - new Vector3(1, 1);

            Collider2D[] cols = Physics2D.OverlapAreaAll(centPoint, belowPoint);
            for (int i = 0; i < cols.Length; i++) {
                if (cols[i].CompareTag("Enemy")) {
                    valid = false;
                    // This continue only advances the inner loop; valid is already false, so the
                    // column is still rejected.
                    continue;
                }
            }

            // Check if the checked column is actually an edge for that row
            if (UtilityManager.rand.Next(1, 20) < 18 && LevelRow.IsRowEdge(_targetRow, col)) {
                valid = false;
            }

            if (valid)
                placementColumns.Add(col);
        }

        return placementColumns.ToArray();
    }
	
    /// <summary>
    /// Drops the first and last entries of the flight options. Example: [3,4,5,6] becomes [4,5].
    /// Two or fewer entries give an empty array.
    /// </summary>
    protected static int[] FlightPlacementOptions_NoWall(LevelRow _targetRow, CavernEnemyGenerator _generator) {
        List<int> placementOptions = new List<int>(FlightPlacementOptions(_targetRow, _generator));
        // Weed out placements on the edge of the playable cavern
        if (placementOptions.Count > 2) {
            placementOptions.RemoveAt(placementOptions.Count - 1);
            placementOptions.RemoveAt(0);
        } else
            placementOptions.Clear();

        return placementOptions.ToArray();
    }
    
    /// <summary>
    /// Returns at most two columns, left extent first. The layout sets which sides are allowed:
    /// PushLeft allows only right, PushRight only left, and any other layout allows both. A side is
    /// then vetoed by water rules, and finally kept only if its block coordinate exists and
    /// CheckSlot accepts it.
    /// </summary>
    protected static int[] WallPlacementOptions(LevelRow _targetRow, CavernEnemyGenerator _generator) {
        List<int> placementOptions = new List<int>();
        bool leftOk = false, rightOk = false;

        if (_targetRow.RowLayout.CavernType == CavernLayoutType.PushLeft) {
            rightOk = true;
        } else if (_targetRow.RowLayout.CavernType == CavernLayoutType.PushRight) {
            leftOk = true;
        } else if (_targetRow.RowLayout.CavernType == CavernLayoutType.PushCenter || _targetRow.RowLayout.CavernType == CavernLayoutType.PushCenter) {
            rightOk = true;
            leftOk = true;
            if (_targetRow.ActiveCenterColumns.Count > 0) {
                // Only the first active center column is compared. With integer columns, a
                // distance below 1 means it sits exactly on that lane extent.
                int centerCol = _targetRow.ActiveCenterColumns[0];
                if (Mathf.Abs(centerCol - _targetRow.LeftLaneExtent) < 1)
                    leftOk = false;
                if (Mathf.Abs(centerCol - _targetRow.RightLaneExtent) < 1)
                    rightOk = false;
            }
        } else {
            leftOk = true;
            rightOk = true;
        }

        // If the enemy can only live in water, the left wall must be water.
        if (_generator.EnemyPrefab.AcquaticType == WaterSurvivability.Aquatic) {
            if (_targetRow.RowBlockCors.ContainsKey(_targetRow.LeftLaneExtent)
                && !WaterCheck(_targetRow.RowBlockCors[_targetRow.LeftLaneExtent])) {
                leftOk = false;
            }
        }
        // If the enemy must live outside of water, the right wall must not be water.
        else if (_generator.EnemyPrefab.AcquaticType == WaterSurvivability.Terran) {
            if (_targetRow.RowBlockCors.ContainsKey(_targetRow.RightLaneExtent)
                && WaterCheck(_targetRow.RowBlockCors[_targetRow.RightLaneExtent])) {
                rightOk = false;
            }
        }

        if (leftOk && _targetRow.RowBlockCors.ContainsKey(_targetRow.LeftLaneExtent) &&
            _targetRow.CheckSlot(_targetRow.LeftLaneExtent, true, true, 6))
            placementOptions.Add(_targetRow.LeftLaneExtent);
        if (rightOk && _targetRow.RowBlockCors.ContainsKey(_targetRow.RightLaneExtent) &&
            _targetRow.CheckSlot(_targetRow.RightLaneExtent, true, true, 6))
            placementOptions.Add(_targetRow.RightLaneExtent);


        return placementOptions.ToArray();
    }
    
    public static bool WaterCheck(Vector3 pos) {
        // Returns true on the first hit whose transform has a HazardTrait, and false when nothing
        // is hit.
        RaycastHit2D[] hits = Physics2D.RaycastAll(new Vector3(pos.x, pos.y, Camera.main.transform.position.z), Vector3.forward, 50);
        bool result = false;
        for (int i = 0; i < hits.Length; i++) {
            HazardTrait haz = hits[i].transform.GetComponent<HazardTrait>();
            if (haz != null) {
                result = true;
                break;
            }
        }

        return result;
    }
    #endregion
    #region Children Instances

    /// <summary>
    /// Passed to Setup; by default generation stays enabled and cleanup on finish is on.
    /// </summary>
    public class ComponentConfig {
		public bool disableGeneration;
		public bool cleanupOnFinish = true;
		
		public readonly LevelRow curRow;

		public ComponentConfig(bool _disableGeneration = false, bool _cleanupOnFinish = true){
			disableGeneration = _disableGeneration;
			cleanupOnFinish = _cleanupOnFinish;
		}
	}

	[System.Serializable]
    public struct ModifieableStat
    {
		[SerializeField, HideInInspector] bool _toggle;
		public enum GenerationType { Manual, Automatic}
		[SerializeField] private int originalValue;
		[SerializeField] private GenerationType type;
		[SerializeField] private DistanceModifier[] distanceModifiers;
        [Tooltip("The meter rate at which the stat increments from it's starting point."), SerializeField]int incrementRate;
        [Tooltip("The amount added to the stat at each increment point."), SerializeField]int incrementValue;
        [Tooltip("Does the incrementing change behaviour at a certain point."), SerializeField]bool peakActive;
		[Tooltip("The number of increments that take place before peaking."),SerializeField]int peakValue;
		[Tooltip("If active, the increment will reverse downwards after clearing the peak value"), SerializeField]bool peakDecline;

		public int OriginalValue  {
			get {
				return originalValue;
			}
		}
		
		
		/// <summary>
		/// Manual mode adds weightModifier for every modifier whose activationDistance exceeds
		/// dist. Example: original 10 with (50,+2) and (100,-3) at dist 70 gives 7. Automatic mode
		/// takes floor((|dist|-|activationDist|)/|incrementRate|) steps of incrementValue. Example:
		/// 250, 50 and 40 give 5 steps; at +3 that is 10+15=25.
		/// </summary>
		public int CalculatedValue(float activationDist, float dist){
			int value = originalValue;
			if(type == GenerationType.Manual){
				if((distanceModifiers.Length) > 0){
					for(int i = 0; i < distanceModifiers.Length; i ++){
						if(distanceModifiers[i].activationDistance > dist)
						value += distanceModifiers[i].weightModifier;
					}
				}
			} else {
				float difFromStart = Mathf.Abs(dist) - Mathf.Abs(activationDist);
				float interval = Mathf.Abs(incrementRate);
				int maxIncrements = Mathf.Abs(peakValue);
				int incrementCount=0;
				int sign = 1;
			
				incrementCount = Mathf.FloorToInt(difFromStart/interval);

				// Without a peak, the step count is unbounded and goes negative before the
				// activation distance. With a peak of 4 and no decline, steps clamp to 0..4, so
				// the example gives 22.
				if (peakActive) {
					if(peakDecline){ 
						// With decline, steps past the peak fold back. With peak 4, 5 steps become
						// -3 with sign -1, giving 10+9=19; 6 steps give 16 and 8 give 10.
						if(incrementCount > maxIncrements){
							incrementCount -= maxIncrements * 2;
							sign = -1;
						}
					} else {
						incrementCount = Mathf.Clamp(incrementCount, 0, maxIncrements);
					}
				}
				value = value + (incrementCount*incrementValue*sign);
				
			}
			
			return value;
		}
	}

	/// <summary>
	/// Float copy of ModifieableStat with the same manual and automatic rules; the integer
	/// weightModifier values are added to a float.
	/// </summary>
	[System.Serializable]
	public struct ModifieableStatF
    {
		[SerializeField, HideInInspector] bool _toggle;
		public enum GenerationType { Manual, Automatic}
		[SerializeField] private float originalValue;
		[SerializeField] private GenerationType type;
		[SerializeField] private DistanceModifier[] distanceModifiers;
        [Tooltip("The meter rate at which the stat increments from it's starting point."), SerializeField]int incrementRate;
        [Tooltip("The amount added to the stat at each increment point."), SerializeField]float incrementValue;
        [Tooltip("Does the incrementing change behaviour at a certain point."), SerializeField]bool peakActive;
		[Tooltip("The number of increments that take place before peaking."),SerializeField]int peakValue;
		[Tooltip("If active, the increment will reverse downwards after clearing the peak value"), SerializeField]bool peakDecline;

		public float OriginalValue  {
			get {
				return originalValue;
			}
		}
		
		
		public float CalculatedValue(float activationDist, float dist){
			float value = originalValue;
			if(type == GenerationType.Manual){
				if((distanceModifiers.Length) > 0){
					for(int i = 0; i < distanceModifiers.Length; i ++){
						if(distanceModifiers[i].activationDistance > dist)
						value += distanceModifiers[i].weightModifier;
					}
				}
			} else {
				float difFromStart = Mathf.Abs(dist) - Mathf.Abs(activationDist);
				float interval = Mathf.Abs(incrementRate);
				int maxIncrements = Mathf.Abs(peakValue);
				int incrementCount=0;
				int sign = 1;
				
				incrementCount = Mathf.FloorToInt(difFromStart/interval);
				
				if (peakActive) {
					if(peakDecline){ 
						if(incrementCount > maxIncrements){
							incrementCount -= maxIncrements * 2;
							sign = -1;
						}
					} else {
						incrementCount = Mathf.Clamp(incrementCount, 0, maxIncrements);
					}
				}
				value = value + (incrementCount*incrementValue*sign);
				
			}
			
			return value;
		}
	}
    
	/// <summary>
	/// One manual threshold: weightModifier applies while activationDistance exceeds the distance
	/// passed in.
	/// </summary>
	[System.Serializable]
	struct DistanceModifier {
		public float activationDistance;
		public int weightModifier;
	}
	
	/// <summary>
	/// Stat set evaluated against the player's DistanceFallen using this set's own
	/// activationDistance; it is the base for the per-biome overrides.
	/// </summary>
	[System.Serializable]
	public class GenerationStats {
		public string Name;
		
		[SerializeField] protected float activationDistance = 0;
		[SerializeField] protected ModifieableStat activationCooldown;
		[SerializeField] protected int activationVariance;
		[SerializeField] protected ModifieableStat activationWeight;
		
		public float ActivationDistance{
			get{
				return activationDistance;
			}
		}	
		
		public int ActivationCooldown(BaseLevelManager _level) {
			return activationCooldown.CalculatedValue(activationDistance,_level.Player.DistanceFallen);
		}

		public int ActivationVariance {
			get  {
				return activationVariance;
			}
		}
	
		public int ActivationWeight(BaseLevelManager _level) {
			return activationWeight.CalculatedValue(activationDistance,_level.Player.DistanceFallen);
		}
	}
	
	/// <summary>
	/// Adds the biome that the component's activation properties compare against the level's
	/// current biome type.
	/// </summary>
	[System.Serializable]
	public class BiomeOverrides : GenerationStats {
		[SerializeField] BiomeType overridingBiome;
		
		public BiomeType OverridingBiome {
			get {
				return overridingBiome;
			}
		}
	}
    #endregion
}

/*
 * Holds one biome's settings and drives cavern generation while that biome is active. Init must
 * run first: it stores the level manager and passes it to the nested generation values and to the
 * layout, enemy generator, obstacle, event and hazard components, since nearly every member here
 * reads that level. The level calls SetBiome to apply the biome's lanes, camera state, sprites,
 * borders and post effects, and CleanupBiome to switch its objects off again. During generation
 * the Available lists filter each component list, weighted random pickers choose the next element,
 * and placement cooldowns scale with the player's fallen distance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable] 
public class Biome: MonoBehaviour {
	//Generation Values Vars
	[System.Serializable]
	public class BiomeGenerationValues {
		/// <summary>
		/// Spacing rules for placed enemies, obstacles, events and hazards. Set by Init; every
		/// cooldown property reads level, so reading one before Init throws a
		/// NullReferenceException.
		/// </summary>
		private BaseLevelManager level;
		/// <summary>
		/// SetBiome applies this to the main camera's background.
		/// </summary>
		public Color backgroundColor;

		/// <summary>
		/// Each stat pair below is a base gap and the half-width of its random spread; both are
		/// evaluated with 0 and a fallen distance scaled by a level frequency.
		/// </summary>
		[SerializeField]
		private BaseCavernGeneratorComponent.ModifieableStat enemyPlacementBuffer;
		[SerializeField]
		private BaseCavernGeneratorComponent.ModifieableStat enemyPlacementBufferVariance;

		[SerializeField]
		private BaseCavernGeneratorComponent.ModifieableStat obstaclePlacementBuffer;
		[SerializeField] 
		private BaseCavernGeneratorComponent.ModifieableStat obstaclePlacementBufferVariance;

		[SerializeField]
		private BaseCavernGeneratorComponent.ModifieableStat eventPlacementBuffer;
		[SerializeField]
		private BaseCavernGeneratorComponent.ModifieableStat eventPlacementBufferVariance;

		[SerializeField] 
		private BaseCavernGeneratorComponent.ModifieableStat hazardPlacementBuffer;
		[SerializeField] 
		private BaseCavernGeneratorComponent.ModifieableStat hazardPlacementBufferVariance;

		public void Init(BaseLevelManager _level){
			this.level = _level;
		}

		/// <summary>
		/// Base buffer plus a uniform integer offset in [-v, v]. Unity's integer Random.Range
		/// excludes its maximum, hence the +1: with v = 2 the offset is one of -2 to 2, so a base
		/// of 10 gives 8 to 12. The value is re-rolled on every read, so read it once per placement
		/// decision.
		/// </summary>
		public int EnemyPlacementCooldown {
			get {
				float formulaVar = (level.Player.DistanceFallen * level.blackHoleEnemyFreq);
				int val = enemyPlacementBuffer.CalculatedValue(0, formulaVar);
				val += UnityEngine.Random.Range(-enemyPlacementBufferVariance.CalculatedValue(0, formulaVar), enemyPlacementBufferVariance.CalculatedValue(0, formulaVar)+1);
				return val;
				}
			}

		/// <summary>
		/// Same scheme as the enemy cooldown, with the distance multiplied by the level's hazard
		/// frequency.
		/// </summary>
		public int ObstaclePlacementCooldown {
			get{
				float formulaVar = (level.Player.DistanceFallen * level.blackHoleHazardFreq);
				int val = obstaclePlacementBuffer.CalculatedValue(0, formulaVar);
				val += UnityEngine.Random.Range(-obstaclePlacementBufferVariance.CalculatedValue(0, formulaVar), obstaclePlacementBufferVariance.CalculatedValue(0, formulaVar)+1);
				return val;
				}
			}

		/// <summary>
		/// Same scheme, with the distance multiplied by the event frequency.
		/// </summary>
		public int EventPlacementCooldown {
			get{
				float formulaVar = (level.Player.DistanceFallen * level.blackHoleEventFreq);
				int val = eventPlacementBuffer.CalculatedValue(0, formulaVar);
				val += UnityEngine.Random.Range(-eventPlacementBufferVariance.CalculatedValue(0, formulaVar), eventPlacementBufferVariance.CalculatedValue(0, formulaVar)+1);
				return val;
				}
			}

		/// <summary>
		/// Same scheme with the hazard frequency; UpdateHazards reads it from the level's current
		/// biome when it reschedules a hazard.
		/// </summary>
		public int HazardPlacementCooldown {
			get{
				float formulaVar = (level.Player.DistanceFallen * level.blackHoleHazardFreq);
				int val = hazardPlacementBuffer.CalculatedValue(0, formulaVar);
				val += UnityEngine.Random.Range(-hazardPlacementBufferVariance.CalculatedValue(0, formulaVar), hazardPlacementBufferVariance.CalculatedValue(0, formulaVar)+1);
				return val;
				}
			}
		}

	//Tileset Vars
	[System.Serializable]
	public class Tileset {
		//Walls - Center
		[SerializeField]
		public List<Sprite> wallCenter;
		[SerializeField]
		public List<Sprite> wallLeft;
		[SerializeField]
		public List<Sprite> wallRight;
		[SerializeField]
		public List<Sprite> wallTop;
		[SerializeField]
		public List<Sprite> wallBottom;

		//Walls - Corner
		[SerializeField]
		public List<Sprite> wallTopLeftInt;
		[SerializeField]
		public List<Sprite> wallTopRightInt;
		[SerializeField]
		public List<Sprite> wallBottomLeftInt;
		[SerializeField]
		public List<Sprite> wallBottomRightInt;
		[SerializeField]
		public List<Sprite> wallTopLeftExt;
		[SerializeField]
		public List<Sprite> wallTopRightExt;
		[SerializeField]
		public List<Sprite> wallBottomLeftExt;
		[SerializeField]
		public List<Sprite> wallBottomRightExt;

		//Walls - Border
		[SerializeField]
		public List<Sprite> wallBorderInt;
		[SerializeField]
		public List<Sprite> wallBorderExt;

		//Walls - Background
		[SerializeField]
		public List<Sprite> wallBGStatic;
		/// <summary>
		/// SetBiome reads only the first entry of wallBGStatic, wallBGDynamic and wallCenter, so a
		/// biome that gets activated needs at least one sprite in each.
		/// </summary>
		[SerializeField]
		public List<Sprite> wallBGDynamic;

		//Wall - Decoration
		[SerializeField]
		public List<CavernGarnish> biomeDecorationSmall;
		[SerializeField]
		public List<CavernGarnish> biomeDecorationMedium;
		[SerializeField]
		public List<CavernGarnish> biomeDecorationLarge;
	}

	//Vars
	private BaseLevelManager level;

	public BiomeType biomeType;
	public bool darkBiome;
	/// <summary>
	/// SetBiome flips the camera when this is true and the camera is not flipped, and flips it back
	/// when this is false and the camera is flipped.
	/// </summary>
	public bool gravityBiome;

	[SerializeField]
	private BiomeGenerationValues generationValues;

	/// <summary>
	/// Optional hazard that lasts the whole biome: set up on the latest wall row by SetBiome,
	/// cleaned up by CleanupBiome, and its type reported by PermanentHazardType.
	/// </summary>
	[SerializeField]
	private CavernHazard_PermanentHazard biomeHazard;

	/// <summary>
	/// Component lists kept in inspector order; the Available properties filter them and the
	/// pickers weight them by ActivationWeight.
	/// </summary>
	[SerializeField]
	private List<CavernLayout> potentialLayoutTypes;
	[SerializeField]
	private List<CavernEnemyGenerator> enemyGenerators;
	[SerializeField]
	private List<CavernEvent> potentialEventTypes;
	[SerializeField]
	private List<CavernHazard> potentialEventHazardsTypes;
	[SerializeField]
	private List<CavernObstacle> potentialObstacleTypes;

	[SerializeField]
	private Tileset biomeTileset;
	/// <summary>
	/// Optional; SetBiome switches it on and CleanupBiome switches it off.
	/// </summary>
	[SerializeField]
	private GameObject biomeParticles;
	[SerializeField]
	private GameObject frontObject;

	/// <summary>
	/// When set, SetBiome rerolls level.totalLanes between rowMin and rowMax, except on the first
	/// initialisation.
	/// </summary>
	public bool laneRequirement;
	public int rowMin = 7;
	public int rowMax = 12;
	/// <summary>
	/// When set, SetBiome marks the camera for space sizing and hands it cameraSizeValue.
	/// </summary>
	public bool cameraSizeRequirement;
	public float cameraSizeValue = 50.0f;

	/// <summary>
	/// The masking shader is used only for Loki_Station borders; every other biome gets the default
	/// shader.
	/// </summary>
	[SerializeField]
	private Shader borderDefaultShader;
	[SerializeField]
	private Shader borderMaskingShader;

	/// <summary>
	/// Switched on by SetBiome and off by CleanupBiome.
	/// </summary>
	public GameObject[] biomeObjects;

	/// <summary>
	/// Keyed by hazard name and shared by all Biome instances; each Biome's Awake replaces it with
	/// a new empty dictionary, dropping earlier entries.
	/// </summary>
	public static Dictionary<string, float> biomeHazardCooldowns;

	/// <summary>
	/// Scaled-distance threshold for the next hazard; it starts at 0, so the first pick waits until
	/// the scaled distance is below zero.
	/// </summary>
	private float biomeHazardCounter = 0;
	/// <summary>
	/// Init sets this to the event manager's default hazard; UpdateHazards overwrites it on each
	/// trigger, with null when nothing is picked.
	/// </summary>
	private CavernHazard curBiomeHazard;

	public BiomeType BiomeType{
		get{
			return this.biomeType;
		}
	}

	public Tileset BiomeTileset{
		get{
			return this.biomeTileset;
		}
	}

	public BiomeGenerationValues GenerationValues{
		get{
			return this.generationValues;
		}
	}

	public GameObject BiomeParticles{
		get{
			return this.biomeParticles;
		}
	}

	public GameObject FrontObject{
		get{
			return this.frontObject;
		}
	}

	/// <summary>
	/// Falls back to Normal when no permanent hazard is assigned.
	/// </summary>
	public BiomeHazardType PermanentHazardType{
		get{ 
			if(this.biomeHazard != null){
				return biomeHazard.HazardType;
			}
			return BiomeHazardType.Normal;
		}
	}
	public CavernHazard CurBiomeHazard{
		get{
			return this.curBiomeHazard;
		}
	}
	public List<CavernHazard> PotentialHazards{
		get{
			return this.potentialEventHazardsTypes;
		}
	}
	/// <summary>
	/// Builds a new list on each read, keeping inspector order and only the entries whose Available
	/// is true; the other Available properties work the same way.
	/// </summary>
	public List<CavernHazard> AvailableHazards{
		get{
			List<CavernHazard> genHazards = new List<CavernHazard>();
			for(int i = 0; i < potentialEventHazardsTypes.Count; i++){
				if(potentialEventHazardsTypes[i].Available){
					genHazards.Add(potentialEventHazardsTypes[i]);
				}
			}
			return genHazards;
		}
	}

	/// <summary>
	/// Called with a row. It fires when the scaled distance is below biomeHazardCounter and picks
	/// among available hazards by weight. After a pick the counter moves to the scaled distance
	/// minus the current biome's placement cooldown and the hazard's ActivationCooldown: at -100
	/// with cooldowns 20 and 5 it becomes -125, and nothing fires again until the scaled distance
	/// drops under that. With no pick the counter stays, so the next call tries again.
	/// </summary>
	public void UpdateHazards(LevelRow row){
		if(this.level.Player.DistanceFallen * level.blackHoleHazardFreq < this.biomeHazardCounter){
			this.curBiomeHazard = RandomlyPickCavernElement(this.AvailableHazards);

			if(curBiomeHazard != null){
			//Reset the counter and place the hazard
			this.biomeHazardCounter = this.level.Player.DistanceFallen * level.blackHoleHazardFreq  
					- this.level.CurrentBiome.GenerationValues.HazardPlacementCooldown - this.curBiomeHazard.ActivationCooldown;
			// Records the hazard's activation cooldown under its name before the hazard is set up
			// on the given row.
			biomeHazardCooldowns[curBiomeHazard.name] = curBiomeHazard.ActivationCooldown;
			this.curBiomeHazard.Setup(row, new BaseCavernGeneratorComponent.ComponentConfig(true, true));
			
			if(!biomeHazardCooldowns.ContainsKey(curBiomeHazard.name)){
				biomeHazardCooldowns.Add(curBiomeHazard.name, 0);
			}

			}
		}
	}

	public List<CavernLayout> PotentialLayoutTypes{
		get{
			return this.potentialLayoutTypes;
		}
	}
	public List<CavernLayout> AvailableLayouts{
		get{
			List<CavernLayout> genLayouts = new List<CavernLayout>();
			foreach(CavernLayout layout in potentialLayoutTypes){
				if(layout.Available){
					genLayouts.Add(layout);
				}
			}
			return genLayouts;
		}
	}
	/// <summary>
	/// Weighted pick that leaves the layout currently in use out of both the total and the walk.
	/// newRand runs from 1 to the total: with other weights 2 and 3 it is 1 to 5, where 1 or 2
	/// picks the first and 3 to 5 the second. If no other layout carries weight, nothing matches
	/// and the layout manager's default layout is returned.
	/// </summary>
	public CavernLayout RandomlyPickLayout(bool filtered = true){
		List<CavernLayout> genLayouts = AvailableLayouts;
		
		CavernLayout pickedLayout = level.layoutManager.DefaultLayout;
		int totalWeight = 0;

		//Add all possible weight
		foreach(CavernLayout layout in genLayouts){
			if(layout != this.level.layoutManager.CurrentLayout){
				totalWeight += layout.ActivationWeight;
			}
		}

		int newRand = UnityEngine.Random.Range(1, totalWeight+1);
		int weightsChecked = 0;

		//Iterate through the obstacles, x += weight each iteration
		//If the obstacle has the max weight, it will likely be picked
		//However if its weight is high too, there is still a chance the other obstacles get checked
		foreach(CavernLayout layout in genLayouts){
			if(layout != this.level.layoutManager.CurrentLayout){
				weightsChecked += layout.ActivationWeight;
				if(weightsChecked >= newRand){			
					pickedLayout = layout;
					break;
				}
			}
		}
		return pickedLayout;
	}

	public List<CavernEnemyGenerator> EnemyGenerators{
		get{
			return this.enemyGenerators;
		}
	}
	/// <summary>
	/// Null entries are skipped. A generator also needs an entry for its enemy type in the enemy
	/// manager's ActivationCooldowns and a scaled fallen distance below that entry; types without
	/// an entry are never offered.
	/// </summary>
	public List<CavernEnemyGenerator> AvailableEnemyGenerators{
		get{
			List<CavernEnemyGenerator> genGenerators = new List<CavernEnemyGenerator>();
			for(int i = 0; i < enemyGenerators.Count; i++){
				if(enemyGenerators[i] == null) {
					continue;
					}
				if(enemyGenerators[i].Available && level.enemyManager.ActivationCooldowns.ContainsKey(enemyGenerators[i].EnemyPrefab.EnemyType) && 
				level.Player.DistanceFallen * level.blackHoleEnemyFreq < level.enemyManager.ActivationCooldowns[enemyGenerators[i].EnemyPrefab.EnemyType]){
					genGenerators.Add(enemyGenerators[i]);
				}
			}
			return genGenerators;
		}
	}

	public List<CavernEvent> PotentialEventTypes{
		get{
			return this.potentialEventTypes;
		}
	}
	public List<CavernEvent> AvailableEvents{
		get{
			List<CavernEvent> genEvents = new List<CavernEvent>();
			for(int i = 0; i < potentialEventTypes.Count; i++){
				if(potentialEventTypes[i].Available){
					genEvents.Add(potentialEventTypes[i]);
				}
			}
			return genEvents;
		}
	}
	/// <summary>
	/// With filtered false it draws from every potential event regardless of availability. newRand
	/// runs from 0 to the total inclusive: with weights 3 and 1, values 0 to 3 choose the first and
	/// 4 the second. Since newRand never exceeds the total, the last element always matches, so the
	/// default event comes back only for an empty list.
	/// </summary>
	public CavernEvent RandomlyPickEvent(bool filtered = true){
		List<CavernEvent> genEvents = new List<CavernEvent>();
		if(filtered){
			genEvents = AvailableEvents;
		} else {
			genEvents = potentialEventTypes;
		}
		CavernEvent pickedEvent = this.level.eventManager.DefaultEvent;
		int totalWeight = 0;

		//Add all possible weight
		foreach(CavernEvent ev in genEvents){
			totalWeight += ev.ActivationWeight;
		}

		int newRand = UnityEngine.Random.Range(0, totalWeight+1);
		int weightsChecked = 0;

		//Iterate through the obstacles, x += weight each iteration
		//If the obstacle has the max weight, it will likely be picked
		//However if its weight is high too, there is still a chance the other obstacles get checked
		foreach(CavernEvent ev in genEvents){
			weightsChecked += ev.ActivationWeight;
			if(weightsChecked >= newRand){			
				pickedEvent = ev;
				break;
			}
		}
		return pickedEvent;
	}

	//A bit different
	public static T RandomlyPickCavernElement<T>(List<T> _searchList) where T: BaseCavernGeneratorComponent{ //Super duper generic
		T pickedElement = null;
		int totalWeight = 0;

		//Add all possible weight
		foreach(T element in _searchList){
			if(!element.Available){continue;}
			totalWeight += element.ActivationWeight;
		}

		int newRand = UnityEngine.Random.Range(0, totalWeight+1);
		int weightsChecked = 0;

		//Iterate through the obstacles, x += weight each iteration
		//If the obstacle has the max weight, it will likely be picked
		//However if its weight is high too, there is still a chance the other obstacles get checked
		foreach(T element in _searchList){
			if(!element.Available){continue;}
			weightsChecked += element.ActivationWeight;
			if(weightsChecked >= newRand){			
				pickedElement = element;
				break;
			}
		}
		return pickedElement;
	}

	public List<CavernObstacle> PotentialObstacleTypes{
		get{
			return this.potentialObstacleTypes;
		}
	}

	public List<CavernObstacle> AvailableObstacles{
		get{
			List<CavernObstacle> genObstacles = new List<CavernObstacle>();
			foreach(CavernObstacle obstacle in potentialObstacleTypes){
				if(obstacle.Available){
					genObstacles.Add(obstacle);
				}
			}
			return genObstacles;
		}
	}

	/// <summary>
	/// Same draw as RandomlyPickEvent, but an empty list yields null, so callers must handle
	/// getting no obstacle.
	/// </summary>
	public CavernObstacle RandomlyPickObstacle(bool filtered = true){
		List<CavernObstacle> genObstacles = new List<CavernObstacle>();
		if(filtered){
			genObstacles = AvailableObstacles;
		} else {
			genObstacles = potentialObstacleTypes;
		}
		CavernObstacle pickedObstacle = null;
		int totalWeight = 0;

		//Add all possible weight
		foreach(CavernObstacle obstacle in genObstacles){
			totalWeight += obstacle.ActivationWeight;
		}

		int newRand = UnityEngine.Random.Range(0, totalWeight+1);
		int weightsChecked = 0;

		//Iterate through the obstacles, x += weight each iteration
		//If the obstacle has the max weight, it will likely be picked
		//However if its weight is high too, there is still a chance the other obstacles get checked
		foreach(CavernObstacle obstacle in genObstacles){
			weightsChecked += obstacle.ActivationWeight;
			if(weightsChecked >= newRand){			
				pickedObstacle = obstacle;
				break;
			}
		}
		return pickedObstacle;
	}

	void Awake(){
		biomeHazardCooldowns = new Dictionary<string, float>();
	}

	

	//This is done to prevent component weirdness
	//As components are prefabs that are instantiated in the biome objects
	//The initialized level isn't unique, so we can just share it
	public void Init(BaseLevelManager _level){
		// The early return makes repeated calls do nothing, so the first level manager passed in
		// stays for the life of this biome.
		if(this.level != null){return;}
		this.level = _level;
		
		// Must come before any cooldown read, since the generation values keep their own reference
		// to the level.
		generationValues.Init(level);

		if(biomeHazard != null){
			biomeHazard.Init(this.level);
		}

		if(this.potentialLayoutTypes.Count > 0){
			for(int i = 0; i < this.potentialLayoutTypes.Count; i++){
				this.potentialLayoutTypes[i].Init(this.level);
			}
		}

		if(this.enemyGenerators.Count > 0){
			for(int i = 0; i < this.enemyGenerators.Count; i++){
				this.enemyGenerators[i].Init(this.level);
			}
		}

		if(this.potentialObstacleTypes.Count > 0){
			for(int i = 0; i < this.potentialObstacleTypes.Count; i++){
				this.potentialObstacleTypes[i].Init(this.level);
			}
		}

		if(this.potentialEventTypes.Count > 0){
			for(int i = 0; i < this.potentialEventTypes.Count; i++){
				this.potentialEventTypes[i].Init(this.level);
			}
		}

		if(this.potentialEventHazardsTypes.Count > 0){
			for(int i = 0; i < this.potentialEventHazardsTypes.Count; i++){
				this.potentialEventHazardsTypes[i].Init(this.level);
			}
		}

		// Serves as the current hazard until UpdateHazards picks one.
		this.curBiomeHazard = level.eventManager.DefaultHazard;
	}

	/// <summary>
	/// Activates this biome on the level. Lanes are rerolled before the permanent hazard is set up,
	/// the portal pair is linked before biomeObjects are switched on, and the tileset sprites are
	/// swapped before active rows are re-rendered and given their collision setting. firstInit
	/// keeps the current lane count.
	/// </summary>
	public void SetBiome(bool firstInit = false, bool previousSpace = false){

		if(laneRequirement && !firstInit){
			level.totalLanes = UtilityManager.rand.Next(rowMin, rowMax);//set the lanes
		}

		//Toggles Particles
		if(biomeParticles){ biomeParticles.SetActive(true); }

		//Centauri
		if(frontObject){frontObject.SetActive(true); }

		//Hazard Placement
		if(biomeHazard != null){
			// Placed on the layout manager's latest wall row.
			biomeHazard.Setup(this.level.layoutManager.LatestWall, new BaseCavernGeneratorComponent.ComponentConfig(true, true));
		}

		//Gravity for Loki
		if(gravityBiome && !LevelCameraScript.instance.IsFlipped){
			// The call toggles the flip, so it is made only when the current state differs from
			// what gravityBiome asks for.
			LevelCameraScript.instance.TriggerCameraFlip(true, false);
		}
		else if(!gravityBiome && LevelCameraScript.instance.IsFlipped){
			LevelCameraScript.instance.TriggerCameraFlip(true, false);
		}

		//Loki
		if(cameraSizeRequirement) {
		    UtilityManager.GetCamera().spaceBiomeSize = true; 
		    UtilityManager.GetCamera().cameraResizeValue = cameraSizeValue;
		}

		//Deep water
		if(this.biomeType != BiomeType.Calypso_Deep && UtilityManager.GetPlayer().SpeedMod_InWater){
			// Leaving for any biome other than Calypso_Deep while the player still has the water
			// speed modifier ends the water effect.
			UtilityManager.GetPlayer().OnWaterExit(BiomeHazardType.Water);//lazy, but should fix the issue
		}

		//Special cases for Space Biome
		bool hasCollisions = true;
		if(this.biomeType == BiomeType.Loki_Space){
			hasCollisions = false;
			UtilityManager.GetCamera().centerOnLanes = true;
		    UtilityManager.GetCamera().spaceBiomeSize = true; 

			LevelRow curRow = UtilityManager.GetLevel().layoutManager.LatestWall;

			// biomeObjects needs at least two entries here; the pair is linked on the latest wall
			// row only when both carry a PortalTrait, with the first as master.
			PortalTrait p1 = this.biomeObjects[0].GetComponent<PortalTrait>();
			PortalTrait p2 = this.biomeObjects[1].GetComponent<PortalTrait>();

			if(p1 != null && p2 != null){
				p1.OverlayInit(curRow, true, p2); //is master
				p2.OverlayInit(curRow, false, p1);
			}
		} else {
			UtilityManager.GetCamera().centerOnLanes = false;
		    UtilityManager.GetCamera().spaceBiomeSize = false; 
		}

		for(int i = 0; i < biomeObjects.Length; i++)
			biomeObjects[i].SetActive(true);


		//Reset enemy timers for score possibilities
		level.enemyManager.ResetEnemies();

		// Comes from the generation values, not from ReturnBiomeColor.
		UnityEngine.Camera.main.backgroundColor = generationValues.backgroundColor;

		//Sprite Swaps
		level.layoutManager.staticBackground.GetComponent<SpriteRenderer>().sprite = biomeTileset.wallBGStatic[0];

		// Every pooled wall background gets the first dynamic background sprite, so objects
		// already in the pool switch too.
		for(int i = 0; i < level.layoutManager.WallBackgroundsPool.Count; i++){
			level.layoutManager.WallBackgroundsPool[i].GetComponent<SpriteRenderer>().sprite = biomeTileset.wallBGDynamic[0];
		}
		for(int i = 0; i < level.layoutManager.WallGarnishPool.Count; i++){
			level.layoutManager.WallGarnishPool[i].Refresh(this);
		}

		// Re-rendering each active row's previous row with its own neighbours redraws it with the
		// new tileset; each active row then takes this biome's collision setting.
		foreach(LevelRow row in level.layoutManager.ActiveWall){
			if(row.PreviousRow != null){
				//only do for one row
				row.PreviousRow.Render(row.PreviousRow.PreviousRow, row, true);
			}
			
			row.SetCollisions(hasCollisions);
		}


		//All special cases for borders
		if(biomeType == BiomeType.Loki_Station){//show the background behind
			
			// Borders get the centre wall sprite with the masking shader on the FarBG layer at
			// zero alpha. Passing true to GetComponentsInChildren also reaches inactive child
			// renderers, so borders switched off now are updated too.
			for(int i = 0; i < level.LeftBorderPool.Length; i++){
				SpriteRenderer[] sprites = level.LeftBorderPool[i].GetComponentsInChildren<SpriteRenderer>(true);
				foreach(SpriteRenderer s in sprites){
					s.sprite = biomeTileset.wallCenter[0];
					s.material.shader = borderMaskingShader;
					s.sortingLayerName = "FarBG";
					s.color = new Color(1,1,1,0);
					
				}
			}

			for(int i = 0; i < level.RightBorderPool.Length; i++){
				SpriteRenderer[] sprites = level.RightBorderPool[i].GetComponentsInChildren<SpriteRenderer>(true);
				foreach(SpriteRenderer s in sprites){
					s.sprite = biomeTileset.wallCenter[0];
					s.material.shader = borderMaskingShader;
					s.sortingLayerName = "FarBG";
					s.color = new Color(1,1,1,0);
				}
			}

		} else {
			// Every other biome restores the default shader, the Wall layer and full opacity,
			// undoing a previous Loki_Station setup.
			for(int i = 0; i < level.LeftBorderPool.Length; i++){
				SpriteRenderer[] sprites = level.LeftBorderPool[i].GetComponentsInChildren<SpriteRenderer>(true);
				foreach(SpriteRenderer s in sprites){
					s.sprite = biomeTileset.wallCenter[0];
					s.material.shader = borderDefaultShader;
					s.sortingLayerName = "Wall";
					s.color = new Color(1,1,1,1);
				}
			}

			for(int i = 0; i < level.RightBorderPool.Length; i++){
				SpriteRenderer[] sprites = level.RightBorderPool[i].GetComponentsInChildren<SpriteRenderer>(true);
				foreach(SpriteRenderer s in sprites){
					s.sprite = biomeTileset.wallCenter[0];
					s.material.shader = borderDefaultShader;
					s.sortingLayerName = "Wall";
					s.color = new Color(1,1,1,1);
				}
			}
		}




		// Post effects change only when VFX are enabled; otherwise the camera keeps its previous
		// settings. Any type without its own case gets zero brightness, contrast and vignette with
		// blend and photo filter off.
		if(SettingButtons.VFXEnabled){
			switch(biomeType){
				default:
					level.MainCamera.colorful_brightness.brightness = 0;

					level.MainCamera.colorful_brightness.contrast = 0;
					level.MainCamera.colorful_vignette.darkness = 0;

					level.MainCamera.colorful_blend.enabled = false;
					level.MainCamera.colorful_photofilter.enabled = false;
					break;
				case BiomeType.Centauri_Crag:
					level.MainCamera.colorful_brightness.brightness = 50;

					level.MainCamera.colorful_brightness.contrast = -5;
					level.MainCamera.colorful_vignette.darkness = 30;

					level.MainCamera.colorful_blend.enabled = false;
					level.MainCamera.colorful_photofilter.enabled = false;
					break;
				case BiomeType.Centauri_Lava:
					level.MainCamera.colorful_brightness.brightness = 70;

					level.MainCamera.colorful_brightness.contrast = 10;
					level.MainCamera.colorful_vignette.darkness = 25;

					level.MainCamera.colorful_blend.enabled = true;
					level.MainCamera.colorful_photofilter.enabled = false;
					break;
				case BiomeType.Centauri_Spider:
					level.MainCamera.colorful_brightness.brightness = -20;

					level.MainCamera.colorful_brightness.contrast = 0;
					level.MainCamera.colorful_vignette.darkness = 40;

					level.MainCamera.colorful_blend.enabled = false;
					level.MainCamera.colorful_photofilter.enabled = true;
					break;
				case BiomeType.Calypso_Sand:
					level.MainCamera.colorful_brightness.brightness = 50;

					level.MainCamera.colorful_brightness.contrast = 0;
					level.MainCamera.colorful_vignette.darkness = 30;

					level.MainCamera.colorful_blend.enabled = false;
					level.MainCamera.colorful_photofilter.enabled = true;
					break;
				case BiomeType.Calypso_Reef:
					level.MainCamera.colorful_brightness.brightness = 30;

					level.MainCamera.colorful_brightness.contrast = -10;
					level.MainCamera.colorful_vignette.darkness = 40;

					level.MainCamera.colorful_blend.enabled = false;
					
					level.MainCamera.colorful_photofilter.enabled = true;
					break;
				case BiomeType.Calypso_Deep:
					level.MainCamera.colorful_brightness.brightness = -10;

					level.MainCamera.colorful_brightness.contrast = -10;
					level.MainCamera.colorful_vignette.darkness = 50;

					level.MainCamera.colorful_blend.enabled = true;
					level.MainCamera.colorful_photofilter.enabled = false;
					break;
				case BiomeType.Loki_Crater:

					level.MainCamera.colorful_brightness.brightness = 0;

					level.MainCamera.colorful_brightness.contrast = 0;
					level.MainCamera.colorful_vignette.darkness = 0;

					level.MainCamera.colorful_blend.enabled = false;
					level.MainCamera.colorful_photofilter.enabled = false;
					break;
				case BiomeType.Loki_Space:
					level.MainCamera.colorful_brightness.brightness = -10;

					level.MainCamera.colorful_brightness.contrast = 00;
					level.MainCamera.colorful_vignette.darkness = 20;

					level.MainCamera.colorful_blend.enabled = true;
					level.MainCamera.colorful_photofilter.enabled = true;
					break;
				case BiomeType.Loki_Station:
					level.MainCamera.colorful_brightness.brightness = 15;

					level.MainCamera.colorful_brightness.contrast = 0;
					level.MainCamera.colorful_vignette.darkness = 30;

					level.MainCamera.colorful_blend.enabled = false;
					level.MainCamera.colorful_photofilter.enabled = true;
					break;
				case BiomeType.Boss:
					level.MainCamera.colorful_brightness.brightness = -20;

					level.MainCamera.colorful_brightness.contrast = 5;
					level.MainCamera.colorful_vignette.darkness = 40;

					level.MainCamera.colorful_blend.enabled = true;
					level.MainCamera.colorful_photofilter.enabled = true;
					break;
			}
		}

	}

	/// <summary>
	/// Static lookup that ignores the inspector background colour; types without a case, including
	/// Centauri_Crag, Loki_Space, Loki_Station and Boss, return the colour set first.
	/// </summary>
	public static Color ReturnBiomeColor(BiomeType type){
		Color32 biomeColor = new Color32(85, 2, 0, 255);
		switch(type){
			default:
				break;
			case BiomeType.Centauri_Lava:
				biomeColor = new Color32(18, 18, 18, 255);
				break;
			case BiomeType.Centauri_Spider:
				biomeColor = new Color32(34, 34, 52, 255);
				break;
			case BiomeType.Calypso_Sand:
				biomeColor = new Color32(135, 120, 70, 255);
				break;
			case BiomeType.Calypso_Reef:
				biomeColor = new Color32(35, 69, 53, 255);
				break;
			case BiomeType.Calypso_Deep:
				biomeColor = new Color32(3, 11, 25, 255);
				break;
			case BiomeType.Loki_Crater:
				biomeColor = new Color32(66, 65, 57, 255);
				break;
		}
		return biomeColor;
	}

	/// <summary>
	/// Reading this also writes the value to the main camera's brightness effect, because each
	/// return is an assignment, and it needs Init to have run. Types without a case, the Loki types
	/// and Boss among them, yield 0.
	/// </summary>
	public float BiomeBrightness {
		get{
			switch(biomeType){
				default:
					return level.MainCamera.colorful_brightness.brightness = 0;
				case BiomeType.Centauri_Crag:
					return level.MainCamera.colorful_brightness.brightness = 50;
				case BiomeType.Centauri_Lava:
					return level.MainCamera.colorful_brightness.brightness = 70;
				case BiomeType.Centauri_Spider:
					return level.MainCamera.colorful_brightness.brightness = -20;
				case BiomeType.Calypso_Sand:
					return level.MainCamera.colorful_brightness.brightness = 50;
				case BiomeType.Calypso_Reef:
					return level.MainCamera.colorful_brightness.brightness = 30;
				case BiomeType.Calypso_Deep:
					return level.MainCamera.colorful_brightness.brightness = -10;
			}
		}
	}

	/// <summary>
	/// Switches off the particles, front object and biome objects that SetBiome switched on, and
	/// cleans up the permanent hazard. Camera, border and sprite changes stay until the next
	/// biome's SetBiome replaces them.
	/// </summary>
	public void CleanupBiome(){
		//Toggles particles off
		if(this.biomeParticles != null){this.biomeParticles.SetActive(false);}
		if(frontObject != null){
			frontObject.SetActive(false);
		}
		if(biomeHazard != null){
			biomeHazard.Cleanup();
		}

		for(int i = 0; i < biomeObjects.Length; i++){biomeObjects[i].SetActive(false);}
	}
}

// The dive scenes, in their plainest form: the level manager with its managers and the planet's biomes, the
// player, the camera, and the prefabs the managers pool (row blocks, borders, ore, background, garnish).
// Lanes and rows are 4 units wide; walls are on layer 8.
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Play
{
	/// <summary>
	/// Builds each dive scene from code: the level manager and its managers, the biomes, player,
	/// camera and display, then hands the level to the enemy, event and boss builders. The Set,
	/// Stat, Layout and Resize helpers here are also the ones those builders use to fill private
	/// fields.
	/// </summary>
	public static class Dive
	{
		/// <summary>
		/// A layer index, not a mask: the wall columns take it as their layer, and the level
		/// manager gets the mask made from it.
		/// </summary>
		public const int WallLayer = 8;

		/// <summary>
		/// The rows follow the order of Planets, and each row's first biome becomes the dive's
		/// default. The boss builders test that default: Centauri_Crag brings the Spider Queen, and
		/// Calypso_Reef brings the Archon Eel.
		/// </summary>
		static readonly BiomeType[][] PlanetBiomes = {
			new BiomeType[] { BiomeType.Centauri_Crag, BiomeType.Centauri_Lava, BiomeType.Centauri_Spider },
			new BiomeType[] { BiomeType.Calypso_Reef, BiomeType.Calypso_Sand, BiomeType.Calypso_Deep },
			new BiomeType[] { BiomeType.Loki_Crater, BiomeType.Loki_Station, BiomeType.Loki_Space }
		};
		/// <summary>
		/// Gives the scene names, such as "AlphaCalypsoDive", and lines up by index with
		/// PlanetBiomes.
		/// </summary>
		static readonly string[] Planets = { "Centauri", "Calypso", "Loki" };

		public static void Register()
		{
			for (int p = 0; p < Planets.Length; p++) {
				// A per-iteration copy, so each scene delegate keeps its own index. A delegate
				// capturing p itself would see the loop's final value, 3, and index past the end
				// of PlanetBiomes.
				int planet = p;
				Engine.AddScene("Alpha" + Planets[p] + "Dive", delegate { Planet(planet); });
			}
			// All nine biomes in planet order, so the black hole dive's default biome is
			// Centauri_Crag. Its bosses still go to the black hole list, because the boss builders
			// test blackHoleDive first.
			List<BiomeType> all = new List<BiomeType>();
			foreach (BiomeType[] biomes in PlanetBiomes)
				all.AddRange(biomes);
			// The list is gathered once, at registration, and ToArray gives each build of the
			// scene a fresh array. The null song leaves the music without a clip.
			Engine.AddScene("AlphaBlackHoleDive", delegate { Build(all.ToArray(), null, true); });

			// These names match the Resources.Load calls in Build and its helpers.
			Engine.AddPrefab("Dive/Row Block", RowBlockPrefab);
			Engine.AddPrefab("Dive/Ore", OrePrefab);
			Engine.AddPrefab("Dive/Buddy Shot", BuddyShot);
			Engine.AddPrefab("Dive/Background", delegate { return Play.Build.Object("Background", null, typeof(SpriteRenderer)); });
			foreach (string size in new string[] { "small", "medium", "large" }) {
				string s = size;
				// Each delegate passes its own size name, and the name is also parsed as the
				// garnish size enum.
				Engine.AddPrefab("Dive/Garnish " + s, delegate { return Garnish(s); });
			}
			// The other builders register their prefabs here, before any scene is built. Their
			// Build methods, which load those prefabs, run only at the end of Build.
			DiveEvents.Register();
			Enemies.Register();
			Bosses.Register();
			LordLoki.Register();
			ArchonEel.Register();
		}

		// A planet's dive (0 Centauri, 1 Calypso, 2 Loki) with the planet's music.
		public static BaseLevelManager Planet(int planet)
		{
			// Planet 1 gives "song_planet2Default". An index outside 0 to 2 throws
			// IndexOutOfRangeException from the array.
			return Build(PlanetBiomes[planet], "song_planet" + (planet + 1) + "Default", false);
		}

		/// <summary>
		/// The order counts: the boss and event builders at the end read blackHoleDive,
		/// DefaultBiome, biomes and eventManager, so those must be set first.
		/// </summary>
		static BaseLevelManager Build(BiomeType[] biomeTypes, string song, bool blackHole)
		{
			// The input module lets the display's pause button take clicks.
			Play.Build.Object("EventSystem", null, typeof(EventSystem), typeof(StandaloneInputModule));

			// All five managers sit on this one object, so GetComponent on it finds each of them.
			GameObject levelObject = Play.Build.Object("Level Manager", null, typeof(BaseLevelManager), typeof(LayoutManager), typeof(EventManager), typeof(EnemyManager), typeof(ObstacleManager), typeof(StarStuffManager));
			levelObject.tag = "LevelManager";
			BaseLevelManager level = levelObject.GetComponent<BaseLevelManager>();
			level.layoutManager = levelObject.GetComponent<LayoutManager>();
			level.eventManager = levelObject.GetComponent<EventManager>();
			level.enemyManager = levelObject.GetComponent<EnemyManager>();
			level.obstacleManager = levelObject.GetComponent<ObstacleManager>();
			level.starStuffManager = levelObject.GetComponent<StarStuffManager>();
			level.goal = Engine.None<StoryGoals>();
			level.blackHoleDive = blackHole;
			level.totalLanes = 7;
			// A layer mask from the index: 1 << 8 is 256, which matches only the layer the wall
			// columns are put on.
			level.WallLayer = 1 << WallLayer;
			level.placeholderBlockFull = Resources.Load<RowBlock>("Dive/Row Block");
			level.levelBackground = (GameObject)Resources.Load("Dive/Background");
			level.levelWallParent = Play.Build.Object("Walls", null);
			level.levelWallBorderParent = Play.Build.Object("Wall Garnish", null);
			level.levelBackgroundParent = Play.Build.Object("Backgrounds", null);
			level.levelOreParent = Play.Build.Object("Ore", null);
			// Each pool has two more borders than the block count. Every border starts inactive.
			level.LeftBorderPool = Borders("Left Border", BaseLevelManager._maxBlockCount + 2);
			level.RightBorderPool = Borders("Right Border", BaseLevelManager._maxBlockCount + 2);

			// The cavern: a default open layout, the planet's biomes with their layouts
			LayoutManager layout = level.layoutManager;
			// This open layout has weight 0 and sits on the level object, outside the biomes' own
			// layout lists.
			Set(layout, "defaultLayout", Layout<CavernLayout_Open>(levelObject, CavernLayoutType.Normal, 0));
			layout.columnLanePush = Stat(3);
			layout.columnLaneBasePush = Stat(0);
			layout.staticBackground = Play.Build.Object("Static Background", null, typeof(SpriteRenderer), typeof(CameraCentererTrait), typeof(CameraCentererTraitY)).transform;
			List<Biome> biomes = new List<Biome>();
			foreach (BiomeType type in biomeTypes)
				biomes.Add(Biome(type));
			level.biomes = biomes.ToArray();
			// The first biome listed becomes the default. An empty biome list would throw
			// ArgumentOutOfRangeException here.
			level.DefaultBiome = biomes[0];
			// Starts empty. The boss builders add to it only when blackHoleDive is true.
			level.blackHoleBossesInUse = new List<CavernBossGenerator>();

			// Events: the default, and the biome shift; an event of type None never starts
			EventManager events = level.eventManager;
			Set(events, "defaultEvent", Play.Build.Add<CavernEvent__Default>("Default Event", levelObject));
			Set(events, "defaultHazard", Play.Build.Add<CavernHazard__Default>("Default Hazard", levelObject));
			CavernEvent_BiomeShift shift = Play.Build.Add<CavernEvent_BiomeShift>("Biome Shift", levelObject);
			Set(shift, "eventType", CavernEventType.BiomeShift);
			// The biome shift becomes possible from 300 down and then waits 300 between shifts.
			// The boss events reuse this same -300 distance.
			Set(shift, "activationDistance", -300f);
			Set(shift, "activationCooldown", Stat(300));
			Set(shift, "activationWeight", Stat(10));
			Set(events, "biomeShift", shift);
			Set(level.obstacleManager, "defaultObstacle", Engine.None<CavernObstacle>());
			Set(level.starStuffManager, "orePrefab", Resources.Load<Transform>("Dive/Ore"));

			level.Player = Player();
			level.MainCamera = Camera();
			// The pause button is built without a target, and its call to the level's Pause is
			// added here, once the level exists.
			Gui().PauseButton.onClick.AddPersistentCall(level, "Pause");
			level.crashMenu = Resources.Load<CrashMenu2>("Dive/Crash Menu");
			Play.Build.Object("Front Wall", null, typeof(Canvas), typeof(Animator), typeof(FrontWall));
			// the music plays from the camera, so that each dive's manager goes with its scene
			MyAudioManager audio = Play.Build.Add<MyAudioManager>("Audio Manager", level.MainCamera.gameObject);
			// The music source goes on the camera object, beside the audio manager, and
			// playOnAwake starts it without a call. For the black hole dive the song is null and
			// no clip is set.
			audio.gameMusic = audio.gameObject.AddComponent<AudioSource>();
			audio.gameMusic.playOnAwake = true;
			if (song != null)
				audio.gameMusic.clip = Play.Build.Asset<AudioClip>(song);
			// These run last, because each one reads the level that was filled above.
			DiveEvents.Build(level);
			Enemies.Build(level);
			Bosses.Build(level);
			LordLoki.Build(level);
			ArchonEel.Build(level);
			return level;
		}

		// The player: it falls in its lanes; its body is the hit box, 6 units below the wrapper, which holds the
		// sensors around the body and the skins.
		static Player Player()
		{
			GameObject root = Play.Build.Object("Player", null, typeof(Player), typeof(Player_Control), typeof(Rigidbody2D));
			root.tag = "Player";
			// Placed before the mod attacks are built, since their positions are offsets from this
			// start position.
			root.transform.position = new Vector3(BaseLevelManager.CalculatedLane(4), 0f, 0f);
			root.GetComponent<Rigidbody2D>().isKinematic = true;
			Player player = root.GetComponent<Player>();
			// Player_Control's private player field, filled by reflection.
			Set(root.GetComponent<Player_Control>(), "player", player);
			GameObject wrapper = Play.Build.Object("Wrapper", root);
			wrapper.tag = "PlayerWrapper";
			GameObject body = Play.Build.Object("Body", wrapper, typeof(BoxCollider2D), typeof(Player_HitBox));
			body.tag = "Player";
			// The scale of 8 turns the 0.25 box into 2 by 2 world units, and its center of -0.75
			// into -6. That puts the hit box 6 below the wrapper, where the magnet and the wall
			// sensor are placed too.
			body.transform.localScale = new Vector3(8f, 8f, 1f);
			BoxCollider2D box = body.GetComponent<BoxCollider2D>();
			box.size = new Vector2(0.25f, 0.25f);
			box.center = new Vector2(0f, -0.75f);
			box.isTrigger = true;
			body.GetComponent<Player_HitBox>().boxCollider = box;
			GameObject magnet = Play.Build.Object("Magnet", wrapper, typeof(BoxCollider2D), typeof(Player_MagneticField));
			magnet.transform.localPosition = new Vector3(0f, -6f, 0f);
			// A 12 by 12 trigger centered on the body: 6 on each side of it.
			magnet.GetComponent<BoxCollider2D>().size = new Vector2(12f, 12f);
			magnet.GetComponent<BoxCollider2D>().isTrigger = true;
			Set(magnet.GetComponent<Player_MagneticField>(), "magnetSpeed", 20f);
			GameObject sensor = Play.Build.Object("Wall Sensor", wrapper, typeof(BoxCollider2D), typeof(Player_WallSensor));
			sensor.transform.localPosition = new Vector3(0f, -6f, 0f);
			sensor.GetComponent<BoxCollider2D>().size = new Vector2(6f, 2f);
			sensor.GetComponent<BoxCollider2D>().isTrigger = true;
			Play.Build.Object("Diver", wrapper, typeof(SpriteRenderer), typeof(ReSkin_Diver)).GetComponent<SpriteRenderer>().sprite = Play.Build.Asset<Sprite>("Diver");
			Play.Build.Object("Buddy", wrapper, typeof(SpriteRenderer), typeof(ReSkin_Buddy)).GetComponent<SpriteRenderer>().sprite = Play.Build.Asset<Sprite>("Buddy");
			Set(player, "wrapper", wrapper.transform);
			Set(player, "hitBox", body.GetComponent<Player_HitBox>());
			Set(player, "magneticField", magnet.GetComponent<Player_MagneticField>());
			Set(player, "wallSensor", sensor.GetComponent<Player_WallSensor>());
			// the mods' attacks: the buddy's shots, and beside the player the parts of a dash
			Set(player, "buddyShot", Resources.Load<Rigidbody2D>("Dive/Buddy Shot"));
			// World positions, not children: each part is made without a parent at the player's
			// start position plus an offset. For example, the 2 by 20 front laser, 17 below, spans
			// from 7 to 27 below the start.
			Set(player, "frontLaser", Attack("Front Laser", "Laser", root.transform.position + new Vector3(0f, -17f, 0f), new Vector2(2f, 20f)));
			// The side lasers are 4 to each side, one lane width, and 14 down.
			Set(player, "sideLasers", new Transform[] { Attack("Left Laser", "Laser", root.transform.position + new Vector3(-4f, -14f, 0f), new Vector2(2f, 20f)), Attack("Right Laser", "Laser", root.transform.position + new Vector3(4f, -14f, 0f), new Vector2(2f, 20f)) });
			Set(player, "meteorReach", Attack("Meteor", "Meteor", root.transform.position + new Vector3(0f, -6f, 0f), new Vector2(12f, 4f)));
			return player;
		}

		// A part of a mod's attack, placed beside the player: it hurts enemies, not the player, under the name
		// that the missions count.
		static Transform Attack(string name, string kind, Vector3 position, Vector2 size)
		{
			// The trigger's BoxCollider2D is resized below.
			GameObject part = DiveEvents.Trigger(name, null, typeof(Rigidbody2D), typeof(DamagingTrait));
			part.tag = "PlayerAttack";
			part.transform.position = position;
			part.GetComponent<Rigidbody2D>().isKinematic = true;
			part.GetComponent<BoxCollider2D>().size = size;
			DamagingTrait damage = part.GetComponent<DamagingTrait>();
			// The kind becomes the damage trait's name: "Laser", "Meteor" or "Buddy".
			damage.damageTraitName = kind;
			// Private flags set by reflection, so the part hurts enemies and not the player.
			Set(damage, "damagesPlayer", false);
			Set(damage, "damagesEnemies", true);
			return part.transform;
		}

		// The buddy's shot: the buddy's kill.
		static GameObject BuddyShot()
		{
			// Placed at the origin with a 1 by 1 box. The player loads this prefab by its
			// Rigidbody2D, which Attack made kinematic.
			GameObject shot = Attack("Buddy Shot", "Buddy", Vector3.zero, Vector2.one).gameObject;
			shot.GetComponent<DamagingTrait>().isBuddyShot = true;
			Set(shot.GetComponent<DamagingTrait>(), "buddyDamage", true);
			return shot;
		}

		static LevelCameraScript Camera()
		{
			GameObject cam = Play.Build.Object("Main Camera", null, typeof(Camera), typeof(LevelCameraScript),
				typeof(CC_AnalogTV), typeof(CC_BrightnessContrastGamma), typeof(CC_Blend), typeof(CC_PhotoFilter), typeof(CC_FastVignette));
			cam.tag = "MainCamera";
			LevelCameraScript camera = cam.GetComponent<LevelCameraScript>();
			// The overlay renderer is a child of the camera, so it moves with the view.
			Set(camera, "biomeShiftObj", Play.Build.Add<SpriteRenderer>("Biome Shift Overlay", cam));
			camera.spaceLeft = Engine.None<Transform>();
			camera.spaceRight = Engine.None<Transform>();
			return camera;
		}

		// The dive's display: health and boost pips, score, depth, time, the event banners and the pause button.
		static Player_GUI Gui()
		{
			GameObject canvas = Play.Build.Object("Player GUI", null, typeof(Canvas), typeof(CanvasGroup), typeof(Player_GUI));
			Player_GUI gui = canvas.GetComponent<Player_GUI>();
			// Three health pips and four boost pips.
			gui.health = Vitals(canvas, "Health", Player_GUI.VitalsSet.VitalsType.Health, 3);
			gui.boost = Vitals(canvas, "Boost", Player_GUI.VitalsSet.VitalsType.Boost, 4);
			gui.scoreText = Play.Build.Text("Score", canvas, "");
			gui.distanceText = Play.Build.Text("Depth", canvas, "");
			gui.timeText = Play.Build.Text("Dive Time", canvas, "");
			gui.topNotification = Play.Build.Text("Top Banner", canvas, "WARNING").gameObject;
			gui.bottomNotification = Play.Build.Text("Bottom Banner", canvas, "WARNING").gameObject;
			gui.hordeNotification = Play.Build.Text("Horde Banner", canvas, "HORDE").gameObject;
			// No target and no method, so the button has no call until Build adds the pause call.
			gui.PauseButton = Play.Build.Button("Pause", canvas, null, null);
			return gui;
		}

		/// <summary>
		/// Makes one pip Image per count, all children of the canvas, numbered from 1: "Health 1"
		/// to "Health 3".
		/// </summary>
		static Player_GUI.VitalsSet Vitals(GameObject canvas, string name, Player_GUI.VitalsSet.VitalsType type, int count)
		{
			Player_GUI.VitalsSet set = new Player_GUI.VitalsSet();
			set.type = type;
			set.pips = new Image[count];
			for (int i = 0; i < count; i++)
				set.pips[i] = Play.Build.Add<Image>(name + " " + (i + 1), canvas);
			return set;
		}

		// A biome: its tiles, its layouts and the pace of its generation; events, enemies, hazards and
		// obstacles are the business of their own issues.
		public static Biome Biome(BiomeType type)
		{
			// Named by the enum name and left without a parent.
			Biome biome = Play.Build.Add<Biome>(type.ToString(), null);
			biome.biomeType = type;
			// Only Loki_Station has gravity.
			biome.gravityBiome = type == BiomeType.Loki_Station;
			Set(biome, "biomeHazard", Engine.None<CavernHazard_PermanentHazard>());
			Biome.BiomeGenerationValues values = new Biome.BiomeGenerationValues();
			// Each placement buffer is 40, with a variance of 5.
			foreach (string pace in new string[] { "enemyPlacementBuffer", "obstaclePlacementBuffer", "eventPlacementBuffer", "hazardPlacementBuffer" })
				Set(values, pace, Stat(40));
			foreach (string variance in new string[] { "enemyPlacementBufferVariance", "obstaclePlacementBufferVariance", "eventPlacementBufferVariance", "hazardPlacementBufferVariance" })
				Set(values, variance, Stat(5));
			Set(biome, "generationValues", values);

			Biome.Tileset tiles = new Biome.Tileset();
			// Every public List<Sprite> field of the tileset gets one sprite named from the biome
			// and the field, such as "Loki_Crater " plus the field name. Fields of other types are
			// left for the lines below.
			foreach (System.Reflection.FieldInfo f in typeof(Biome.Tileset).GetFields())
				if (f.FieldType == typeof(List<Sprite>))
					f.SetValue(tiles, new List<Sprite>(new Sprite[] { Play.Build.Asset<Sprite>(type + " " + f.Name) }));
			tiles.biomeDecorationSmall = new List<CavernGarnish>(new CavernGarnish[] { Resources.Load<CavernGarnish>("Dive/Garnish small") });
			tiles.biomeDecorationMedium = new List<CavernGarnish>(new CavernGarnish[] { Resources.Load<CavernGarnish>("Dive/Garnish medium") });
			tiles.biomeDecorationLarge = new List<CavernGarnish>(new CavernGarnish[] { Resources.Load<CavernGarnish>("Dive/Garnish large") });
			Set(biome, "biomeTileset", tiles);

			GameObject layouts = Play.Build.Object("Layouts", biome.gameObject);
			List<CavernLayout> list = new List<CavernLayout>();
			// Weights: Open 10, each push and the center lane 5, the two offsets and the plain
			// resize 3, the extreme resize 2, a total of 36. Loki_Space adds Space with 5.
			list.Add(Layout<CavernLayout_Open>(layouts, CavernLayoutType.Normal, 10));
			list.Add(Layout<CavernLayout_PushLeft>(layouts, CavernLayoutType.PushLeft, 5));
			list.Add(Layout<CavernLayout_PushRight>(layouts, CavernLayoutType.PushRight, 5));
			CavernLayout_CenterLane center = Layout<CavernLayout_CenterLane>(layouts, CavernLayoutType.PushCenter, 5);
			Set(center, "columnIntensity", Stat(1));
			Set(center, "columnBreaks", true);
			Set(center, "columnBreakFrequency", Stat(8));
			Set(center, "columnBreakMin", Stat(2));
			Set(center, "columnBreakMax", Stat(4));
			list.Add(center);
			list.Add(Layout<CavernLayout_Shift>(layouts, CavernLayoutType.Offset, 3));
			CavernLayout_Shift_Snaking snaking = Layout<CavernLayout_Shift_Snaking>(layouts, CavernLayoutType.Offset, 3);
			Set(snaking, "reversalLengthMax", 6);
			list.Add(snaking);
			// The plain resize keeps between 5 and 9 lanes and grows by up to 2. The extreme one
			// keeps between 3 and 11 and grows by up to 4.
			list.Add(Resize(Layout<CavernLayout_Resize>(layouts, CavernLayoutType.Resize, 3), 5, 9, 2));
			list.Add(Resize(Layout<CavernLayout_Resize_Extreme>(layouts, CavernLayoutType.Resize, 2), 3, 11, 4));
			if (type == BiomeType.Loki_Space) {
				list.Add(Layout<CavernLayout_Space>(layouts, CavernLayoutType.Standard, 5));
				// Space is wider and seen from further; its sides are a pair of portals that follow the camera.
				biome.laneRequirement = true;
				biome.cameraSizeRequirement = true;
				PortalTrait left = Portal(biome.gameObject, "Portal Left");
				PortalTrait right = Portal(biome.gameObject, "Portal Right");
				// Each portal points to the other, so the pairing is symmetric.
				left.pairedPortal = right;
				right.pairedPortal = left;
				biome.biomeObjects = new GameObject[] { left.gameObject, right.gameObject };
			}
			Set(biome, "potentialLayoutTypes", list);
			return biome;
		}

		/// <summary>
		/// A 2 by 80 trigger portal, tall enough to span the view's height. It starts inactive.
		/// </summary>
		static PortalTrait Portal(GameObject biome, string name)
		{
			PortalTrait portal = Play.Build.Object(name, biome, typeof(BoxCollider2D), typeof(Animator), typeof(PortalTrait), typeof(CameraCentererTraitY)).GetComponent<PortalTrait>();
			BoxCollider2D box = portal.GetComponent<BoxCollider2D>();
			box.size = new Vector2(2f, 80f);
			box.isTrigger = true;
			portal.type = PortalTrait.PortalType.Overlay;
			portal.trigger = box;
			portal.anim = portal.GetComponent<Animator>();
			portal.gameObject.SetActive(false);
			return portal;
		}

		public static T Layout<T>(GameObject parent, CavernLayoutType type, int weight) where T : CavernLayout
		{
			// The layout goes on a new child named after its type, for example
			// "CavernLayout_Open".
			T layout = Play.Build.Add<T>(typeof(T).Name, parent);
			Set(layout, "cavernType", type);
			// Every layout waits 40 between activations, and only the weight differs between them.
			Set(layout, "activationCooldown", Stat(40));
			Set(layout, "activationWeight", Stat(weight));
			return layout;
		}

		// A resize between min and max lanes, growing or shrinking a lane every other row up to growth times.
		public static CavernLayout_Resize Resize(CavernLayout_Resize layout, int min, int max, int growth)
		{
			Set(layout, "xSizeMin", Stat(min));
			Set(layout, "xSizeMax", Stat(max));
			Set(layout, "xGrowthMax", Stat(growth));
			// Always 1. The Archon Eel sets these fields itself instead of calling Resize.
			Set(layout, "rowSkipMax", Stat(1));
			return layout;
		}

		static GameObject[] Borders(string name, int count)
		{
			// The pool's parent takes the plural name, such as "Left Borders". Each border holds a
			// "Tile" sprite child.
			GameObject parent = Play.Build.Object(name + "s", null);
			GameObject[] pool = new GameObject[count];
			for (int i = 0; i < count; i++) {
				pool[i] = Play.Build.Object(name, parent);
				Play.Build.Add<SpriteRenderer>("Tile", pool[i]);
				pool[i].SetActive(false);
			}
			return pool;
		}

		// A row block: two columns of wall, each 2 units wide and 4 tall, reaching down to the row below.
		static GameObject RowBlockPrefab()
		{
			GameObject block = Play.Build.Object("Row Block", null, typeof(RowBlock));
			RowBlock rb = block.GetComponent<RowBlock>();
			// Column centers at x 0 and 2, each column 2 wide: the left covers -1 to 1 and the
			// right covers 1 to 3.
			Set(rb, "leftColumn", Column(block, "Left Column", 0f));
			Set(rb, "rightColumn", Column(block, "Right Column", 2f));
			foreach (string corner in new string[] { "blockTL", "blockTR", "blockBL", "blockBR" })
				Set(rb, corner, Play.Build.Add<SpriteRenderer>(corner, block));
			return block;
		}

		static GameObject Column(GameObject block, string name, float x)
		{
			GameObject column = Play.Build.Object(name, block, typeof(BoxCollider2D));
			// Centered 2 below the block and 4 tall, so each column spans from the block's top, at
			// 0, down to -4.
			column.transform.localPosition = new Vector3(x, -2f, 0f);
			column.GetComponent<BoxCollider2D>().size = new Vector2(2f, 4f);
			// Layer 8 is the bit the level's wall mask keeps.
			column.layer = WallLayer;
			column.tag = "Wall";
			return column;
		}

		// Star stuff: picked up by touching it.
		static GameObject OrePrefab()
		{
			GameObject ore = Play.Build.Object("Star Stuff", null, typeof(StarStuff), typeof(Animator), typeof(BoxCollider2D));
			ore.GetComponent<BoxCollider2D>().isTrigger = true;
			ore.GetComponent<BoxCollider2D>().size = new Vector2(1f, 1f);
			Play.Build.Object("Sparkle", ore, typeof(ParticleSystem), typeof(MeshRenderer));
			return ore;
		}

		static GameObject Garnish(string size)
		{
			GameObject garnish = Play.Build.Object("Garnish " + size, null, typeof(SpriteRenderer), typeof(CavernGarnish));
			// Enum.Parse is case-sensitive by default. The size names must therefore match the
			// GarnishSize members exactly, or it throws ArgumentException.
			Set(garnish.GetComponent<CavernGarnish>(), "size", Enum.Parse(typeof(CavernGarnish.GarnishSize), size));
			garnish.GetComponent<SpriteRenderer>().sprite = Play.Build.Asset<Sprite>("Garnish " + size);
			return garnish;
		}

		// A generation stat that stays at its value.
		public static BaseCavernGeneratorComponent.ModifieableStat Stat(int value)
		{
			// Held as object so that the reflective write lands on the instance that is returned.
			// For a value type, passing a local variable would box a copy, and the write would be
			// lost.
			object stat = new BaseCavernGeneratorComponent.ModifieableStat();
			Set(stat, "originalValue", value);
			return (BaseCavernGeneratorComponent.ModifieableStat)stat;
		}

		// A private serialized field, as the inspector sets it.
		public static void Set(object target, string field, object value)
		{
			// Walks up from the runtime type, because DeclaredOnly finds only fields declared on
			// each type. A private field of a base class is reached only through that base type.
			for (Type t = target.GetType(); t != null; t = t.BaseType) {
				System.Reflection.FieldInfo f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
				if (f != null) {
					// A string value goes through Parse unless the field itself is a string. Any
					// other value is stored as it is.
					f.SetValue(target, value is string && f.FieldType != typeof(string) ? Parse(f.FieldType, (string)value) : value);
					return;
				}
			}
			// A misspelled or missing field name throws ArgumentException with the name, at the
			// moment the scene is built.
			throw new ArgumentException(field);
		}

		// A field's value written out: numbers, flags, enum names, arrays of them split by commas.
		static object Parse(Type type, string text)
		{
			if (!type.IsArray)
				return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
			// Each comma-separated item is parsed as the element type, so "1,2,3" for an int[]
			// field becomes {1, 2, 3}.
			string[] items = text.Split(',');
			Array array = Array.CreateInstance(type.GetElementType(), items.Length);
			for (int i = 0; i < items.Length; i++)
				array.SetValue(Parse(type.GetElementType(), items[i]), i);
			return array;
		}
	}
}

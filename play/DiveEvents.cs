// The cavern's events, hazards, obstacles and portals, biome by biome, and the prefabs they place: lava,
// debris, the whale, water, beams, jets, rocks, eggs, crushers, pushers, portals, gravity switches and
// asteroids, with plain enemies of their own for the events and obstacles that place one.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Play
{
	public static class DiveEvents
	{
		public static void Register()
		{
			Engine.AddPrefab("Dive/Enemy", delegate { return Enemy("Enemy"); });
			Engine.AddPrefab("Dive/Spitter", Spitter);
			Engine.AddPrefab("Dive/Web Shot", WebShot);
			Engine.AddPrefab("Dive/Lava", Lava);
			Engine.AddPrefab("Dive/Web Ball", delegate { return Debris("Web Ball"); });
			Engine.AddPrefab("Dive/Fireball", delegate { return Debris("Fireball"); });
			Engine.AddPrefab("Dive/Whale", Whale);
			Engine.AddPrefab("Dive/Deep Water", delegate { return Water("Deep Water", new Vector2(60f, 120f)); });
			Engine.AddPrefab("Dive/Water", delegate { return Water("Water", Vector2.one); });
			Engine.AddPrefab("Dive/Sand Water", delegate { return Water("Sand Water", Vector2.one, typeof(ContinousHazard)); });
			foreach (string tile in WaterTiles) {
				string t = tile;
				Engine.AddPrefab("Dive/Water " + t, delegate { return WaterTile(t); });
			}
			Engine.AddPrefab("Dives/WaterEntrySpray", Splash);
			foreach (string beam in new string[] { "Barrier", "Web Beam" })
				foreach (string part in new string[] { "Whole", "Break", "Edge" }) {
					string b = beam + " " + part;
					Engine.AddPrefab("Dive/" + b, delegate { return Beam(b); });
				}
			Engine.AddPrefab("Dive/Flame Jet", delegate { return Jet("Flame Jet", "ParticlePrep1", "ParticleJet", "ParticlePrep2"); });
			Engine.AddPrefab("Dive/Water Jet", delegate { return Jet("Water Jet", "WaterIdle", "WaterSpray", "WaterSpray2"); });
			Engine.AddPrefab("Dive/Spider Egg", SpiderEgg);
			Engine.AddPrefab("Dive/Wall Crusher", delegate { return Block("Wall Crusher", new Vector2(4f, 4f), new Vector2(0f, -2f), typeof(WallCrusherBehavior), typeof(DamagingTrait)); });
			foreach (string block in new string[] { "Webbed Rock", "Coral", "Rock" }) {
				string b = block;
				Engine.AddPrefab("Dive/" + b, delegate { return Block(b, new Vector2(4f, 4f), Vector2.zero); });
			}
			Engine.AddPrefab("Dive/Crab", Crab);
			Engine.AddPrefab("Dive/Gravity Switch", GravitySwitch);
			Engine.AddPrefab("Dive/Portal", Portal);
			Engine.AddPrefab("Dive/Asteroid", Asteroid);
			Engine.AddPrefab("Dive/Wall Pusher", delegate { return Block("Wall Pusher", new Vector2(8f, 4f), new Vector2(-2f, -2f), typeof(WallPusherBehavior)); });
		}

		// The cavern's parts in each biome; the player's magnet feels only ore and its wall sensor only walls,
		// and its hit box hangs from the player itself, as the gravity switches look for it.
		public static void Build(BaseLevelManager level)
		{
			foreach (Biome biome in level.biomes)
				Biome(biome);
			Transform body = level.Player.Wrapper.Find("Body");
			body.SetParent(level.Player.transform, false);
			Sense(level.Player.Wrapper.Find("Magnet").gameObject, MagnetLayer, OreLayer);
			Sense(level.Player.Wrapper.Find("Wall Sensor").gameObject, SensorLayer, Dive.WallLayer);
			Resources.Load<GameObject>("Dive/Ore").layer = OreLayer;
		}

		const int MagnetLayer = 9;
		const int SensorLayer = 10;
		const int OreLayer = 11;

		// A sensor on a layer of its own that touches only the given layer.
		static void Sense(GameObject sensor, int layer, int sensed)
		{
			sensor.layer = layer;
			for (int other = 0; other < 32; other++)
				if (other != sensed)
					Physics2D.IgnoreLayerCollision(layer, other);
		}

		// What a biome brings beside its layouts.
		static void Biome(Biome biome)
		{
			GameObject parts = Play.Build.Object("Events", biome.gameObject);
			List<CavernEvent> events = new List<CavernEvent>();
			List<CavernHazard> hazards = new List<CavernHazard>();
			List<CavernObstacle> obstacles = new List<CavernObstacle>();
			switch (biome.biomeType) {
			case BiomeType.Centauri_Crag:
				events.Add(EnemyGroup(parts, "Dive/Enemy"));
				break;
			case BiomeType.Centauri_Lava:
				events.Add(LavaEvent(parts));
				events.Add(RisingDebris(parts, "Dive/Fireball"));
				obstacles.Add(Jets(parts, "Flame Jet", CavernObstacleObjectType.FlameJet));
				break;
			case BiomeType.Centauri_Spider:
				events.Add(Debris<CavernEvent_FallingDebris>(parts, CavernEventType.FallingDebris, -40f, "Dive/Web Ball"));
				obstacles.Add(WebBeams(parts));
				obstacles.Add(SpiderEggs(parts));
				obstacles.Add(FloatingRocks(parts));
				break;
			case BiomeType.Loki_Station:
				events.Add(Enemies.EggShower(parts));
				obstacles.Add(Custom(parts, "Wall Crusher"));
				obstacles.Add(Custom(parts, "Wall Pusher"));
				obstacles.Add(Barriers(parts));
				obstacles.Add(Floating(parts, "Gravity Switch", CavernObstacleObjectType.WebbedShot_Normal, null));
				break;
			case BiomeType.Loki_Space:
				obstacles.Add(Custom(parts, "Portal"));
				CavernObstacle asteroids = Obstacle<CavernObstacle>(parts, "Asteroids", CavernObstacleObjectType.WoodenBarrier_Whole, CavernObstacle.PlacementType.Wall, "Asteroid");
				asteroids.rowHeight = 2;
				asteroids.restrictedLayoutTypes = new CavernLayoutType[] { CavernLayoutType.Standard, CavernLayoutType.PushCenter };
				obstacles.Add(asteroids);
				break;
			case BiomeType.Calypso_Reef:
				hazards.Add(SubTerrain(parts, "Water", "Center", 30, 34));
				obstacles.Add(Jets(parts, "Water Jet", CavernObstacleObjectType.WaterJet));
				obstacles.Add(Floating(parts, "Coral", CavernObstacleObjectType.WebbedShot_Normal, "Dive/Crab"));
				obstacles.Add(Floating(parts, "Rock", CavernObstacleObjectType.WebbedShot_Normal, "Dive/Enemy"));
				break;
			case BiomeType.Calypso_Sand:
				hazards.Add(SubTerrain(parts, "Sand Water", "Free", 8, 12));
				break;
			case BiomeType.Calypso_Deep:
				events.Add(HuffNPuff(parts));
				obstacles.Add(Floating(parts, "Coral", CavernObstacleObjectType.WebbedShot_Normal, "Dive/Crab"));
				CavernHazard_PermanentHazard deep = Play.Build.Add<CavernHazard_PermanentHazard>("Deep Water", parts);
				deep.hazardType = BiomeHazardType.Water;
				Dive.Set(deep, "waterBlock", Resources.Load<Transform>("Dive/Deep Water"));
				Dive.Set(biome, "biomeHazard", deep);
				break;
			}
			Dive.Set(biome, "potentialEventTypes", events);
			Dive.Set(biome, "potentialEventHazardsTypes", hazards);
			Dive.Set(biome, "potentialObstacleTypes", obstacles);
		}

		// A part of the cavern's generation: from how deep, how often after its last time and how likely.
		static T Part<T>(GameObject parent, string name, float distance, int cooldown, int weight) where T : BaseCavernGeneratorComponent
		{
			T part = Play.Build.Add<T>(name, parent);
			Dive.Set(part, "activationDistance", distance);
			Dive.Set(part, "activationCooldown", Dive.Stat(cooldown));
			Dive.Set(part, "activationWeight", Dive.Stat(weight));
			return part;
		}

		// Events: each of its own type, so that each keeps its own cooldown.
		static CavernEvent EnemyGroup(GameObject parent, string enemy)
		{
			CavernEvent_EnemyGroup group = Part<CavernEvent_EnemyGroup>(parent, "Enemy Group", -100f, 300, 10);
			Dive.Set(group, "groupGenerator", Generator(group.gameObject, enemy));
			Dive.Set(group, "groupSize", Dive.Stat(6));
			Dive.Set(group, "rowOccupancy", Dive.Stat(2));
			return group;
		}

		static CavernEvent LavaEvent(GameObject parent)
		{
			CavernEvent_Lava lava = Part<CavernEvent_Lava>(parent, "Lava", -40f, 200, 10);
			Dive.Set(lava, "lavaPrefab", Resources.Load<Transform>("Dive/Lava"));
			Dive.Set(lava, "duration", Dive.Stat(30));
			Dive.Set(lava, "speed", 2f);
			Dive.Set(lava, "escapeDistance", 70f);
			Dive.Set(lava, "speedChangeRate", 1f);
			Dive.Set(lava, "chaseSpeeds", new int[] { 1, -1, -2 });
			Dive.Set(lava, "boostIncrement", 8);
			return lava;
		}

		// Debris showered from the top of the screen or thrown up from its bottom, a few at a time.
		public static T Debris<T>(GameObject parent, CavernEventType type, float distance, string debris) where T : CavernEvent
		{
			T shower = Part<T>(parent, type.ToString(), distance, 200, 10);
			Dive.Set(shower, "eventType", type);
			Dive.Set(shower, "debrisItems", new List<Transform>(new Transform[] { Resources.Load<Transform>(debris) }));
			Dive.Set(shower, "fireRate", 1f);
			Dive.Set(shower, "maxDebrisPerShot", Dive.Stat(3));
			Dive.Set(shower, "maxDebrisTotal", Dive.Stat(8));
			return shower;
		}

		static CavernEvent RisingDebris(GameObject parent, string debris)
		{
			CavernEvent_RisingDebris rise = Debris<CavernEvent_RisingDebris>(parent, CavernEventType.RisingDebris, -100f, debris);
			Dive.Set(rise, "sentryGenerator", Engine.None<CavernEnemyGenerator>());
			return rise;
		}

		static CavernEvent HuffNPuff(GameObject parent)
		{
			CavernEvent_HuffNPuff whale = Part<CavernEvent_HuffNPuff>(parent, "Huff N Puff", -40f, 200, 10);
			Dive.Set(whale, "eventType", CavernEventType.HuffNPuff);
			Dive.Set(whale, "whalePrefab", Resources.Load<WhaleBehavior>("Dive/Whale"));
			CavernLayout_Open open = Part<CavernLayout_Open>(whale.gameObject, "Whale Layout", 0f, 60, 0);
			Dive.Set(open, "cavernType", CavernLayoutType.Normal);
			Dive.Set(whale, "eventLayout", open);
			Dive.Set(whale, "duration", Dive.Stat(12));
			Dive.Set(whale, "introductionDiveLength", 20f);
			Dive.Set(whale, "approachDuration", 2f);
			Dive.Set(whale, "departureDelay", 1f);
			foreach (string time in new string[] { "idleMin", "exhaleMin", "inhaleMin" })
				Dive.Set(whale, time, 2f);
			foreach (string time in new string[] { "idleMax", "exhaleMax", "inhaleMax" })
				Dive.Set(whale, time, 3f);
			Dive.Set(whale, "exhaustionThreshold", 3f);
			return whale;
		}

		// Obstacles: how each is placed and what it places.
		public static T Obstacle<T>(GameObject parent, string name, CavernObstacleObjectType type, CavernObstacle.PlacementType placement, string prefab) where T : CavernObstacle
		{
			T obstacle = Part<T>(parent, name, -40f, 30, 10);
			obstacle.obstacleType = type;
			obstacle.subTypeModifier = prefab;
			obstacle.placementType = placement;
			obstacle.obstaclePrefab = Resources.Load<Transform>("Dive/" + prefab);
			Dive.Set(obstacle, "subEnemyGenerator", Engine.None<CavernEnemyGenerator>());
			return obstacle;
		}

		// A row across the cavern, whole but for a gap or two to fall through, and the edges against the walls.
		static CavernObstacle Barriers(GameObject parent)
		{
			CavernObstacle beams = Obstacle<CavernObstacle>(parent, "Barriers", CavernObstacleObjectType.WoodenBarrier_Whole, CavernObstacle.PlacementType.Row, "Barrier Whole");
			Dive.Set(beams, "limitedBreakPoints", true);
			Dive.Set(beams, "breakPoints", Dive.Stat(2));
			Dive.Set(beams, "beamWhole", Resources.Load<Transform>("Dive/Barrier Whole"));
			Dive.Set(beams, "beamBroken", Resources.Load<Transform>("Dive/Barrier Break"));
			Dive.Set(beams, "beamEdgeWhole", Resources.Load<Transform>("Dive/Barrier Edge"));
			Dive.Set(beams, "wholeType", CavernObstacleObjectType.WoodenBarrier_Whole);
			Dive.Set(beams, "breakType", CavernObstacleObjectType.WoodenBarrier_Break);
			Dive.Set(beams, "edgeType", CavernObstacleObjectType.WoodenBarrier_Edge);
			return beams;
		}

		static CavernObstacle WebBeams(GameObject parent)
		{
			CavernObstacle_Beam beams = Obstacle<CavernObstacle_Beam>(parent, "Web Beams", CavernObstacleObjectType.WebbenBarrier_Whole, CavernObstacle.PlacementType.Custom, "Web Beam Whole");
			Dive.Set(beams, "type", CavernObstacle_Beam.BeamType.Webben);
			Dive.Set(beams, "breakPoints", Dive.Stat(2));
			Dive.Set(beams, "beamWhole", Resources.Load<Transform>("Dive/Web Beam Whole"));
			Dive.Set(beams, "beamBroken", Resources.Load<Transform>("Dive/Web Beam Break"));
			Dive.Set(beams, "beamEdgeWhole", Resources.Load<Transform>("Dive/Web Beam Edge"));
			return beams;
		}

		// Jets in the wall that burst across the cavern now and then.
		static CavernObstacle Jets(GameObject parent, string prefab, CavernObstacleObjectType type)
		{
			CavernObstacle_FlameJet jets = Obstacle<CavernObstacle_FlameJet>(parent, prefab + "s", type, CavernObstacle.PlacementType.Custom, prefab);
			jets.restrictedLayoutTypes = new CavernLayoutType[] { CavernLayoutType.PushCenter };
			Dive.Set(jets, "geyserPrefab", jets.obstaclePrefab);
			Dive.Set(jets, "obstacleType2", type);
			Dive.Set(jets, "idleDuration", 1.5f);
			Dive.Set(jets, "prepDuration", 1f);
			Dive.Set(jets, "jetDuration", 1f);
			return jets;
		}

		static CavernObstacle SpiderEggs(GameObject parent)
		{
			CavernObstacle_SpiderEgg eggs = Obstacle<CavernObstacle_SpiderEgg>(parent, "Spider Eggs", CavernObstacleObjectType.SpiderEgg, CavernObstacle.PlacementType.Custom, "Spider Egg");
			Dive.Set(eggs, "eggPrefab", eggs.obstaclePrefab);
			return eggs;
		}

		// Webbed rocks floating in a lane, a spitting spider on each.
		static CavernObstacle FloatingRocks(GameObject parent)
		{
			CavernObstacle_FreeFloatingObstacle_Enemy rocks = Obstacle<CavernObstacle_FreeFloatingObstacle_Enemy>(parent, "Webbed Rocks", CavernObstacleObjectType.WebbedRock, CavernObstacle.PlacementType.Custom, "Webbed Rock");
			Dive.Set(rocks, "flip", true);
			Dive.Set(rocks, "sentryGenerator", Generator(rocks.gameObject, "Dive/Spitter"));
			Dive.Set(rocks, "positionOverride", new Vector3(0f, 3f, 0f));
			Dive.Set(rocks, "scaleOverride", Vector3.one);
			return rocks;
		}

		// Something floating in an open lane, with an enemy on it if one is given.
		public static CavernObstacle Floating(GameObject parent, string prefab, CavernObstacleObjectType type, string enemy)
		{
			CavernObstacle floating = Obstacle<CavernObstacle>(parent, prefab + "s", type, CavernObstacle.PlacementType.FloatingLane, prefab);
			if (enemy != null) {
				Dive.Set(floating, "enableSubEnemy", true);
				Dive.Set(floating, "subEnemyGenerator", Generator(floating.gameObject, enemy));
				Dive.Set(floating, "positionOverride", new Vector3(0f, 3f, 0f));
				Dive.Set(floating, "scaleOverride", Vector3.one);
			}
			return floating;
		}

		// A crusher, pusher or portal pair coming out of a row.
		public static CavernObstacle Custom(GameObject parent, string prefab)
		{
			return Obstacle<CavernObstacle>(parent, prefab + "s", CavernObstacleObjectType.WoodenBarrier_Whole, CavernObstacle.PlacementType.Custom, prefab);
		}

		// Water under the cavern's floor: a pool of width and height in the given ranges, in the middle or anywhere.
		static CavernHazard SubTerrain(GameObject parent, string pool, string placement, int minWidth, int maxWidth)
		{
			CavernHazard_SubTerrain water = Part<CavernHazard_SubTerrain>(parent, "Sub-terrain Water", -40f, 60, 10);
			water.hazardType = BiomeHazardType.Water;
			Dive.Set(water, "placement", Enum.Parse(typeof(CavernHazard_SubTerrain).GetNestedType("PlacementType", System.Reflection.BindingFlags.NonPublic), placement));
			Dive.Set(water, "tileIntensityMinX", Dive.Stat(minWidth));
			Dive.Set(water, "tileIntensityMaxX", Dive.Stat(maxWidth));
			Dive.Set(water, "tileIntensityMinY", Dive.Stat(24));
			Dive.Set(water, "tileIntensityMaxY", Dive.Stat(40));
			Dive.Set(water, "wallWrapper", Resources.Load<Transform>("Dive/" + pool));
			foreach (string tile in WaterTiles)
				Dive.Set(water, "wall" + tile.Replace(" ", "") + "Tile", Resources.Load<Transform>("Dive/Water " + tile));
			return water;
		}

		// An enemy generator for an event or an obstacle, placing the enemy prefab in open lanes.
		public static CavernEnemyGenerator Generator(GameObject parent, string enemy)
		{
			CavernEnemyGenerator generator = Play.Build.Add<CavernEnemyGenerator>("Generator", parent);
			Dive.Set(generator, "enemyPrefab", Resources.Load<CavernEnemy>(enemy));
			Dive.Set(generator, "placementType", Enum.Parse(typeof(CavernEnemyGenerator).GetNestedType("EnemyPlacementType", System.Reflection.BindingFlags.NonPublic), "Flying"));
			Dive.Set(generator, "scaleX", 1f);
			Dive.Set(generator, "scaleY", 1f);
			Dive.Set(generator, "maxPerRow", 2);
			Dive.Set(generator, "maxPlaceable", Dive.Stat(1));
			Dive.Set(generator, "maxActive", Dive.Stat(10));
			return generator;
		}

		// The plainest enemy: a body that shows, is hit and dies, with the animation event that puts it away.
		static GameObject Enemy(string name)
		{
			GameObject root = Play.Build.Object(name, null, typeof(Rigidbody2D), typeof(CavernEnemy));
			root.GetComponent<Rigidbody2D>().isKinematic = true;
			GameObject body = Trigger(name, root, typeof(Animator), typeof(CavernEnemy_AnimationEvents));
			body.name = "Body";
			body.tag = "Enemy";
			body.GetComponent<Animator>().AddEvent("Die", 0.5f, "OnDeath");
			Dive.Set(root.GetComponent<CavernEnemy>(), "body", body.transform);
			return root;
		}

		// A spider that spits webs across the lanes to its right when the player comes near.
		static GameObject Spitter()
		{
			GameObject spitter = Enemy("Spitter");
			AttackTrait_ShootProjectile spit = spitter.AddComponent<AttackTrait_ShootProjectile>();
			Dive.Set(spit, "projectilePrefab", Resources.Load<Transform>("Dive/Web Shot"));
			Transform mouth = Play.Build.Object("Mouth", spitter).transform;
			mouth.localRotation = Quaternion.Euler(0f, 0f, 90f);
			Dive.Set(spit, "projectileEmitter", mouth);
			Dive.Set(spit, "defaultScale", Vector3.one);
			object rate = new BaseCavernGeneratorComponent.ModifieableStatF();
			Dive.Set(rate, "originalValue", 2f);
			Dive.Set(spit, "fireRate", rate);
			Dive.Set(spit, "attackStartup", 0.3f);
			Dive.Set(spit, "attackWrapup", 0.3f);
			return spitter;
		}

		// A web spat across the lanes: it breaks after crossing two of them.
		static GameObject WebShot()
		{
			GameObject shot = Trigger("Web Shot", null, typeof(Rigidbody2D), typeof(ProjectileTrait), typeof(DamagingTrait), typeof(LaneDeactivateProperty));
			shot.GetComponent<Rigidbody2D>().isKinematic = true;
			shot.GetComponent<BoxCollider2D>().size = Vector2.one;
			Dive.Set(shot.GetComponent<ProjectileTrait>(), "defaultVelocity", 12f);
			Dive.Set(shot.GetComponent<ProjectileTrait>(), "nonForceMovement", true);
			Dive.Set(shot.GetComponent<LaneDeactivateProperty>(), "laneMax", 2);
			Dive.Set(Breakable(shot), "breakDuration", 0.2f);
			return shot;
		}

		// A crab: legs on land, fins in water, and at home in both.
		static GameObject Crab()
		{
			GameObject crab = Enemy("Crab");
			Dive.Set(crab.GetComponent<CavernEnemy>(), "acquaticType", WaterSurvivability.Aquatic);
			AcquaticTransformationTrait trait = crab.AddComponent<AcquaticTransformationTrait>();
			GameObject body = crab.transform.Find("Body").gameObject;
			Dive.Set(trait, "terrianAspect", Play.Build.Object("Legs", body));
			Dive.Set(trait, "acquaticAspect", Play.Build.Object("Fins", body));
			Dive.Set(trait, "anim", body.GetComponent<Animator>());
			return crab;
		}

		// Lava: a flood above its front edge that burns what it reaches.
		static GameObject Lava()
		{
			GameObject lava = Play.Build.Object("Lava", null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(LavaTrait), typeof(DamagingTrait));
			lava.GetComponent<SpriteRenderer>().sprite = Play.Build.Asset<Sprite>("Lava");
			BoxCollider2D box = lava.GetComponent<BoxCollider2D>();
			box.size = new Vector2(60f, 40f);
			box.offset = new Vector2(0f, 20f);
			box.isTrigger = true;
			lava.GetComponent<DamagingTrait>().collide = box;
			Dive.Set(lava.GetComponent<DamagingTrait>(), "lethal", true);
			return lava;
		}

		// A web ball or fireball that moves with the screen; it hurts the player and breaks on walls.
		public static GameObject Debris(string name)
		{
			GameObject debris = Trigger(name, null, typeof(Rigidbody2D), typeof(ProjectileScreenTrait), typeof(DamagingTrait));
			debris.GetComponent<Rigidbody2D>().isKinematic = true;
			debris.GetComponent<ProjectileScreenTrait>().speedRatio = 1.5f;
			Breakable(debris);
			return debris;
		}

		static readonly string[] WaterTiles = { "Center", "Left", "Right", "Top", "Bottom", "Top Left", "Top Right", "Bottom Left", "Bottom Right" };

		// Water: whoever comes in is in water until it comes out; a pool of the sand follows the camera when
		// the screen is in it.
		static GameObject Water(string name, Vector2 size, params Type[] parts)
		{
			GameObject water = Play.Build.Object(name, null, typeof(BoxCollider2D), typeof(HazardTrait));
			foreach (Type part in parts)
				water.AddComponent(part);
			water.GetComponent<BoxCollider2D>().size = size;
			water.GetComponent<BoxCollider2D>().isTrigger = true;
			Dive.Set(water.GetComponent<HazardTrait>(), "type", BiomeHazardType.Water);
			Play.Build.Object("Tiles", water);
			return water;
		}

		// A piece of a pool's edge or middle: its sprite repeats over the area it is stretched to.
		static GameObject WaterTile(string name)
		{
			GameObject tile = Play.Build.Object("Water " + name, null);
			Play.Build.Object("Tiled", tile, typeof(SpriteRenderer), typeof(TiledSpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Play.Build.Asset<Sprite>("Water " + name);
			return tile;
		}

		// The spray where something goes in or out of water: it is gone in a second.
		static GameObject Splash()
		{
			GameObject splash = Play.Build.Object("WaterEntrySpray", null, typeof(ParticleSystem), typeof(TimedDeactivateProperty));
			Dive.Set(splash.GetComponent<TimedDeactivateProperty>(), "duration", 1f);
			return splash;
		}

		// A piece of a beam, 4 wide: a whole one is a wall, a broken one gives way to the player.
		static GameObject Beam(string name)
		{
			GameObject beam = Play.Build.Object(name, null, typeof(SpriteRenderer), typeof(BoxCollider2D));
			beam.GetComponent<SpriteRenderer>().sprite = Play.Build.Asset<Sprite>(name);
			beam.GetComponent<BoxCollider2D>().size = new Vector2(4f, 1f);
			if (name.EndsWith("Break")) {
				beam.GetComponent<BoxCollider2D>().isTrigger = true;
				beam.AddComponent<Animator>();
				Dive.Set(Breakable(beam), "breakDuration", 0.3f);
			} else {
				beam.layer = Dive.WallLayer;
				beam.tag = "Wall";
			}
			return beam;
		}

		// A jet in the wall: its particles get ready, then it bursts and its hit box burns; a flame's second
		// particles go with the first, water's with the burst.
		static GameObject Jet(string name, string prep, string jet, string second)
		{
			GameObject root = Play.Build.Object(name, null, typeof(BoxCollider2D), typeof(DamagingTrait));
			BoxCollider2D box = root.GetComponent<BoxCollider2D>();
			box.size = new Vector2(12f, 2f);
			box.offset = new Vector2(-6f, 0f);
			box.isTrigger = true;
			root.GetComponent<DamagingTrait>().collide = box;
			GameObject first = Play.Build.Object(prep, root, typeof(ParticleSystem));
			GameObject burst = Play.Build.Object(jet, root, typeof(ParticleSystem));
			Play.Build.Object(second, name == "Flame Jet" ? first : burst, typeof(ParticleSystem));
			return root;
		}

		// A block that is a wall to land on, with the given parts; what it hurts it hurts with its box.
		static GameObject Block(string name, Vector2 size, Vector2 offset, params Type[] parts)
		{
			List<Type> types = new List<Type>(new Type[] { typeof(SpriteRenderer), typeof(BoxCollider2D) });
			types.AddRange(parts);
			GameObject block = Play.Build.Object(name, null, types.ToArray());
			block.GetComponent<SpriteRenderer>().sprite = Play.Build.Asset<Sprite>(name);
			block.GetComponent<BoxCollider2D>().size = size;
			block.GetComponent<BoxCollider2D>().offset = offset;
			block.layer = Dive.WallLayer;
			block.tag = "Wall";
			if (block.GetComponent<DamagingTrait>() != null)
				block.GetComponent<DamagingTrait>().collide = block.GetComponent<BoxCollider2D>();
			return block;
		}

		// An egg in a web on the wall: it hurts the player that runs into it, and an attack cracks it.
		static GameObject SpiderEgg()
		{
			GameObject egg = Trigger("Spider Egg", null, typeof(DamagingTrait));
			Play.Build.Object("Web", egg, typeof(Animator));
			BreakableProperty breakable = Breakable(egg);
			breakable.requireAttack = true;
			breakable.breakTag = "Egg";
			return egg;
		}

		// A sprite with a trigger box 2 by 2 and the given parts; what it hurts it hurts with that box.
		public static GameObject Trigger(string name, GameObject parent, params Type[] parts)
		{
			List<Type> types = new List<Type>(new Type[] { typeof(SpriteRenderer), typeof(BoxCollider2D) });
			types.AddRange(parts);
			GameObject go = Play.Build.Object(name, parent, types.ToArray());
			go.GetComponent<SpriteRenderer>().sprite = Play.Build.Asset<Sprite>(name);
			BoxCollider2D box = go.GetComponent<BoxCollider2D>();
			box.size = new Vector2(2f, 2f);
			box.isTrigger = true;
			if (go.GetComponent<DamagingTrait>() != null)
				go.GetComponent<DamagingTrait>().collide = box;
			return go;
		}

		// Breaks when hit, owned by no enemy, leaving no pieces.
		static BreakableProperty Breakable(GameObject go)
		{
			BreakableProperty breakable = go.AddComponent<BreakableProperty>();
			Dive.Set(breakable, "enemyOwner", Engine.None<CavernEnemy>());
			Dive.Set(breakable, "break_projectile", Engine.None<ProjectileTrait>());
			return breakable;
		}

		// A switch that turns gravity, and the camera with it, when the player falls through it.
		static GameObject GravitySwitch()
		{
			GameObject button = Trigger("Gravity Switch", null, typeof(GravitySwitchTrait));
			button.GetComponent<GravitySwitchTrait>().rend = button.GetComponent<SpriteRenderer>();
			return button;
		}

		// A portal: what falls in comes out of its pair.
		static GameObject Portal()
		{
			GameObject portal = Trigger("Portal", null, typeof(Animator), typeof(PortalTrait));
			PortalTrait trait = portal.GetComponent<PortalTrait>();
			trait.type = PortalTrait.PortalType.Sphere;
			trait.trigger = portal.GetComponent<BoxCollider2D>();
			trait.anim = portal.GetComponent<Animator>();
			trait.pairedPortal = Engine.None<PortalTrait>();
			trait.particle = Play.Build.Add<ParticleSystem>("Blast", portal);
			Dive.Set(trait, "blastPrefab", trait.particle);
			return portal;
		}

		// An asteroid turning in its lane; at a side of space its twins show across the other side.
		static GameObject Asteroid()
		{
			GameObject asteroid = Play.Build.Object("Asteroid", null, typeof(Rigidbody2D), typeof(TeleportAsteroid));
			asteroid.GetComponent<Rigidbody2D>().isKinematic = true;
			TeleportAsteroid trait = asteroid.GetComponent<TeleportAsteroid>();
			trait.asteroidC = Trigger("Rock", asteroid, typeof(DamagingTrait)).transform;
			trait.mirrorAsteroidL = Play.Build.Object("Rock Left", asteroid, typeof(SpriteRenderer)).transform;
			trait.mirrorAsteroidR = Play.Build.Object("Rock Right", asteroid, typeof(SpriteRenderer)).transform;
			trait.animations = new Animator[] { Play.Build.Add<Animator>("Twin", asteroid), Play.Build.Add<Animator>("Twin", asteroid) };
			return asteroid;
		}

		// The whale: it comes down to the top of the screen and breathes in and out.
		static GameObject Whale()
		{
			GameObject whale = Play.Build.Object("Whale", null, typeof(WhaleBehavior));
			Play.Build.Object("Whale Body", whale, typeof(SpriteRenderer), typeof(Animator)).GetComponent<SpriteRenderer>().sprite = Play.Build.Asset<Sprite>("Whale");
			return whale;
		}
	}
}

// The cavern's enemies, biome by biome: each kind's prefab with its movement, attack and traits, the shots and
// fragments they throw, and the generators that place them. Enemies are on a layer of their own.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Play
{
	public static partial class Enemies
	{
		public const int EnemyLayer = 12;

		public static void Register()
		{
			Engine.AddPrefab("Enemies/Bat", Bat);
			Engine.AddPrefab("Enemies/Spider", Spider);
			Engine.AddPrefab("Enemies/Fish", Fish);
			Engine.AddPrefab("Enemies/Jellyfish", Jellyfish);
			Engine.AddPrefab("Enemies/Brawler", Brawler);
			Engine.AddPrefab("Enemies/Boulder", Boulder);
			Engine.AddPrefab("Enemies/Spike", delegate { return Shot("Spike", typeof(DamagingTrait)); });
			Engine.AddPrefab("Enemies/Fragment", delegate { return Shot("Fragment", typeof(DamagingTrait)); });
			RegisterLoki();
			RegisterSand();
			RegisterCrag();
		}

		// Each biome's enemy generators.
		public static void Build(BaseLevelManager level)
		{
			foreach (Biome biome in level.biomes) {
				GameObject parent = Play.Build.Object("Enemies", biome.gameObject);
				List<CavernEnemyGenerator> generators = new List<CavernEnemyGenerator>();
				switch (biome.biomeType) {
				case BiomeType.Centauri_Crag:
					generators.Add(Generator(parent, "Bat", "Flying", 10));
					generators.Add(Generator(parent, "Spider", "Wall", 10));
					generators.Add(Generator(parent, "Boulder", "FlyingWallBuffer", 5));
					// chasing bats from 500m, below the first shift of Centauri's dives
					generators.Add(Generator(parent, "Chasing Bat", "Flying", 10));
					Dive.Set(generators[3], "activationDistance", -500f);
					break;
				case BiomeType.Calypso_Reef:
					generators.Add(Generator(parent, "Fish", "Flying", 10));
					generators.Add(Generator(parent, "Jellyfish", "FlyingWallBuffer", 5));
					// swimming shrimps from 350m, below the Archon Eel's first fight in Calypso's dives
					generators.Add(Generator(parent, "Swimming Shrimp", "Flying", 10));
					Dive.Set(generators[2], "activationDistance", -350f);
					break;
				case BiomeType.Centauri_Lava:
					generators.Add(Generator(parent, "Brawler", "Flying", 10));
					break;
				case BiomeType.Centauri_Spider:
					// jumping spiders from 1500m, below the queen's fights in her mission
					generators.Add(Generator(parent, "Jumping Spider", "Wall", 10));
					Dive.Set(generators[0], "activationDistance", -1500f);
					break;
				case BiomeType.Calypso_Sand:
					generators.Add(Generator(parent, "Seagull", "Flying", 10));
					generators.Add(Generator(parent, "Eel", "Wall", 10));
					generators.Add(Generator(parent, "Shrimp", "Wall", 10));
					break;
				case BiomeType.Calypso_Deep:
					generators.Add(Generator(parent, "Jellyfish", "FlyingWallBuffer", 10));
					break;
				case BiomeType.Loki_Station:
					generators.Add(Generator(parent, "Laser Brawler", "Flying", 10));
					generators.Add(Generator(parent, "Dash Pad", "FlyingWallBuffer", 5));
					generators.Add(Generator(parent, "Gravitazer", "FlyingWallBuffer", 5));
					break;
				case BiomeType.Loki_Space:
					generators.Add(Generator(parent, "Bombazer", "Flying", 10));
					break;
				}
				Dive.Set(biome, "enemyGenerators", generators);
			}
		}

		// A generator placing an enemy at a time from 150m, no more than two at once; a wall enemy stands on the
		// wall's edge, head down.
		static CavernEnemyGenerator Generator(GameObject parent, string enemy, string placement, int weight)
		{
			CavernEnemyGenerator generator = DiveEvents.Generator(parent, "Enemies/" + enemy);
			generator.gameObject.name = enemy + " Generator";
			Dive.Set(generator, "placementType", Enum.Parse(typeof(CavernEnemyGenerator).GetNestedType("EnemyPlacementType", System.Reflection.BindingFlags.NonPublic), placement));
			Dive.Set(generator, "activationDistance", -150f);
			Dive.Set(generator, "activationCooldown", Dive.Stat(40));
			Dive.Set(generator, "activationWeight", Dive.Stat(weight));
			Dive.Set(generator, "maxActive", Dive.Stat(2));
			if (placement == "Wall") {
				Dive.Set(generator, "enemyWrapperRotation", 180f);
			}
			return generator;
		}

		// An enemy: a root that moves by its traits, and a body 2 by 2 with the given parts that shows and is
		// hit, whose death animation puts the enemy back in its pool.
		static GameObject Enemy(string name, EnemyTypes type, Type[] traits, params Type[] parts)
		{
			List<Type> types = new List<Type>(new Type[] { typeof(Rigidbody2D), typeof(CavernEnemy) });
			types.AddRange(traits);
			GameObject root = Play.Build.Object(name, null, types.ToArray());
			root.layer = EnemyLayer;
			root.GetComponent<Rigidbody2D>().isKinematic = true;
			types = new List<Type>(new Type[] { typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Animator) });
			types.AddRange(parts);
			GameObject body = Play.Build.Object("Body", root, types.ToArray());
			body.layer = EnemyLayer;
			body.tag = "Enemy";
			body.GetComponent<SpriteRenderer>().sprite = Play.Build.Asset<Sprite>(name);
			body.GetComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
			body.GetComponent<BoxCollider2D>().isTrigger = true;
			body.GetComponent<Animator>().AddEvent("Die", 0.5f, "OnDeath");
			Dive.Set(root.GetComponent<CavernEnemy>(), "body", body.transform);
			Dive.Set(root.GetComponent<CavernEnemy>(), "enemyType", type);
			return root;
		}

		// An enemy that hurts the player on contact and dies to its attack.
		static GameObject Fighter(string name, EnemyTypes type, params Type[] traits)
		{
			return Enemy(name, type, traits, typeof(CavernEnemy_AnimationEvents), typeof(DamagingTrait), typeof(KillableTrait));
		}

		static Transform Point(GameObject parent, string name, float x, float y, float turn)
		{
			Transform point = Play.Build.Object(name, parent).transform;
			point.localPosition = new Vector3(x, y, 0f);
			point.localRotation = Quaternion.Euler(0f, 0f, turn);
			return point;
		}

		static BaseCavernGeneratorComponent.ModifieableStatF Rate(float seconds)
		{
			object rate = new BaseCavernGeneratorComponent.ModifieableStatF();
			Dive.Set(rate, "originalValue", seconds);
			return (BaseCavernGeneratorComponent.ModifieableStatF)rate;
		}

		// An attack shooting the given shot from a point of the enemy, turned as given.
		static AttackTrait_ShootProjectile Shooter(GameObject enemy, string shot, float turn, float every)
		{
			AttackTrait_ShootProjectile shoot = enemy.AddComponent<AttackTrait_ShootProjectile>();
			Dive.Set(shoot, "projectilePrefab", Resources.Load<Transform>("Enemies/" + shot));
			Dive.Set(shoot, "projectileEmitter", Point(enemy, "Mouth", 0f, 0f, turn));
			Dive.Set(shoot, "defaultScale", Vector3.one);
			Dive.Set(shoot, "fireRate", Rate(every));
			Dive.Set(shoot, "attackStartup", 0.3f);
			Dive.Set(shoot, "attackWrapup", 0.3f);
			return shoot;
		}

		// A bat: it hangs until the player passes it, then pursues it down the lanes.
		static GameObject Bat()
		{
			GameObject bat = Enemy("Bat", EnemyTypes.Bat1, new Type[] { typeof(PursuerMovementTrait) }, typeof(Bat_AnimationEvents), typeof(DamagingTrait), typeof(KillableTrait));
			PursuerMovementTrait pursuit = bat.GetComponent<PursuerMovementTrait>();
			Dive.Set(pursuit, "canSwitchLanes", true);
			Dive.Set(pursuit, "brakeBehaviour", true);
			Dive.Set(pursuit, "detectDistance", -5f);
			return bat;
		}

		// A wall spider: it sees the player from 40 above and runs down the wall after it while the wall holds.
		static GameObject Spider()
		{
			GameObject spider = Fighter("Spider", EnemyTypes.Spider1, typeof(MovementTrait_WallPursuit));
			Dive.Set(spider.GetComponent<CavernEnemy>(), "enemyMovementType", EnemyMovementType.Ground);
			object check = Activator.CreateInstance(typeof(BaseMovementTrait).GetNestedType("GroundCheck", System.Reflection.BindingFlags.NonPublic), true);
			Dive.Set(check, "root", spider.transform);
			Dive.Set(check, "floorCheck", Point(spider, "Floor Check", -2.5f, 0f, 0f));
			Dive.Set(check, "obstacleCheck", Point(spider, "Obstacle Check", 1f, 0f, 0f));
			Dive.Set(spider.GetComponent<MovementTrait_WallPursuit>(), "groundCheck", check);
			return spider;
		}

		// A fish drifting slowly up the cavern; it darts up when the player comes close above it.
		static GameObject Fish()
		{
			GameObject fish = Fighter("Fish", EnemyTypes.Fish1, typeof(MovementTrait_Constant));
			fish.GetComponent<MovementTrait_Constant>().TargetSpeed = new Vector2(0f, -3f);
			DetectProperty detect = fish.transform.Find("Body").gameObject.AddComponent<DetectProperty>();
			Dive.Set(detect, "_detectDistance", 10f);
			Dive.Set(detect, "onDetect_slowdownActive", true);
			Dive.Set(detect, "speedChangeY", -6f);
			return fish;
		}

		// A jellyfish swimming from wall to wall: the player bounces off it, and its attack breaks it.
		static GameObject Jellyfish()
		{
			GameObject jelly = Enemy("Jellyfish", EnemyTypes.Jellyfish, new Type[] { typeof(PatrolMovementTrait), typeof(BounceTrait), typeof(BreakableProperty) }, typeof(CavernEnemy_AnimationEvents));
			PatrolMovementTrait patrol = jelly.GetComponent<PatrolMovementTrait>();
			patrol.TargetSpeed = new Vector2(4f, 0f);
			Dive.Set(patrol, "rayFacing", PatrolMovementTrait.RaycastFacing.Right);
			Dive.Set(patrol, "detectWallDist", 2f);
			Dive.Set(patrol, "turnDuration", 0.5f);
			Dive.Set(jelly.GetComponent<BounceTrait>(), "bounceReactionTrigger", Enum.Parse(typeof(BounceTrait).GetNestedType("BounceReactionTriggers", System.Reflection.BindingFlags.NonPublic), "OnIdleContact"));
			Breakable(jelly.GetComponent<BreakableProperty>(), "Jellyfish", 0);
			Dive.Set(jelly.GetComponent<BreakableProperty>(), "manualBreakTrigger", true);
			return jelly;
		}

		// A brawler coming up from below to close in on the player; when close it escapes up past it, throwing a
		// spike up at it as it goes.
		static GameObject Brawler()
		{
			GameObject brawler = Fighter("Brawler", EnemyTypes.Brawler, typeof(MovementTrait_BottomPursuit));
			MovementTrait_BottomPursuit pursuit = brawler.GetComponent<MovementTrait_BottomPursuit>();
			pursuit.escapeAttack = Shooter(brawler, "Spike", 180f, 100f);
			Dive.Set(pursuit, "initialChaseVal", 40f);
			Dive.Set(pursuit, "chaseIncrement", 5f);
			Dive.Set(pursuit, "escapeVal", 12f);
			Dive.Set(pursuit, "escapeSpeed", 20f);
			brawler.transform.Find("Body").GetComponent<Animator>().AddEvent("Escape", 0.5f, "OnEscapeAttack");
			return brawler;
		}

		// A boulder: it hurts the player that runs into it; an attack breaks it for star stuff and throws its
		// fragments about.
		static GameObject Boulder()
		{
			GameObject boulder = Enemy("Boulder", EnemyTypes.Spider3, new Type[] { typeof(DamagingTrait), typeof(BreakableProperty) });
			BreakableProperty breakable = boulder.GetComponent<BreakableProperty>();
			Breakable(breakable, "Boulder", 3);
			breakable.requireAttack = true;
			Dive.Set(breakable, "starstuffOnBreak", true);
			Dive.Set(breakable, "starstuffGain", 5);
			return boulder;
		}

		// Breaks with its animation in half a second, throwing that many fragments.
		static void Breakable(BreakableProperty breakable, string tag, int fragments)
		{
			Dive.Set(breakable, "enemyOwner", Engine.None<CavernEnemy>());
			Dive.Set(breakable, "breakDuration", 0.5f);
			breakable.breakTag = tag;
			Dive.Set(breakable, "break_projectile", fragments > 0 ? Resources.Load<ProjectileTrait>("Enemies/Fragment") : Engine.None<ProjectileTrait>());
			Dive.Set(breakable, "break_amount", fragments);
			Dive.Set(breakable, "break_spread", 360f / Mathf.Max(fragments, 1));
		}

		// A shot 1 by 1 flying straight on, hurting (or stunning) the player; it breaks on what it hits.
		static GameObject Shot(string name, Type hurt)
		{
			GameObject shot = Play.Build.Object(name, null, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(ProjectileTrait), hurt);
			shot.layer = EnemyLayer;
			shot.GetComponent<SpriteRenderer>().sprite = Play.Build.Asset<Sprite>(name);
			shot.GetComponent<BoxCollider2D>().size = Vector2.one;
			shot.GetComponent<BoxCollider2D>().isTrigger = true;
			shot.GetComponent<Rigidbody2D>().isKinematic = true;
			ProjectileTrait projectile = shot.GetComponent<ProjectileTrait>();
			Dive.Set(projectile, "defaultVelocity", 12f);
			Dive.Set(projectile, "nonForceMovement", true);
			BreakableProperty breakable = shot.AddComponent<BreakableProperty>();
			Dive.Set(breakable, "enemyOwner", Engine.None<CavernEnemy>());
			Dive.Set(breakable, "break_projectile", Engine.None<ProjectileTrait>());
			Dive.Set(breakable, "breakDuration", 0.2f);
			return shot;
		}
	}
}

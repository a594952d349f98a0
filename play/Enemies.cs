// The cavern's enemies, biome by biome: each kind's prefab with its movement, attack and traits, the shots and
// fragments they throw, and the generators that place them. Enemies are on a layer of their own.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Play
{
	public static class Enemies
	{
		public const int EnemyLayer = 12;

		public static void Register()
		{
			Engine.AddPrefab("Enemies/Bat", Bat);
			Engine.AddPrefab("Enemies/Hornet", Hornet);
			Engine.AddPrefab("Enemies/Spider", delegate { return Crawler("Spider", EnemyTypes.Spider1); });
			Engine.AddPrefab("Enemies/Jumping Spider", delegate { return Jumper("Jumping Spider", EnemyTypes.Spider3); });
			Engine.AddPrefab("Enemies/Shrimp", delegate { return Jumper("Shrimp", EnemyTypes.Shrimp1); });
			Engine.AddPrefab("Enemies/Fish", Fish);
			Engine.AddPrefab("Enemies/Seagull", Seagull);
			Engine.AddPrefab("Enemies/Jellyfish", Jellyfish);
			Engine.AddPrefab("Enemies/Brawler", Brawler);
			Engine.AddPrefab("Enemies/Bombazer", Bombazer);
			Engine.AddPrefab("Enemies/Gravitazer", Gravitazer);
			Engine.AddPrefab("Enemies/Circler", Circler);
			Engine.AddPrefab("Enemies/Boulder", Boulder);
			Engine.AddPrefab("Enemies/Egg", Egg);
			Engine.AddPrefab("Enemies/Dash Pad", DashPad);
			Engine.AddPrefab("Enemies/Web", delegate { return Shot("Web", typeof(ProjectileTrait), typeof(StunningProperty)); });
			Engine.AddPrefab("Enemies/Spike", delegate { return Shot("Spike", typeof(ProjectileTrait), typeof(DamagingTrait)); });
			Engine.AddPrefab("Enemies/Bomb", delegate { return Shot("Bomb", typeof(ProjectileTrait), typeof(DamagingTrait)); });
			Engine.AddPrefab("Enemies/Orb", delegate { return Shot("Orb", typeof(ProjectileScreenBounceTrait), typeof(BounceProjectileTrait), typeof(Animator)); });
			Engine.AddPrefab("Enemies/Fragment", delegate { return Shot("Fragment", typeof(ProjectileTrait), typeof(DamagingTrait)); });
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
					break;
				case BiomeType.Calypso_Reef:
					generators.Add(Generator(parent, "Fish", "Flying", 10));
					generators.Add(Generator(parent, "Jellyfish", "FlyingWallBuffer", 5));
					break;
				case BiomeType.Calypso_Sand:
					generators.Add(Generator(parent, "Shrimp", "Wall", 10));
					generators.Add(Generator(parent, "Seagull", "Flying", 5));
					break;
				case BiomeType.Calypso_Deep:
					generators.Add(Generator(parent, "Jellyfish", "FlyingWallBuffer", 10));
					break;
				}
				Dive.Set(biome, "enemyGenerators", generators);
			}
		}

		// A generator placing an enemy at a time from 150m, no more than two at once; a wall enemy stands on the
		// wall's edge, head down.
		static CavernEnemyGenerator Generator(GameObject parent, string enemy, string placement, int weight)
		{
			CavernEnemyGenerator generator = Play.Build.Add<CavernEnemyGenerator>(enemy + " Generator", parent);
			Dive.Set(generator, "enemyPrefab", Resources.Load<CavernEnemy>("Enemies/" + enemy));
			Dive.Set(generator, "placementType", Enum.Parse(typeof(CavernEnemyGenerator).GetNestedType("EnemyPlacementType", System.Reflection.BindingFlags.NonPublic), placement));
			Dive.Set(generator, "activationDistance", -150f);
			Dive.Set(generator, "activationCooldown", Dive.Stat(40));
			Dive.Set(generator, "activationWeight", Dive.Stat(weight));
			Dive.Set(generator, "scaleX", 1f);
			Dive.Set(generator, "scaleY", 1f);
			Dive.Set(generator, "maxPerRow", 2);
			Dive.Set(generator, "maxPlaceable", Dive.Stat(1));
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

		// A hornet: a pursuer whose squad's leader lunges down at the player once above it in its lane.
		static GameObject Hornet()
		{
			GameObject hornet = Fighter("Hornet", EnemyTypes.Bat3, typeof(PursuerMovementTrait), typeof(LungeAttackTrait));
			PursuerMovementTrait pursuit = hornet.GetComponent<PursuerMovementTrait>();
			Dive.Set(pursuit, "canSwitchLanes", true);
			Dive.Set(pursuit, "detectDistance", -5f);
			LungeAttackTrait lunge = hornet.GetComponent<LungeAttackTrait>();
			Dive.Set(lunge, "attackSpeed", new Vector2(0f, -40f));
			Dive.Set(lunge, "attackStartup", 0.3f);
			Dive.Set(lunge, "attackDuration", 0.5f);
			return hornet;
		}

		// A wall spider: it sees the player from 40 above and runs down the wall after it while the wall holds.
		static GameObject Crawler(string name, EnemyTypes type)
		{
			GameObject spider = Fighter(name, type, typeof(MovementTrait_WallPursuit));
			Dive.Set(spider.GetComponent<CavernEnemy>(), "enemyMovementType", EnemyMovementType.Ground);
			object check = Activator.CreateInstance(typeof(BaseMovementTrait).GetNestedType("GroundCheck", System.Reflection.BindingFlags.NonPublic), true);
			Dive.Set(check, "root", spider.transform);
			Dive.Set(check, "floorCheck", Point(spider, "Floor Check", -2.5f, 0f, 0f));
			Dive.Set(check, "obstacleCheck", Point(spider, "Obstacle Check", 1f, 0f, 0f));
			Dive.Set(spider.GetComponent<MovementTrait_WallPursuit>(), "groundCheck", check);
			return spider;
		}

		// A spider or shrimp on the wall that leaps across the cavern once it has seen the player for a while,
		// spitting webs at the lanes it crosses, and dies on the far wall.
		static GameObject Jumper(string name, EnemyTypes type)
		{
			GameObject jumper = Crawler(name, type);
			AttackTrait_SuicideJump jump = jumper.AddComponent<AttackTrait_SuicideJump>();
			Dive.Set(jump, "willToLiveCountdown", 1f);
			Dive.Set(jump, "jumpSpeed", 20f);
			Dive.Set(jump, "jumpFireRate", 2);
			Dive.Set(jump, "wallCheckTransform", Point(jumper, "Wall Check", 0f, 0f, 0f));
			Dive.Set(jump, "jumpSecondaryAttack", Shooter(jumper, "Web", 0f, 100f));
			jumper.GetComponent<CavernEnemy>().primaryAttack = jump;
			return jumper;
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

		// A gull that chases the player down its lane and breaks its neck on a wall it flies into.
		static GameObject Seagull()
		{
			GameObject gull = Fighter("Seagull", EnemyTypes.Seagull2, typeof(ChaseTrait), typeof(WallDeathTrait));
			gull.GetComponent<Rigidbody2D>().isKinematic = false;
			gull.GetComponent<Rigidbody2D>().gravityScale = 0f;
			gull.transform.Find("Body").GetComponent<BoxCollider2D>().isTrigger = false;
			ChaseTrait chase = gull.GetComponent<ChaseTrait>();
			Dive.Set(chase, "chaseSpeed", -20f);
			Dive.Set(chase, "waitSpeed", -6f);
			Dive.Set(chase, "detectDistance", 5f);
			return gull;
		}

		// A jellyfish swimming from wall to wall: the player bounces off it, and its attack breaks it.
		static GameObject Jellyfish()
		{
			GameObject jelly = Enemy("Jellyfish", EnemyTypes.Jellyfish, new Type[] { typeof(PatrolMovementTrait) }, typeof(CavernEnemy_AnimationEvents), typeof(BounceTrait), typeof(BreakableProperty));
			PatrolMovementTrait patrol = jelly.GetComponent<PatrolMovementTrait>();
			patrol.TargetSpeed = new Vector2(4f, 0f);
			Dive.Set(patrol, "rayFacing", PatrolMovementTrait.RaycastFacing.Right);
			Dive.Set(patrol, "detectWallDist", 2f);
			Dive.Set(patrol, "turnDuration", 0.5f);
			GameObject body = jelly.transform.Find("Body").gameObject;
			Dive.Set(body.GetComponent<BounceTrait>(), "bounceReactionTrigger", Enum.Parse(typeof(BounceTrait).GetNestedType("BounceReactionTriggers", System.Reflection.BindingFlags.NonPublic), "OnIdleContact"));
			Breakable(body.GetComponent<BreakableProperty>(), "Jellyfish", 0);
			Dive.Set(body.GetComponent<BreakableProperty>(), "manualBreakTrigger", true);
			return jelly;
		}

		// A brawler coming up from below to close in on the player; when close it escapes up past it, throwing a
		// spike down as it goes.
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

		// A bomb that rises at the player; once past it, it blows up and drops its bomb.
		static GameObject Bombazer()
		{
			GameObject bomber = Fighter("Bombazer", EnemyTypes.Bombazer, typeof(MovementTrait_Constant), typeof(AttackTrait_SuicideBomb));
			bomber.GetComponent<MovementTrait_Constant>().TargetSpeed = new Vector2(0f, -8f);
			AttackTrait_SuicideBomb bomb = bomber.GetComponent<AttackTrait_SuicideBomb>();
			Dive.Set(bomb, "projectileEmitter", Point(bomber, "Hatch", 0f, 0f, 0f));
			Dive.Set(bomb, "bombPrefab", Resources.Load<ProjectileTrait>("Enemies/Bomb"));
			return bomber;
		}

		// A turret on the wall shooting orbs that fall with the screen, bounce from wall to wall and push the
		// player aside.
		static GameObject Gravitazer()
		{
			GameObject turret = Fighter("Gravitazer", EnemyTypes.Gravitazer);
			Shooter(turret, "Orb", 0f, 2f);
			return turret;
		}

		// A circler: it comes up from below the screen and circles in on the player, pushing it aside, faster
		// for a moment when its animation bursts.
		static GameObject Circler()
		{
			GameObject circler = Enemy("Circler", EnemyTypes.Seagull2, new Type[] { typeof(MovementTrait_Metroid) }, typeof(CavernEnemy_AnimationEvents), typeof(PushingTrait), typeof(KillableTrait));
			GameObject body = circler.transform.Find("Body").gameObject;
			Dive.Set(body.AddComponent<MetroidMovementAnimationEvents>(), "movement", circler.GetComponent<MovementTrait_Metroid>());
			return circler;
		}

		// A boulder: it hurts the player that runs into it; an attack breaks it for star stuff and throws its
		// fragments about.
		static GameObject Boulder()
		{
			GameObject boulder = Enemy("Boulder", EnemyTypes.Spider3, new Type[0], typeof(DamagingTrait), typeof(BreakableProperty));
			BreakableProperty breakable = boulder.transform.Find("Body").GetComponent<BreakableProperty>();
			Breakable(breakable, "Boulder", 3);
			breakable.requireAttack = true;
			Dive.Set(breakable, "starstuffOnBreak", true);
			Dive.Set(breakable, "starstuffGain", 5);
			return boulder;
		}

		// An egg that bursts when the player comes near, throwing its fragments about.
		static GameObject Egg()
		{
			GameObject egg = Enemy("Egg", EnemyTypes.Spider3, new Type[0], typeof(BreakableProperty), typeof(ProximityBreakTrigger));
			GameObject body = egg.transform.Find("Body").gameObject;
			Breakable(body.GetComponent<BreakableProperty>(), "BouncyEggs", 4);
			body.GetComponent<ProximityBreakTrigger>().breakProp = body.GetComponent<BreakableProperty>();
			return egg;
		}

		// A dash pad turning on the spot: the player that falls through it is boosted far beyond its speed.
		static GameObject DashPad()
		{
			GameObject pad = Enemy("Dash Pad", EnemyTypes.Spider3, new Type[] { typeof(SpinningTrait) }, typeof(SuperBoostTrait));
			pad.GetComponent<SpinningTrait>().torque = 6f;
			Dive.Set(pad.GetComponent<CavernEnemy>(), "invincible", true);
			return pad;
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

		// A shot 1 by 1 moving as its projectile trait has it; it breaks on what it hits.
		static GameObject Shot(string name, params Type[] parts)
		{
			List<Type> types = new List<Type>(new Type[] { typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D) });
			types.AddRange(parts);
			GameObject shot = Play.Build.Object(name, null, types.ToArray());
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
			Dive.Set(breakable, "ignoreWall", name == "Orb");
			return shot;
		}
	}
}

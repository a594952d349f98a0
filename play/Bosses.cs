// The bosses of the dive and the prefabs they bring: the Spider Queen with its distant and close bodies, the
// skeleton and animator events that time its attacks, its laser, rocks and minions.
using System;
using UnityEngine;
using Spine.Unity;

namespace Play
{
	public static class Bosses
	{
		public static void Register()
		{
			Engine.AddPrefab("Boss/Spider Queen Distant", QueenDistant);
			Engine.AddPrefab("Boss/Spider Queen Close", QueenClose);
			Engine.AddPrefab("Boss/Falling Rock", delegate { return DiveEvents.Debris("Falling Rock"); });
		}

		// One of the black hole's bosses (the level keeps those its setup keeps), or Centauri's boss in Centauri's dive.
		public static void Build(BaseLevelManager level)
		{
			if (level.blackHoleDive)
				level.blackHoleBossesInUse.Add(SpiderQueen(level));
			else if (level.DefaultBiome.biomeType == BiomeType.Centauri_Crag)
				Dive.Set(level.eventManager, "bossEvent", SpiderQueen(level));
		}

		// The Spider Queen: she watches from afar and drops rocks, then comes close to shoot webs and lasers and
		// lunge past the player, who can hit her three times; her fight is held in the spider biome.
		static CavernBoss_SpiderQueen SpiderQueen(BaseLevelManager level)
		{
			CavernBoss_SpiderQueen queen = Play.Build.Add<CavernBoss_SpiderQueen>("Spider Queen", level.gameObject);
			Dive.Set(queen, "eventType", CavernEventType.Boss_SpiderQueen);
			Dive.Set(queen, "activationDistance", -300f);
			Dive.Set(queen, "activationCooldown", Dive.Stat(600));
			Dive.Set(queen, "activationWeight", Dive.Stat(10));
			Dive.Set(queen, "overrideRowLayout", true);
			queen.bossBiomeOverride = Array.Find(level.biomes, delegate(Biome b) { return b.biomeType == BiomeType.Centauri_Spider; });
			CavernEvent_BiomeShift shift = Play.Build.Add<CavernEvent_BiomeShift>("Boss Biome Shift", queen.gameObject);
			Dive.Set(shift, "biomeConfig", new CavernEvent_BiomeShift.BiomeShiftConfig(true, BiomeType.NULL, true));
			Dive.Set(queen, "biomeTransitioner", shift);
			CavernLayout_Resize resize = Dive.Resize(Dive.Layout<CavernLayout_Resize>(queen.gameObject, CavernLayoutType.Resize, 0), 3, 9, 2);
			Dive.Set(resize, "forceDirection", true);
			Dive.Set(resize, "forceDirectionOverride", Enum.Parse(typeof(CavernLayout_Resize).GetNestedType("CavernShiftDirection", System.Reflection.BindingFlags.NonPublic), "Center"));
			Dive.Set(queen, "biomeResizer", resize);
			Dive.Set(queen, "prefabBackground", Resources.Load<Transform>("Boss/Spider Queen Distant"));
			Dive.Set(queen, "prefabForeground", Resources.Load<Transform>("Boss/Spider Queen Close"));
			Dive.Set(queen, "prefabMinionGenerator", DiveEvents.Generator(queen.gameObject, "Enemies/Spider"));
			Dive.Set(queen, "minionTimer", 5f);
			Dive.Set(queen, "maxMinionAmount", 1);
			Dive.Set(queen, "rockObstacle", DiveEvents.Obstacle<CavernObstacle_FreeFloatingObstacle>(queen.gameObject, "Floating Rocks", CavernObstacleObjectType.WebbedRock, CavernObstacle.PlacementType.FloatingLane, "Rock"));
			Dive.Set(queen, "rockAttack", DiveEvents.Debris<CavernEvent_FallingDebris>(queen.gameObject, CavernEventType.FallingDebris, 0f, "Boss/Falling Rock"));
			foreach (string field in new string[] { "maxHealth", "weakeanedThreshold", "hitLimit" })
				Dive.Set(queen, field, 3);
			Dive.Set(queen, "phaseDistant1LoopLength", 2);
			foreach (string field in new string[] { "distantMoveSpeed", "distantTurnSpeed", "closeMoveSpeed", "idleCooldown", "lungeAttackStartup", "lungeAttackWindedCount" })
				Dive.Set(queen, field, 1f);
			Dive.Set(queen, "oreFrequency", 1f);
			Dive.Set(queen, "rockAttackStartup", 0f);
			Dive.Set(queen, "rockAttackCooldown", 3f);
			Dive.Set(queen, "closeAttackCooldown", 1.5f);
			Dive.Set(queen, "obstacleCooldown", 40f);
			Dive.Set(queen, "phaseIntroLength", 60f);
			Dive.Set(queen, "phaseDyingLength", 40f);
			return queen;
		}

		// The queen far off behind the cavern: she leaps (her rock fall lands) and settles.
		static GameObject QueenDistant()
		{
			GameObject queen = Play.Build.Object("Spider Queen Distant", null, typeof(SpriteRenderer), typeof(Animator), typeof(SkeletonAnimation), typeof(CavernBoss), typeof(CavernBoss_AnimationEvents));
			queen.GetComponent<SpriteRenderer>().sprite = Play.Build.Asset<Sprite>("Spider Queen Distant");
			queen.GetComponent<Animator>().AddEvent("Attack", 1f, "RockAttackImpact");
			queen.GetComponent<Animator>().AddEvent("Attack", 1.5f, "IdleState");
			return queen;
		}

		// The queen up close: a body that the player's boost hits, a skeleton whose animations shoot webs and fire
		// the laser from the head, and the laser that burns down her lane.
		static GameObject QueenClose()
		{
			GameObject queen = Play.Build.Object("Spider Queen Close", null, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(CavernBoss), typeof(KillableTrait), typeof(MovementTrait_Pursuit), typeof(AttackTrait_ShootProjectile));
			queen.GetComponent<Rigidbody2D>().isKinematic = true;
			queen.GetComponent<BoxCollider2D>().size = new Vector2(8f, 6f);
			queen.GetComponent<BoxCollider2D>().isTrigger = true;
			GameObject body = Play.Build.Object("Spider Queen Close Body", queen, typeof(SpriteRenderer), typeof(Animator), typeof(SkeletonAnimation), typeof(CavernBoss_AnimationEvents));
			body.GetComponent<SpriteRenderer>().sprite = Play.Build.Asset<Sprite>("Spider Queen Close");
			Dive.Set(queen.GetComponent<CavernBoss>(), "body", body.transform);
			Dive.Set(queen.GetComponent<CavernBoss>(), "ignoreCleanup", true);
			MovementTrait_Pursuit pursuit = queen.GetComponent<MovementTrait_Pursuit>();
			Dive.Set(pursuit, "canSwitchLanes", true);
			Dive.Set(pursuit, "detectDistance", 0f);

			SkeletonAnimation skeleton = body.GetComponent<SkeletonAnimation>();
			skeleton.AddTrigger("attack_web", "Web");
			skeleton.AddEvent("Web", 0.5f, "Web Shot");
			skeleton.AddEvent("Web", 1f, "Is Idle");
			skeleton.SetDuration("Web", 1f);
			skeleton.AddTrigger("attack_straightLaser", "Laser");
			skeleton.AddEvent("Laser", 0.5f, "Laser Charge");
			skeleton.AddEvent("Laser", 1f, "Laser Fire Start");
			skeleton.AddEvent("Laser", 2f, "Laser Fire End");
			skeleton.AddEvent("Laser", 2.2f, "Is Idle");
			skeleton.SetDuration("Laser", 2.2f);

			GameObject head = Play.Build.Object("Head bone", body);
			head.transform.localPosition = new Vector3(0f, -3f, 0f);
			Play.Build.Object("Eye Trail", head, typeof(ParticleSystem));
			Play.Build.Object("Laser Particles", head, typeof(ParticleSystem));
			GameObject laser = DiveEvents.Trigger("Laser", head, typeof(Animator), typeof(DamagingTrait));
			laser.GetComponent<BoxCollider2D>().size = new Vector2(2f, 60f);
			laser.GetComponent<BoxCollider2D>().offset = new Vector2(0f, -30f);
			laser.GetComponent<BoxCollider2D>().enabled = false;
			laser.GetComponent<SpriteRenderer>().enabled = false;

			AttackTrait_ShootProjectile web = queen.GetComponent<AttackTrait_ShootProjectile>();
			Dive.Set(web, "projectilePrefab", Resources.Load<Transform>("Dive/Web Shot"));
			Dive.Set(web, "projectileEmitter", head.transform);
			Dive.Set(web, "defaultScale", Vector3.one);
			Dive.Set(web, "defaultRotation", 0f);
			return queen;
		}
	}
}

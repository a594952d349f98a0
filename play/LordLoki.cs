// Lord Loki, Loki's boss: the event with its phases and generators, the far body that fires lane lasers in the
// chases, the near body with its tentacles, eye laser and gravity switches in the close phase, and his lasers.
using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

namespace Play
{
	public static class LordLoki
	{
		public static void Register()
		{
			Engine.AddPrefab("Dive/Lord Loki BG", FarBody);
			Engine.AddPrefab("Dive/Lord Loki FG", NearBody);
			Engine.AddPrefab("Dive/Loki Laser", LaneLaser);
			Engine.AddPrefab("Dive/Loki Tentacle", Tentacle);
		}

		// One of the black hole's bosses (the level keeps those its setup keeps), or the boss of Loki's own dive.
		public static void Build(BaseLevelManager level)
		{
			if (level.blackHoleDive)
				level.blackHoleBossesInUse.Add(Boss());
			else if (level.biomes[0].biomeType == BiomeType.Loki_Crater)
				Dive.Set(level.eventManager, "bossEvent", Boss());
		}

		// The event: its biomes, resizer and shift, the chases' obstacles and enemies, the close phase's obstacles.
		static CavernBoss_LordLoki Boss()
		{
			CavernBoss_LordLoki loki = Play.Build.Add<CavernBoss_LordLoki>("Lord Loki", null);
			Dive.Set(loki, "eventType", CavernEventType.Boss_LordLoki);
			Dive.Set(loki, "activationDistance", -1200f);
			Dive.Set(loki, "activationCooldown", Dive.Stat(2000));
			Dive.Set(loki, "activationWeight", Dive.Stat(10));
			loki.bossBiomeOverride = Arena();
			Dive.Set(loki, "closeEncounterBiome", Arena());
			Dive.Set(loki, "biomeTransitioner", Play.Build.Add<CavernEvent_BiomeShift>("Boss Shift", loki.gameObject));
			CavernLayout_Resize resizer = Play.Build.Add<CavernLayout_Resize>("Boss Resizer", loki.gameObject);
			Dive.Set(resizer, "activationCooldown", Dive.Stat(40));
			Dive.Set(resizer, "xSizeMin", Dive.Stat(5));
			Dive.Set(resizer, "xSizeMax", Dive.Stat(14));
			Dive.Set(resizer, "xGrowthMax", Dive.Stat(2));
			Dive.Set(resizer, "rowSkipMax", Dive.Stat(1));
			Dive.Set(loki, "biomeResizer", resizer);
			loki.lokiPrefabBG = Resources.Load<Transform>("Dive/Lord Loki BG");
			loki.lokiPrefabFG = Resources.Load<Transform>("Dive/Lord Loki FG");
			loki.laserPrefab = Resources.Load<Transform>("Dive/Loki Laser");
			loki.tentacleShooterPrefab = Resources.Load<Transform>("Dive/Loki Tentacle");
			loki.introLength = 100f;
			loki.initialChaseLength = 200f;
			loki.advancedChaseLength = 200f;
			loki.phaseDyingLength = 100f;
			loki.pursuiteFactor = 4f;
			loki.boostFactor = 8f;
			loki.superBoostFactor = 8f;
			loki.brakeFactor = 12f;

			GameObject parts = Play.Build.Object("Generators", loki.gameObject);
			loki.phase1Obstacles = Obstacles(parts, "Wall Pusher", "Portal");
			loki.phase2Obstacles = Obstacles(parts, "Wall Crusher", "Portal");
			CavernEnemyGenerator enemies = DiveEvents.Generator(parts, "Dive/Enemy");
			Dive.Set(enemies, "activationCooldown", Dive.Stat(40));
			Dive.Set(enemies, "activationWeight", Dive.Stat(10));
			loki.phase2Enemies = new List<CavernEnemyGenerator>(new CavernEnemyGenerator[] { enemies });
			loki.phaseCloseObstaclesUnflipped = new List<CavernObstacle>(new CavernObstacle[] {
				DiveEvents.Floating(parts, "Gravity Switch", CavernObstacleObjectType.WebbedShot_Normal, null) });
			loki.phaseCloseObstaclesFlipped = Obstacles(parts, "Wall Pusher");
			return loki;
		}

		// The boss's biome: an open cavern.
		static Biome Arena()
		{
			Biome arena = Dive.Biome(BiomeType.Boss);
			CavernLayout_Open open = Play.Build.Add<CavernLayout_Open>("Arena", arena.gameObject);
			Dive.Set(open, "cavernType", CavernLayoutType.Normal);
			Dive.Set(open, "activationCooldown", Dive.Stat(40));
			Dive.Set(open, "activationWeight", Dive.Stat(10));
			Dive.Set(arena, "potentialLayoutTypes", new List<CavernLayout>(new CavernLayout[] { open }));
			return arena;
		}

		static List<CavernObstacle> Obstacles(GameObject parent, params string[] prefabs)
		{
			List<CavernObstacle> list = new List<CavernObstacle>();
			foreach (string prefab in prefabs)
				list.Add(DiveEvents.Custom(parent, prefab));
			return list;
		}

		// Loki far below in the chases: a skeleton that rises, idles and fires at the lanes.
		static GameObject FarBody()
		{
			GameObject body = Play.Build.Object("Lord Loki BG", null, typeof(SkeletonAnimation));
			SkeletonAnimation skeleton = body.GetComponent<SkeletonAnimation>();
			skeleton.SetDuration("Start", 2.667f);
			skeleton.SetDuration("Idle", 4.333f);
			foreach (string laser in new string[] { "Laser_L", "Laser_M", "Laser_R" })
				skeleton.SetDuration(laser, 1.5f);
			return body;
		}

		// Loki close by: the body the player hits, the tentacles' places, the eye laser and the gravity switches.
		static GameObject NearBody()
		{
			GameObject root = Play.Build.Object("Lord Loki FG", null, typeof(SkeletonAnimation), typeof(Rigidbody2D), typeof(CavernBoss));
			root.GetComponent<Rigidbody2D>().isKinematic = true;
			SkeletonAnimation skeleton = root.GetComponent<SkeletonAnimation>();
			foreach (string name in Enum.GetNames(typeof(CavernBoss_LordLoki.LordLokiFGAnimationNames)))
				skeleton.SetDuration(name, name == "Hurt" ? 0.333f : 3.733f);
			GameObject body = Trigger("Loki Head", root, new Vector2(12f, 50f), typeof(KillableTrait));
			body.transform.localPosition = new Vector3(4f, 25f, 0f);
			body.tag = "Enemy";
			Dive.Set(root.GetComponent<CavernBoss>(), "body", body.transform);

			GameObject options = Play.Build.Object("Tentacle Options", root);
			for (int i = 0; i < 11; i++)
				Play.Build.Object("Tentacle Option", options).transform.localPosition = new Vector3(i * 4f - 20f, 0f, 0f);
			GameObject laser = Play.Build.Object("Lord Loki Laser Close", root, typeof(Animator));
			laser.transform.localPosition = new Vector3(4f, 50f, 0f);
			GameObject switches = Play.Build.Object("Gravity Switches", root);
			foreach (float x in new float[] { -16f, 24f }) {
				GravitySwitchTrait button = Trigger("Gravity Switch", switches, new Vector2(2f, 2f), typeof(GravitySwitchTrait)).GetComponent<GravitySwitchTrait>();
				button.transform.localPosition = new Vector3(x, 50f, 0f);
				button.rend = button.GetComponent<SpriteRenderer>();
				button.resetYPos = true;
			}
			return root;
		}

		// A laser down a lane from far below: it burns for a moment and is gone.
		static GameObject LaneLaser()
		{
			GameObject laser = Trigger("Loki Laser", null, new Vector2(2f, 60f), typeof(DamagingTrait), typeof(TimedDeactivateProperty));
			Dive.Set(laser.GetComponent<TimedDeactivateProperty>(), "duration", 1.5f);
			return laser;
		}

		// A tentacle that comes out of Loki and fires a beam away from him, along his up.
		static GameObject Tentacle()
		{
			GameObject tentacle = Play.Build.Object("Loki Tentacle", null, typeof(SpriteRenderer), typeof(TimedDeactivateProperty));
			tentacle.tag = "CodeIgnore";
			tentacle.GetComponent<SpriteRenderer>().sprite = Play.Build.Asset<Sprite>("Loki Tentacle");
			Dive.Set(tentacle.GetComponent<TimedDeactivateProperty>(), "duration", 1f);
			Trigger("Tentacle Beam", tentacle, new Vector2(1f, 80f), typeof(DamagingTrait)).GetComponent<BoxCollider2D>().offset = new Vector2(0f, 40f);
			return tentacle;
		}

		// A sprite with a trigger box of that size, as the dive's events make one.
		static GameObject Trigger(string name, GameObject parent, Vector2 size, params Type[] parts)
		{
			GameObject go = DiveEvents.Trigger(name, parent, parts);
			go.GetComponent<BoxCollider2D>().size = size;
			return go;
		}
	}
}

// The Archon Eel, Calypso's boss: the boss event with its phases, the eel's body (a Spine skeleton with its
// head, blast and back laser spots), the wall break it bursts through, its lasers and the eels it brings.
using System;
using Spine.Unity;
using UnityEngine;

namespace Play
{
	public static class ArchonEel
	{
		public static void Register()
		{
			Engine.AddPrefab("Dive/Archon Eel", Body);
			Engine.AddPrefab("Dive/Archon Wall Break", delegate { return Play.Build.Object("Archon Wall Break", null, typeof(SpriteRenderer), typeof(Animator)); });
			Engine.AddPrefab("Dive/Archon Laser", Laser);
		}

		// One of the black hole's bosses (the level keeps those its setup keeps), or Calypso's boss in Calypso's dive.
		public static void Build(BaseLevelManager level)
		{
			if (level.blackHoleDive)
				level.blackHoleBossesInUse.Add(Boss(level));
			else if (level.DefaultBiome.biomeType == BiomeType.Calypso_Reef)
				Dive.Set(level.eventManager, "bossEvent", Boss(level));
		}

		// The boss event: it comes in place of a biome shift from 300m down, and again at the first shift 200m after each fight; its
		// phases keep the cavern open.
		static CavernBoss_ArchonEel Boss(BaseLevelManager level)
		{
			GameObject go = Play.Build.Object("Archon Eel Boss", level.gameObject, typeof(CavernBoss_ArchonEel));
			CavernBoss_ArchonEel boss = go.GetComponent<CavernBoss_ArchonEel>();
			Dive.Set(boss, "eventType", CavernEventType.Boss_ArchonEel);
			Dive.Set(boss, "activationDistance", -300f);
			Dive.Set(boss, "activationCooldown", Dive.Stat(200));
			Dive.Set(boss, "activationWeight", Dive.Stat(10));
			Dive.Set(boss, "overrideRowLayout", true);
			Dive.Set(boss, "prefab", Resources.Load<Transform>("Dive/Archon Eel"));
			Dive.Set(boss, "prefabWallBreak", Resources.Load<Transform>("Dive/Archon Wall Break"));
			Dive.Set(boss, "maxHealth", 3);
			Dive.Set(boss, "biomeTransitioner", Play.Build.Add<CavernEvent_BiomeShift>("Boss Biome Shift", go));
			CavernLayout_Resize resize = Play.Build.Add<CavernLayout_Resize>("Boss Resize", go);
			Dive.Set(resize, "cavernType", CavernLayoutType.Resize);
			foreach (string stat in new string[] { "xSizeMin", "xSizeMax", "xGrowthMax" })
				Dive.Set(resize, stat, Dive.Stat(7));
			Dive.Set(resize, "rowSkipMax", Dive.Stat(1));
			Dive.Set(boss, "biomeResizer", resize);
			boss.bossBiomeOverride = Engine.None<Biome>();
			boss.bossBiomeOverride2 = Engine.None<Biome>();
			boss.phaseIntroLength = 100f;
			boss.phaseDyingLength = 60f;
			boss.distantMoveSpeed = 20f;
			boss.vDashMoveSpeed = 60f;
			boss.vDashFGMoveSpeed = 80f;

			CavernEnemyGenerator eels = Play.Build.Add<CavernEnemyGenerator>("Eel Generator", go);
			Dive.Set(eels, "enemyPrefab", Resources.Load<CavernEnemy>("Enemies/Eel"));
			Dive.Set(eels, "placementType", Enum.Parse(typeof(CavernEnemyGenerator).GetNestedType("EnemyPlacementType", System.Reflection.BindingFlags.NonPublic), "Wall"));
			Dive.Set(eels, "activationCooldown", Dive.Stat(30));
			Dive.Set(eels, "activationWeight", Dive.Stat(10));
			Dive.Set(eels, "maxPerRow", 1);
			Dive.Set(eels, "maxPlaceable", Dive.Stat(1));
			Dive.Set(eels, "maxActive", Dive.Stat(2));
			Dive.Set(boss, "eel1Generator", eels);

			AttackTrait_ShootProjectile shot = go.AddComponent<AttackTrait_ShootProjectile>();
			Dive.Set(shot, "projectilePrefab", Resources.Load<Transform>("Dive/Archon Laser"));
			Dive.Set(shot, "defaultScale", Vector3.one);
			boss.projectileShot = shot;
			return boss;
		}

		// The eel: its body box hurts when it passes in front; the head's box, out during the wall lunge, is
		// where a boost hits it: it reaches across the cavern, above the root that waits in the wall until the
		// player comes within 80. Six spots along its back fire the lasers. It is 6 long (tail to head) and
		// the code scales it by 2 far off and by 8 up close.
		static GameObject Body()
		{
			GameObject eel = Play.Build.Object("Archon Eel", null, typeof(SkeletonAnimation), typeof(BoxCollider2D), typeof(MeshRenderer), typeof(CavernBoss), typeof(DamagingTrait));
			BoxCollider2D box = eel.GetComponent<BoxCollider2D>();
			box.size = new Vector2(6f, 0.5f);
			box.isTrigger = true;
			eel.GetComponent<DamagingTrait>().collide = box;
			GameObject blast = Play.Build.Object("ArchonBlast", eel, typeof(BoxCollider2D), typeof(DamagingTrait));
			blast.GetComponent<BoxCollider2D>().isTrigger = true;
			blast.GetComponent<DamagingTrait>().collide = blast.GetComponent<BoxCollider2D>();
			blast.transform.localPosition = new Vector3(3f, 0f, 0f);
			blast.SetActive(false);
			GameObject head = Play.Build.Object("Head", eel, typeof(BoxCollider2D), typeof(KillableTrait));
			head.GetComponent<BoxCollider2D>().size = new Vector2(3.5f, 1.5f);
			head.GetComponent<BoxCollider2D>().isTrigger = true;
			head.transform.localPosition = new Vector3(1.75f, 5.5f, 0f);
			Play.Build.Object("HeadPoint", eel).transform.localPosition = new Vector3(3f, 0f, 0f);
			Play.Build.Object("TailPoint", eel).transform.localPosition = new Vector3(-3f, 0f, 0f);
			for (int i = 0; i < 6; i++) {
				GameObject spot = Play.Build.Object("Laser Spot", eel);
				spot.tag = "CodeIgnore";
				spot.transform.localPosition = new Vector3(-2.5f + i, 0.25f, 0f);
			}
			return eel;
		}

		// A laser fired from the eel's back: it flies straight on for its few seconds and hurts what it meets.
		static GameObject Laser()
		{
			GameObject laser = DiveEvents.Trigger("Archon Laser", null, typeof(Rigidbody2D), typeof(ProjectileTrait), typeof(DamagingTrait), typeof(TimedDeactivateProperty));
			laser.GetComponent<Rigidbody2D>().isKinematic = true;
			laser.GetComponent<BoxCollider2D>().size = Vector2.one;
			Dive.Set(laser.GetComponent<ProjectileTrait>(), "defaultVelocity", 30f);
			Dive.Set(laser.GetComponent<ProjectileTrait>(), "nonForceMovement", true);
			return laser;
		}
	}
}

// Loki's enemies: in the station robots rising from below to fire lasers up the lanes, dash pads and gravitazers
// circling the player; in space bomb droppers.
using System;
using UnityEngine;

namespace Play
{
	public static partial class Enemies
	{
		static void RegisterLoki()
		{
			Engine.AddPrefab("Enemies/Bombazer", Bombazer);
			Engine.AddPrefab("Enemies/Bomb", delegate { return DiveEvents.Debris("Bomb"); });
			Engine.AddPrefab("Enemies/Gravitazer", Gravitazer);
			Engine.AddPrefab("Enemies/Laser Brawler", LaserBrawler);
			Engine.AddPrefab("Enemies/Dash Pad", delegate { return Enemy("Dash Pad", EnemyTypes.DashPad, new Type[0], typeof(SuperBoostTrait)); });
		}

		// A bomb dropper floating where it is placed: once the player is past it, it blows itself up and drops a
		// bomb after the player, as it does when it is killed.
		static GameObject Bombazer()
		{
			GameObject bomber = Fighter("Bombazer", EnemyTypes.Bombazer, typeof(AttackTrait_SuicideBomb));
			AttackTrait_SuicideBomb bomb = bomber.GetComponent<AttackTrait_SuicideBomb>();
			Dive.Set(bomb, "projectileEmitter", Point(bomber, "Hatch", 0f, -1f, 0f));
			Dive.Set(bomb, "bombPrefab", Resources.Load<ProjectileTrait>("Enemies/Bomb"));
			return bomber;
		}

		// A gravitazer: it comes from under the screen and circles the player, spinning, closing in on it.
		static GameObject Gravitazer()
		{
			GameObject gravitazer = Fighter("Gravitazer", EnemyTypes.Gravitazer, typeof(MovementTrait_Metroid));
			gravitazer.transform.Find("Body").gameObject.AddComponent<SpinningTrait>().torque = 10f;
			return gravitazer;
		}

		// A robot rising from below the player to follow it down; when its laser is ready it holds its place across
		// the lanes and fires it straight up as far as a wall, burning the player and robots in it.
		static GameObject LaserBrawler()
		{
			GameObject robot = Fighter("Laser Brawler", EnemyTypes.LaserBrawler, typeof(MovementTrait_BottomPursuit), typeof(AttackTrait_ShootBeam));
			MovementTrait_BottomPursuit pursuit = robot.GetComponent<MovementTrait_BottomPursuit>();
			Dive.Set(pursuit, "initialChaseVal", 40f);
			Dive.Set(pursuit, "chaseIncrement", 5f);
			GameObject laser = Play.Build.Object("Laser", robot, typeof(Animator), typeof(TilingLaserTrait));
			laser.transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
			TilingLaserTrait tiling = laser.GetComponent<TilingLaserTrait>();
			tiling.laserStart = Play.Build.Object("Laser Start", laser, typeof(SpriteRenderer));
			tiling.laserEnd = Play.Build.Object("Laser End", laser, typeof(SpriteRenderer));
			tiling.laserMid = Play.Build.Object("Laser Beam", laser, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(DamagingTrait));
			tiling.laserMid.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
			tiling.laserMid.transform.localScale = new Vector3(2f, 1f, 1f);
			tiling.laserMid.GetComponent<BoxCollider2D>().isTrigger = true;
			tiling.laserMid.layer = EnemyLayer;
			tiling.targetedLayers = 1 << Dive.WallLayer;
			Dive.Set(tiling, "portLaser", Engine.None<TilingLaserTrait>());
			DamagingTrait burn = tiling.laserMid.GetComponent<DamagingTrait>();
			burn.DamagesEnemies = true;
			AttackTrait_ShootBeam beam = robot.GetComponent<AttackTrait_ShootBeam>();
			Dive.Set(beam, "laser", tiling);
			Dive.Set(beam, "laserAnim", laser.GetComponent<Animator>());
			Dive.Set(beam, "damager", burn);
			Dive.Set(beam, "haltsMovement", true);
			Dive.Set(beam, "colls", new Collider2D[] { tiling.laserMid.GetComponent<BoxCollider2D>() });
			Dive.Set(beam, "attackCooldown", 3f);
			Dive.Set(beam, "attackStartup", 0.5f);
			Dive.Set(beam, "attackDuration", 1f);
			Dive.Set(beam, "attackWrapup", 0.5f);
			pursuit.escapeAttack = beam;
			return robot;
		}
	}
}

// The crag's chasing bats, diving at the player from above in its lane; the reef's swimming shrimps, shooting
// electric bolts that stun; the station's bouncy eggs, showered from the top of the screen.
using System;
using UnityEngine;

namespace Play
{
	public static partial class Enemies
	{
		static void RegisterCrag()
		{
			Engine.AddPrefab("Enemies/Chasing Bat", ChasingBat);
			Engine.AddPrefab("Enemies/Swimming Shrimp", SwimmingShrimp);
			Engine.AddPrefab("Enemies/Bolt", delegate { return Shot("Bolt", typeof(StunningProperty)); });
			Engine.AddPrefab("Enemies/Bouncy Egg", BouncyEgg);
		}

		// A chasing bat: a bat that sees the player once it is 15 below and pursues it; in its lane above it, the
		// squad's first bat keeps pace with it a moment, then dives at it.
		static GameObject ChasingBat()
		{
			GameObject bat = Bat();
			bat.name = "Chasing Bat";
			Dive.Set(bat.GetComponent<CavernEnemy>(), "enemyType", EnemyTypes.Bat3);
			Dive.Set(bat.GetComponent<PursuerMovementTrait>(), "detectDistance", -15f);
			LungeAttackTrait lunge = bat.AddComponent<LungeAttackTrait>();
			Dive.Set(lunge, "attackSpeed", new Vector2(0f, -40f));
			Dive.Set(lunge, "attackStartup", 0.3f);
			Dive.Set(lunge, "attackDuration", 0.75f);
			return bat;
		}

		// A swimming shrimp, at home in water and placed while the reef has its water: it swims along its row, turning
		// where the water ends, until its first shot; then it hangs there, shooting an electric bolt up every 2 seconds
		// while the player is within 30 of it.
		static GameObject SwimmingShrimp()
		{
			GameObject shrimp = Fighter("Swimming Shrimp", EnemyTypes.Shrimp2, typeof(PatrolMovementTrait));
			Dive.Set(shrimp.GetComponent<CavernEnemy>(), "acquaticType", WaterSurvivability.Aquatic);
			shrimp.GetComponent<CavernEnemy>().waterSpawner = true;
			PatrolMovementTrait patrol = shrimp.GetComponent<PatrolMovementTrait>();
			patrol.TargetSpeed = new Vector2(4f, 0f);
			Dive.Set(patrol, "rayFacing", PatrolMovementTrait.RaycastFacing.Right);
			Dive.Set(patrol, "detectWallDist", 2f);
			Dive.Set(patrol, "turnDuration", 0.5f);
			Dive.Set(patrol, "avoidAir", true);
			Shooter(shrimp, "Bolt", 180f, 2f);
			return shrimp;
		}

		// Bouncy eggs showered from the top of the screen from 500m, flying sideways.
		public static CavernEvent EggShower(GameObject parent)
		{
			CavernEvent_FallingDebris shower = DiveEvents.Debris<CavernEvent_FallingDebris>(parent, CavernEventType.FallingDebris, -500f, "Enemies/Bouncy Egg");
			Dive.Set(shower, "shotVelocity", new Vector3(1f, 0f, 0f));
			return shower;
		}

		// A bouncy egg: it keeps falling with the screen, a little faster than the player, and flies sideways; it
		// bounces off walls, enemies and the player, pushing the player a lane aside.
		static GameObject BouncyEgg()
		{
			GameObject egg = DiveEvents.Trigger("Bouncy Egg", null, typeof(Rigidbody2D), typeof(Animator), typeof(ProjectileScreenBounceTrait), typeof(BounceProjectileTrait));
			egg.GetComponent<Rigidbody2D>().isKinematic = true;
			Dive.Set(egg.GetComponent<ProjectileScreenBounceTrait>(), "nonForceMovement", true);
			return egg;
		}
	}
}

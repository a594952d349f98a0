// The enemies of the spider and sand biomes: jumping spiders and shrimps, seagulls and eels.
using UnityEngine;

namespace Play
{
	public static partial class Enemies
	{
		static void RegisterSand()
		{
			// Both jumpers come from one builder and differ only in name and enemy type. The
			// lambdas are needed because AddPrefab takes a no-argument factory, as the Seagull and
			// Eel method groups show.
			Engine.AddPrefab("Enemies/Jumping Spider", delegate { return Jumper("Jumping Spider", EnemyTypes.Spider3); });
			Engine.AddPrefab("Enemies/Shrimp", delegate { return Jumper("Shrimp", EnemyTypes.Shrimp1); });
			Engine.AddPrefab("Enemies/Seagull", Seagull);
			Engine.AddPrefab("Enemies/Eel", Eel);
		}

		// A wall spider (or shrimp) that runs along the wall once it sees the player 40 above it, then a second
		// later leaps across the cavern, spitting a spike up at the player at every second lane it crosses, and dies on the first wall it meets.
		static GameObject Jumper(string name, EnemyTypes type)
		{
			GameObject jumper = Spider();
			jumper.name = name;
			Dive.Set(jumper.GetComponent<CavernEnemy>(), "enemyType", type);
			jumper.transform.Find("Floor Check").localPosition = new Vector3(2.5f, 0f, 0f);
			AttackTrait_SuicideJump jump = jumper.AddComponent<AttackTrait_SuicideJump>();
			Dive.Set(jump, "willToLiveCountdown", 1f);
			Dive.Set(jump, "jumpSpeed", 20f);
			Dive.Set(jump, "jumpFireRate", 2);
			Dive.Set(jump, "wallCheckTransform", Point(jumper, "Wall Check", -1f, 0f, 0f));
			Dive.Set(jump, "jumpSecondaryAttack", Shooter(jumper, "Spike", 0f, 100f));
			jumper.GetComponent<CavernEnemy>().primaryAttack = jump;
			return jumper;
		}

		// A seagull: once the player is 25 below it, it dives after it and hangs above it in its lane; it dies on
		// the walls and harmful things it flies into, and drowns in water.
		static GameObject Seagull()
		{
			GameObject gull = Fighter("Seagull", EnemyTypes.Seagull2, typeof(ChaseTrait), typeof(WallDeathTrait));
			// Non-kinematic so Unity physics moves and collides the gull, with gravity 0 so it
			// does not fall. The solid, non-trigger body is what meets the walls.
			gull.GetComponent<Rigidbody2D>().isKinematic = false;
			gull.GetComponent<Rigidbody2D>().gravityScale = 0f;
			gull.transform.Find("Body").GetComponent<BoxCollider2D>().isTrigger = false;
			Dive.Set(gull.GetComponent<ChaseTrait>(), "chaseSpeed", -20f);
			Dive.Set(gull.GetComponent<ChaseTrait>(), "waitSpeed", -6f);
			Dive.Set(gull.GetComponent<ChaseTrait>(), "detectDistance", 25f);
			return gull;
		}

		// An eel on the wall: when the player comes within 30 it digs in, out of reach, and races down the wall
		// below the screen, where it comes out of the wall again.
		static GameObject Eel()
		{
			GameObject eel = Fighter("Eel", EnemyTypes.Eel, typeof(MovementTrait_WallBurrow));
			Dive.Set(eel.GetComponent<CavernEnemy>(), "enemyMovementType", EnemyMovementType.Ground);
			MovementTrait_WallBurrow burrow = eel.GetComponent<MovementTrait_WallBurrow>();
			// This parameter name must stay equal to the one added to the body's Animator below.
			Dive.Set(burrow, "diggingParameter", "Digging");
			Dive.Set(burrow, "chaseDistance", 30f);
			Dive.Set(burrow, "burrowSpeed", -0.2f);
			Dive.Set(burrow, "hitbox", eel.transform.Find("Body").GetComponent<BoxCollider2D>());
			eel.transform.Find("Body").GetComponent<Animator>().AddEntry("Digging", "Eel Move");
			return eel;
		}
	}
}

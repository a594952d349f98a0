// The crag's chasing bats, diving at the player from above in its lane.
using UnityEngine;

namespace Play
{
	public static partial class Enemies
	{
		static void RegisterCrag()
		{
			Engine.AddPrefab("Enemies/Chasing Bat", ChasingBat);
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
	}
}

// The enemies of the spider and sand biomes: jumping spiders and shrimps, seagulls and eels.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Play
{
	public static partial class Enemies
	{
		static void RegisterSand()
		{
			Engine.AddPrefab("Enemies/Jumping Spider", delegate { return Jumper("Jumping Spider", EnemyTypes.Spider3); });
		}

		// A wall spider that, a second after it sees the player, leaps across the cavern spitting a web and dies
		// on the far wall.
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
	}
}

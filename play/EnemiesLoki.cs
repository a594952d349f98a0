// Loki's enemies: in space bomb droppers.
using UnityEngine;

namespace Play
{
	public static partial class Enemies
	{
		static void RegisterLoki()
		{
			Engine.AddPrefab("Enemies/Bombazer", Bombazer);
			Engine.AddPrefab("Enemies/Bomb", delegate { return DiveEvents.Debris("Bomb"); });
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
	}
}

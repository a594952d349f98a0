/*
 * Boss enemy that defers invincibility and hit handling to the generator given to Init; without
 * one, invincibility falls back to the base enemy.
 */
using UnityEngine;
using System.Collections;

public class CavernBoss : CavernEnemy {
	private CavernBossGenerator bossGenerator;
	public override bool Invincible{
		get{
			if(bossGenerator != null){
				return bossGenerator.Invincible;
			}
			return base.Invincible;
		}
	}
	public void Init(CavernBossGenerator _generator){
		bossGenerator = _generator;
		initd = true;
	}
	public void RegisterHit(){
		if(bossGenerator != null){
			bossGenerator.RegisterHit();
		}
	}
	/// <summary>
	/// Damage amount and hit flags are ignored; each call only counts as one hit on the generator.
	/// </summary>
	public override void DealDamage(int damage, bool playerHit, bool webHit, bool waterHit, bool shockHit, bool airHit, bool wallHit, bool suicideHit){
		if(bossGenerator != null){
			bossGenerator.RegisterHit();
		}
	}

	protected override IEnumerator Behaviour(){yield break;}
}

/*
 * Places one timed jet trap, either flame or water depending on obstacleType2, on a cavern wall
 * two rows back and runs its cycle. Available rules out caverns with fewer than 4 lanes. Setup
 * picks the wall from the row layout, spawns the pooled trap, and starts SpawnGeyser on the trap's
 * own DamagingTrait. That makes the trap object own the cycle, so the cycle stops when the trap is
 * deactivated rather than through this obstacle's StopAllCoroutines. The cycle switches between
 * idle, prep and jet, and the hitbox is enabled only during the jet.
 */
using System;
using UnityEngine;
using System.Collections;

public class CavernObstacle_FlameJet : CavernObstacle {

	[SerializeField]
	private Transform geyserPrefab;
	[SerializeField]
	private float idleDuration;
	[SerializeField]
	private float prepDuration;
	[SerializeField]
	private float jetDuration;
	[SerializeField]
	[Tooltip("Distance at which the flame jets will start appearing in resizing or shifting caverns")]
	private float shiftingCavernDistance = -1500;

	[SerializeField]
	private CavernObstacleObjectType obstacleType2 = CavernObstacleObjectType.FlameJet;

	#region implemented abstract members of CavernObstacle
	public override bool Available{
		get{
			bool a = base.Available;
			CavernLayoutType type = level.layoutManager.CurrentLayout.CavernType;
			if(level.totalLanes < 4){
				a = false;
			}
			return a;
		}
	}

	public override void Setup (LevelRow row, BaseCavernGeneratorComponent.ComponentConfig config = null){
	
		// Spawns two rows above the given row, and base.Setup receives that shifted row.
		row = row.PreviousRow.PreviousRow;
		base.Setup (row, config);
		Vector3 spawnPos = Vector3.zero;
		bool faceRight = true;
		// These four layouts pick a wall at random. Any layout not handled below leaves spawnPos
		// at Vector3.zero with faceRight true.
		if(row.RowLayout.CavernType == CavernLayoutType.Standard || row.RowLayout.CavernType == CavernLayoutType.Normal || row.RowLayout.CavernType == CavernLayoutType.Resize || row.RowLayout.CavernType == CavernLayoutType.Offset){
			if( UnityEngine.Random.Range(0,2)==1){
				faceRight = true;
				spawnPos = row.GetLeftEdge2();
			}else{
				faceRight = false;
				spawnPos = row.GetRightEdge2();
			}
		}else if(row.RowLayout.CavernType == CavernLayoutType.PushLeft){
			// PushLeft puts the trap on the right wall facing left, and PushRight puts it on the
			// left wall facing right.
			faceRight = false;
			spawnPos = row.GetRightEdge2();	
		}else if(row.RowLayout.CavernType == CavernLayoutType.PushRight){
			spawnPos = row.GetLeftEdge2();	
		}
		Transform trap = ObstacleManager.SpawnObstacle(obstacleType2,spawnPos,geyserPrefab);
		trap.GetComponent<DamagingTrait>().StartCoroutine(SpawnGeyser(trap,faceRight));
	}
	#endregion

	#region implemented abstract members of CavernObstacle

	public override void OnDisable(){
		base.OnDisable();
		StopAllCoroutines();
	}

	#endregion

	private IEnumerator SpawnGeyser(Transform geyser,bool _faceRight){
		BoxCollider2D hitbox = geyser.gameObject.GetComponentAll<BoxCollider2D>();
		ParticleSystem prepParticles1 = null; 
		ParticleSystem prepParticles2 = null; 
		ParticleSystem jetParticles1  = null; 
		ParticleSystem jetParticles2  = null; 	
		// Particle children are looked up by name for each type. FlameJet has two prep systems and
		// one jet system, and WaterJet has one idle system and two spray systems. Any other type
		// leaves all four null, which the null checks in the loop tolerate.
		if(obstacleType2 == CavernObstacleObjectType.FlameJet){
			prepParticles1 = geyser.FindChild("ParticlePrep1").GetComponent<ParticleSystem>();
			prepParticles2 = prepParticles1.transform.FindChild("ParticlePrep2").GetComponent<ParticleSystem>();
			jetParticles1 = geyser.FindChild("ParticleJet").GetComponent<ParticleSystem>();
		}else if(obstacleType2 == CavernObstacleObjectType.WaterJet){
			prepParticles1 = geyser.FindChild("WaterIdle").GetComponent<ParticleSystem>();
			jetParticles1 = geyser.FindChild("WaterSpray").GetComponent<ParticleSystem>();
			jetParticles2 = jetParticles1.transform.FindChild("WaterSpray2").GetComponent<ParticleSystem>();	
		}
		// A left-wall trap faces right through a 180-degree Y rotation, and its name is suffixed
		// accordingly.
		if(_faceRight){
			geyser.transform.rotation = Quaternion.Euler(0,180,0);
			geyser.name = geyser.name + "left";
		}else{
			geyser.transform.rotation = Quaternion.Euler(0,0,0);
			geyser.name = geyser.name + "right";
		}
		// One cycle goes: everything off and harmless for idleDuration, prep particles for
		// prepDuration, then jet particles. After 0.4s the hitbox turns on and the sound plays for
		// jetDuration. For example, 2 + 1 + 0.4 + 1.5 gives a 4.9s cycle.
		while(true){
			if(prepParticles1!=null){prepParticles1.Stop();}
			if(prepParticles2!=null){prepParticles2.Stop();}
			if(jetParticles1!=null){jetParticles1.Stop();}
			if(jetParticles2!=null){jetParticles2.Stop();}
			hitbox.enabled = false;
			yield return new WaitForSeconds(idleDuration);
			if(prepParticles1!=null){prepParticles1.Play();}
			if(prepParticles2!=null){prepParticles2.Play();}
			yield return new WaitForSeconds(prepDuration);
			if(prepParticles1!=null){prepParticles1.Stop();}
			if(prepParticles2!=null){prepParticles2.Stop();}
			if(jetParticles1!=null){jetParticles1.Play();}
			if(jetParticles2!=null){jetParticles2.Play();}
			// The jet becomes visible before it can deal damage.
			yield return new WaitForSeconds(.4f);
			hitbox.enabled = true;
			if(obstacleType2 == CavernObstacleObjectType.FlameJet){ 
				AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.flameJet);}
				else{
				AudioHelper.CreatePlayAudioObject(MyAudioManager.instance.waterJet);}
			yield return new WaitForSeconds(jetDuration);
		}			
	}
}

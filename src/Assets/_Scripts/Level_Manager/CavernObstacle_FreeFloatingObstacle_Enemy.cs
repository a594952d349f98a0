/*
 * Extends the free-floating rock with an enemy spawned from sentryGenerator. The enemy is parented
 * to the rock and placed using local overrides. Setup returns early when no rock exists.
 */
using UnityEngine;

public class CavernObstacle_FreeFloatingObstacle_Enemy : CavernObstacle_FreeFloatingObstacle {
	[SerializeField]
	private EnemyTypes enemyType;
	[SerializeField]
	private Vector3 positionOverride;
	[SerializeField]
	private Vector3 rotationOverride;
	[SerializeField]
	private Vector3 scaleOverride;
	[SerializeField]
	private CavernEnemyGenerator sentryGenerator;

	private CavernEnemy sentry;

	#region implemented abstract members of CavernObstacle

	public override void Setup (LevelRow row, BaseCavernGeneratorComponent.ComponentConfig config = null){
		base.Setup(row,config);
		if(rock==null){
			return;
		}
		sentry = EnemyManager.SpawnEnemy(sentryGenerator, default(Vector3),false);
		sentry.name = "blergh";
		// Parenting happens before Init, and the local overrides come after it. Whatever Init sets
		// for position, rotation or scale is therefore replaced relative to the rock.
		sentry.transform.parent = rock.transform;	
		sentry.Init(default(Vector3),null,default(Quaternion),true);
		sentry.transform.localPosition = positionOverride;
		sentry.transform.localRotation = Quaternion.Euler(rotationOverride);
		sentry.transform.localScale = scaleOverride;
	}

	#endregion

	#region implemented abstract members of CavernObstacle

	public override void OnDisable(){
		base.OnDisable();
		StopAllCoroutines();
	}

	#endregion
}

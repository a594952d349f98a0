/*
 * Contract for a moving enemy: its object, wrapper and body transforms, 2D rigidbody and animator,
 * its generator and squad, its target player, and its lane and facing state.
 */
using UnityEngine;

public interface IMovingEntity {
	GameObject gameObject { get; }
	Transform Wrapper { get; }
	Transform Body { get; }
	Rigidbody2D Rigid { get; }
	Animator CharAnim { get; }
	EnemyMovementType EnemyMovementType { get; }
	CavernEnemyGenerator Generator { get; }
	CavernEnemySquad Squad { get; }
	Player Target { get; }
	int TargetLane { get; set; }
	int CurrentLane { get; }
	bool FacingRight { get; set; }
	bool TargetSighted { get; }
	bool DisableAttack { get; set; }
	bool InWater { get; }
	bool Initd { get; }
	void LaneUpdate();
	void PlayerSighted();
}

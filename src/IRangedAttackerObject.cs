/*
 * Exposes a ranged attacker's GameObject and its 2D collider to callers.
 */
using UnityEngine;

public interface IRangedAttackerObject {
	GameObject gameObject { get; }
	Collider2D collider2D { get; }
}

/*
 * Adds nothing to PatrolMovementTrait and patrols exactly like it.
 */
using UnityEngine;

public class PatrolMovementTrait_TerrainCheck : PatrolMovementTrait
{
}

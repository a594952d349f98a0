/// <summary>
/// How an enemy moves: through the air or along the ground.
/// </summary>
public enum EnemyMovementType {
	Flying,
	Ground
}

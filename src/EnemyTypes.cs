public enum EnemyTypes {
	Spider3,
	Shrimp1
}

/// <summary>
/// Names the enemy kinds; each name's underlying value is its place in the list, starting with
/// Spider3 as 0.
/// </summary>
public enum EnemyTypes {
	Spider3,
	Shrimp1,
	Bat1,
	Spider1,
	Fish1,
	Brawler,
	Jellyfish,
	Bombazer,
	Gravitazer,
	LaserBrawler,
	DashPad,
	Seagull2,
	Eel,
	Bat3,
	Shrimp2
}

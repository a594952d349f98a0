public enum EnemyTypes {
	Spider3,
	Shrimp1,
	Bat1,
	Bat3,
	Spider1,
	Seagull2,
	Fish1,
	Eel,
	Bombazer,
	Brawler,
	Gravitazer,
	Jellyfish
}

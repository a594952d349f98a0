/// <summary>
/// Biome kinds, three per planet plus Boss; NULL is the default.
/// </summary>
public enum BiomeType {
	NULL,
	Centauri_Crag,
	Centauri_Lava,
	Centauri_Spider,
	Calypso_Reef,
	Calypso_Sand,
	Calypso_Deep,
	Loki_Crater,
	Loki_Station,
	Loki_Space,
	Boss
}

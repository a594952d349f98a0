/// <summary>
/// The hazard variant of a biome: either Normal or Water.
/// </summary>
public enum BiomeHazardType {
	Normal,
	Water
}

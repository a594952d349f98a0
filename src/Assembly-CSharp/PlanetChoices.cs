/// <summary>
/// Six planet choices, with fixed values from 0 to 5.
/// </summary>
public enum PlanetChoices {
	AlphaCentauri = 0,
	AlphaCalypso = 1,
	AlphaLoki = 2,
	AlphaGanymede = 3,
	AlphaPandora = 4,
	BlackHole = 5
}

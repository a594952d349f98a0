/// <summary>
/// Two survivability kinds, Terran and Aquatic; Terran, being zero, is the default.
/// </summary>
public enum WaterSurvivability {
	Terran,
	Aquatic
}

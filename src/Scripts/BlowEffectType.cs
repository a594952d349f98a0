/// <summary>
/// Whether a blow changes nothing, boosts or slows; None is the zero default.
/// </summary>
public enum BlowEffectType {
	None,
	Boosted,
	Slowed
}

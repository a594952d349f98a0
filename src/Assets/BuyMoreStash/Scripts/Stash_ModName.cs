/// <summary>
/// Mod names parsed by the mod shop and stash; NULL is the stash default.
/// </summary>
public enum Stash_ModName {
	NULL,
	NoMod,
	BouncyBall,
	Contra,
	Daredevil,
	Devil,
	FlyingArrow,
	GoldenHeart,
	Gunslinger,
	MagneticPersonality,
	MeteorDive,
	NoManualPlease,
	NoSharpCorners,
	Overdrive,
	Speedster,
	Tourist
}

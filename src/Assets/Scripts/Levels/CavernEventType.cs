/// <summary>
/// Kinds of cavern event, from generic ones to named bosses.
/// </summary>
public enum CavernEventType {
	None,
	EnemyGroup,
	Lava,
	Boss,
	Boss_SpiderQueen,
	Boss_ArchonEel,
	Boss_LordLoki,
	BiomeShift,
	FallingDebris,
	RisingDebris,
	HuffNPuff
}

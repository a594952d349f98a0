/// <summary>
/// Suit names parsed by the suit shop and stash; NULL heads the stash.
/// </summary>
public enum Stash_SuitName {
	NULL,
	BasicSuit,
	Centauri,
	Calypso,
	Loki,
	BitCrusher,
	BountyHunter,
	Chell,
	OldSchool,
	Red,
	Royalty,
	Technomancer
}

/// <summary>
/// Five variants of a mission check: base, completion, then bronze, silver and gold.
/// </summary>
public enum MissionCheckVariant {
	Base,
	Completion,
	Bronze,
	Silver,
	Gold
}

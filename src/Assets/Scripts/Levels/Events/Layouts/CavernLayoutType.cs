/// <summary>
/// Kinds of cavern layout; the boss arena's open layout uses Normal.
/// </summary>
public enum CavernLayoutType {
	Standard,
	Normal,
	Offset,
	PushLeft,
	PushRight,
	PushCenter,
	Resize
}

/// <summary>
/// Kinds of level; Arcade is the only one and so the default.
/// </summary>
public enum LevelType {
	Arcade
}

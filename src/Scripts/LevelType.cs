public enum LevelType {
	Story,
	Arcade
}

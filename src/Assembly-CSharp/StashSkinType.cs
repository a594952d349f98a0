/// <summary>
/// Five kinds of stash skin, numbered 0 to 4 in declaration order.
/// </summary>
public enum StashSkinType {
	Diver,
	Buddy,
	Music,
	Map,
	DivingSuit
}

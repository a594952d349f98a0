/// <summary>
/// The two kinds of stun, Shocked and Webbed; Shocked is zero, the default.
/// </summary>
public enum StunType {
	Shocked,
	Webbed
}

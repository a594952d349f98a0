/// <summary>
/// Declares no members, so any value it holds is unnamed.
/// </summary>
public enum BreakableObjectName {
}

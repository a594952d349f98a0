/// <summary>
/// Four comparisons, strict and inclusive, for greater than and less than.
/// </summary>
public enum ComparisonType {
	GreaterThan,
	GreaterThanOrEquals,
	LessThan,
	LessThanOrEquals
}

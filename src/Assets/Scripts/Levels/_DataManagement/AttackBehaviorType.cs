/// <summary>
/// No members are declared, so AttackTrait's attackType has no named value.
/// </summary>
public enum AttackBehaviorType {
}

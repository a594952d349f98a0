/// <summary>
/// WhaleBehavior.ApplyBlowEffect passes its blow type to each loaded MonoBehaviour implementing
/// this.
/// </summary>
public interface IBlowable {
	void SetBlowEffect (BlowEffectType type);
}

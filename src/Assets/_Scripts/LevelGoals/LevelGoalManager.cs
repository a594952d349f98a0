/// <summary>
/// Only a container for the empty nested LevelGoalSettings class.
/// </summary>
public class LevelGoalManager {

	public class LevelGoalSettings {
	}
}

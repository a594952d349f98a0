public class AccelerateToCurrentPercentage {

	// The player's speed levels, as Player.AccelerationMultiplier counts them.
	public static class Multiplier {
		/// <summary>
		/// CavernBoss_LordLoki compares Player.AccelerationMultiplier with these to set its pursuit
		/// speed.
		/// </summary>
		public const int Low = 1;
		public const int High = 3;
	}
}

// Stand-in for the game's Steam wrapper (MySteamManager over Steamworks): Steam never starts here, so stats, achievements and leaderboards are not sent.
public static class MySteamManager
{
	public struct SteamStatValI
	{
		internal string name;
		internal int value;

		public SteamStatValI(string name, int value)
		{
			this.name = name;
			this.value = value;
		}
	}

	public static bool Initialized { get { return false; } }

	// Not initialized: there is nothing to send or show.
	public static void UpdateAchievements(SteamStatValI stat)
	{
	}

	public static void UpdateLeaderboards(SteamStatValI stat)
	{
	}

	public static void CommitStats()
	{
	}

	public static void ShowAchievements()
	{
	}

	public static void ShowLeaderboards()
	{
	}
}

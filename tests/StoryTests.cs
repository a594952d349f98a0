/*
 * Starts the MasterMenuConsole scene with a prefs file written by each test, then clicks through
 * the story, settings and black-hole menus by frame-numbered script. It checks screen dumps,
 * scene-load lines and the prefs saved afterwards. Centauri1Gold sets every mark of the first
 * mission, which several tests use to make Mission 2 selectable.
 */
using System.IO;
using Xunit;

namespace Tests
{
	public class StoryTests
	{
		const string Started = "int\tAppStarted\t1\n";
		const string Centauri1Gold = "int\tMissionCentauri1_Base\t1\nint\tMissionCentauri1_Bronze\t1\nint\tMissionCentauri1_Silver\t1\nint\tMissionCentauri1_Gold\t1\n";

		static string Menu(Host host, params string[] script)
		{
			return host.Run(script, "--prefs", host.Prefs, "--scene", "MasterMenuConsole");
		}

		[Fact]
		public void AMissionIsPickedWithItsMarksTextsAndBestTime()
		{
			using (Host host = new Host()) {
				// 83.25 seconds shows as 01:23:25: one minute, 23 seconds and 25 hundredths.
				File.WriteAllText(host.Prefs, Started + Centauri1Gold + "float\tStoryModeTimeAttack_MissionCentauri1\t83.25\n");

				// Mission 3 is locked, so clicking it must leave Mission 2 selected, as the toggle
				// and lock asserts on the last screen show.
				string output = Menu(host, "10 click Story", "15 screen", "20 click Mission 2", "25 click Mission 3", "30 click Time Attack", "40 click Story", "60 click Story", "65 click Mission 2", "70 screen");

				// As used here, each piece of the split output runs from one screen dump to the
				// next. [1] is taken at frame 15 and [2] at frame 70.
				string[] screens = Host.Screens(output);
				Assert.Contains("text Mission Name: Goal 1: Warm Up\n", screens[1]);
				Assert.Contains("text timeAttackTimerText: 01:23:25\n", screens[1]);
				Assert.Contains("image on: goldenSuccess\n", screens[1]);
				Assert.Contains("text Mission Name: Goal 2: Boulder Jumping\n", screens[2]);
				Assert.Contains("toggle on: Mission 2\n", screens[2]);
				Assert.Contains("toggle on: Time Attack\n", screens[2]);
				Assert.Contains("image on: Mission 1 Checkmark\n", screens[2]);
				Assert.Contains("image on: Mission 1 Gold\n", screens[2]);
				Assert.Contains("image on: Mission 3 Lock\n", screens[2]);
				Assert.DoesNotContain("image on: Mission 2 Lock\n", screens[2]);
				Assert.Contains("string\tCurrentStoryMission\tMissionCentauri2", File.ReadAllText(host.Prefs));
			}
		}

		[Fact]
		public void ALockedMissionCannotBeChosenOrStarted()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, Started + "int\tTutorialSeen\t1\n");

				// With no marks, Mission 2 stays locked, so the Dive Button starts Mission 1 with
				// its comic panel, even though TutorialSeen is set.
				string output = Menu(host, "10 click Story", "20 click Mission 2", "25 click Dive Button", "30 screen", "200 quit");

				Assert.Contains("toggle on: Mission 1\n", output);
				Assert.Contains("text Comic Title: Level1 Dive Panel - Centauri\n", output);
				Assert.Contains("Scene loaded: MissionCentauri1", output);
				Assert.DoesNotContain("MissionCentauri2", output);
				Assert.Contains("string\tCurrentStoryMission\tMissionCentauri1", File.ReadAllText(host.Prefs));
			}
		}

		[Fact]
		public void ASuperModeMissionShowsTheSuperStarInsteadOfItsMedal()
		{
			using (Host host = new Host()) {
				// A superMode value of 2 for the first mission must replace both its gold medal
				// and the golden success image.
				File.WriteAllText(host.Prefs, Started + Centauri1Gold + "int\tsuperMode_activeMissions_MissionCentauri1\t2\n");

				string output = Menu(host, "10 click Story", "20 screen");

				Assert.Contains("image on: Mission 1 Super Star\n", output);
				Assert.DoesNotContain("image on: Mission 1 Gold", output);
				Assert.DoesNotContain("image on: goldenSuccess", output);
			}
		}

		[Fact]
		public void AStartedMissionLoadsItsSceneThroughLoading()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, Started + Centauri1Gold + "int\tTutorialSeen\t1\n");

				string output = Menu(host, "10 click Story", "15 click Mission 2", "20 click Dive Button", "30 quit");

				// Loading appears on the click frame and the mission four frames later, with no
				// comic in between.
				Assert.Contains("Scene loaded: Loading (frame 20)\n", output);
				Assert.Contains("Scene loaded: MissionCentauri2 (frame 24)\n", output);
				Assert.DoesNotContain("Comic", output);
			}
		}

		[Fact]
		public void TheFirstMissionShowsItsComicPanelThenTheTutorialOnceWhichGoesOnToTheMission()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, Started);

				// The screens at 25, 175 and 280 catch the comic, the tutorial showing only its
				// first word, and the full line. Continue at 290 goes through Loading to the
				// mission.
				string output = Menu(host, "10 click Story", "20 click Dive Button", "25 screen", "175 screen", "280 screen", "290 click Continue", "300 quit");

				string[] screens = Host.Screens(output);
				Assert.Contains("text Comic Title: Level1 Dive Panel - Centauri\n", screens[1]);
				Assert.Contains("Scene loaded: TutorialScene (frame 170)", screens[1]);
				Assert.Contains("text Tutorial Text: Move \n", screens[2]);
				Assert.Contains("text Tutorial Text: Move left and right between the lanes. <color=yellow><b>Collect star stuff!</b></color>\n", screens[3]);
				Assert.Contains("Scene loaded: Loading (frame 290)\nScene loaded: MissionCentauri1", screens[3]);
				Assert.Contains("int\tTutorialSeen\t1", File.ReadAllText(host.Prefs));
			}
		}

		[Fact]
		public void AChapterComicReplayedFromTheSettingsUnlocksTheNextPlanet()
		{
			using (Host host = new Host()) {
				// Only the base mark of the chapter's last mission is set. That alone opens the
				// Centauri comic replay, and Continue then saves Calypso as unlocked.
				File.WriteAllText(host.Prefs, Started + "int\tMissionCentauri25_Base\t1\n");

				string output = Menu(host, "10 click Settings", "20 click Comic Centauri", "40 screen", "50 click Continue", "60 screen");

				string[] screens = Host.Screens(output);
				Assert.Contains("text Comic Title: Ch1toCh2_Comic\n", screens[1]);
				Assert.Contains("text Planet 1 Completed Text: CALYPSO UNLOCKED\n", screens[2]);
				Assert.Contains("int\tShopItem.Map.CalypsoMap\t1", File.ReadAllText(host.Prefs));
			}
		}

		[Fact]
		public void AComicReplayOpensOnlyAfterItsChaptersLastMissionAndUnlocksItsOwnPlanet()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, Started + "int\tMissionCalypso25_Base\t1\nint\tShopItem.Map.CalypsoMap\t1\n");

				// Comic Loki has no finished last mission behind it and opens nothing, so the only
				// Loading comes from Comic Calypso at frame 25.
				string output = Menu(host, "10 click Settings", "20 click Comic Loki", "25 click Comic Calypso", "50 click Continue", "60 screen");

				Assert.Contains("Scene loaded: Loading (frame 25)\n", output);
				Assert.DoesNotContain("Ch3toEnd_Comic", output);
				Assert.Contains("text Planet 2 Completed Text: LOKI UNLOCKED\n", output);
				Assert.Contains("int\tShopItem.Map.LokiMap\t1", File.ReadAllText(host.Prefs));
			}
		}

		[Fact]
		public void TheBlackHoleSetupIsSavedAndShownAgain()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, Started + "int\tShopItem.Map.CalypsoMap\t1\n");

				// The first run changes the setup and quits, and the second reads it back from the
				// same prefs file. After the arrow keys, the enemy rate is saved as 1.375 and
				// shown rounded as 1.38.
				Menu(host, "5 click Black Hole", "10 click Arcade", "20 click Biome Centauri_Lava Toggle", "21 click Boss CalypsoMap Toggle", "22 click Song Planet3Song Toggle", "25 key DownArrow", "26 key RightArrow", "30 quit");
				string again = Menu(host, "5 click Black Hole", "10 click Arcade", "20 screen");

				Assert.DoesNotContain("toggle on: Biome Centauri_Lava Toggle", again);
				// Calypso_Reef shows on once CalypsoMap is owned, and Planet3Song is saved as song
				// 2.
				Assert.Contains("toggle on: Biome Calypso_Reef Toggle\n", again);
				Assert.DoesNotContain("toggle on: Boss CalypsoMap Toggle", again);
				Assert.Contains("toggle on: Song Planet3Song Toggle\n", again);
				Assert.Contains("text Enemies Value: 1.38\n", again);
				string prefs = File.ReadAllText(host.Prefs);
				Assert.Contains("int\tBlackHole_BiomePref_Centauri_Lava\t0", prefs);
				Assert.Contains("int\tBlackHole_BossPref_CalypsoMap\t0", prefs);
				Assert.Contains("int\tBlackHole_SongPref\t2", prefs);
				Assert.Contains("float\tBlackHole_EnemyGenPref\t1.375", prefs);
			}
		}

		[Fact]
		public void TheBlackHoleKeepsUnownedPlanetsLockedAndOneBiomeOn()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, Started + "int\tBlackHole_BiomePref_Centauri_Crag\t0\nint\tBlackHole_BiomePref_Centauri_Spider\t0\n");

				// Crag and Spider start off, so the Lava click must leave Lava on. Loki is
				// unowned, so nothing naming it may appear, and its clicks save nothing.
				string output = Menu(host, "5 click Black Hole", "10 click Arcade", "20 click Biome Loki_Crater Toggle", "21 click Boss LokiMap Toggle", "22 click Biome Centauri_Lava Toggle", "30 screen");

				Assert.Contains("toggle on: Biome Centauri_Lava Toggle\n", output);
				Assert.DoesNotContain("Loki", output);
				string prefs = File.ReadAllText(host.Prefs);
				Assert.DoesNotContain("BlackHole_BiomePref_Loki_Crater\t1", prefs);
				Assert.DoesNotContain("BlackHole_BiomePref_Centauri_Lava\t0", prefs);
			}
		}

		[Fact]
		public void TheBuddySaysALineWhenClicked()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, Started);

				string output = Menu(host, "10 click Buddy Button", "15 screen");

				// The buddy may say any of four lines, so the pattern allows each.
				Assert.Matches("text Buddy: (Hello\\?|Whoa!|Phew|Good job)\n", output);
			}
		}
	}
}

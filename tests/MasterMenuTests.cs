/*
 * Drives the master menu scene through Host runs, each given frame-stamped inputs and queries plus
 * command-line options, and checks the text log the run returns or the prefs file it leaves
 * behind. The prefs file at host.Prefs is the only state carried from one run to the next, so a
 * test that runs twice sees on its second run what the first saved. Most tests seed that file with
 * Started first so the menu opens past its title screen.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Tests
{
	public class MasterMenuTests
	{
		/// <summary>
		/// A prefs entry is a tab-separated type, key and value ending in a newline; this one marks
		/// the app as launched before.
		/// </summary>
		const string Started = "int\tAppStarted\t1\n";

		[Fact]
		public void FirstLaunchShowsTheTitleUntilAClickAndInitializesTheMarketplace()
		{
			using (Host host = new Host()) {
				string[] script = { "5 screen", "10 click Title", "60 click Buy More", "70 screen" };

				// Both runs use the same prefs file, so the second starts from what the first
				// saved, AppStarted included; the asserts expect neither the title nor the BuyMore
				// menu in it.
				string first = host.Run(script, "--prefs", host.Prefs, "--scene", "MasterMenuConsole", "--platform", "Android");
				string second = host.Run(script, "--prefs", host.Prefs, "--scene", "MasterMenuConsole", "--platform", "Android");

				// The log is cut at the first "frame 70" mark: the screen at frame 5 shows the
				// title, and nothing after frame 70 does.
				Assert.Contains("text Title: TOUCH TO START", first.Substring(0, first.IndexOf("frame 70")));
				Assert.DoesNotContain("TOUCH TO START", first.Substring(first.IndexOf("frame 70")));
				Assert.Contains("text Menu Title: Master Menu BuyMore", first);
				Assert.Contains(Started, File.ReadAllText(host.Prefs));
				Assert.DoesNotContain("TOUCH TO START", second);
				Assert.DoesNotContain("BuyMore", second);
			}
		}

		[Fact]
		public void APlanetIsChosenByToggleAndBumperButNotWhileLocked()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, Started);

				// Calypso is clicked while its map is unowned, so the first screen still has
				// Centauri on; Black Hole then takes the toggle, and the Q key moves it back to
				// Centauri, saved as planet 0.
				string output = host.Run(new string[] { "5 click Calypso", "6 screen", "10 click Black Hole", "11 screen", "20 key Q", "21 screen" }, "--prefs", host.Prefs, "--scene", "MasterMenuConsole");

				// The asserts read index 1 as the first screen the script asked for, index 2 as
				// the second, and so on.
				string[] screens = Host.Screens(output);
				Assert.Contains("toggle on: Centauri", screens[1]);
				Assert.Contains("toggle on: Black Hole", screens[2]);
				Assert.Contains("toggle on: Centauri", screens[3]);
				Assert.Contains("int\tCurrentlySelectedPlanet\t0", File.ReadAllText(host.Prefs));
			}
		}

		[Fact]
		public void TheTabKeysOneAndTwoStepTheMenuTabs()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, Started);

				// Two Alpha2 presses step the tabs twice to Stash, and one Alpha1 press steps back
				// once to Arcade.
				string output = host.Run(new string[] { "10 key Alpha2", "20 key Alpha2", "22 screen", "30 key Alpha1", "32 screen" }, "--prefs", host.Prefs, "--scene", "MasterMenuConsole");

				string[] screens = Host.Screens(output);
				Assert.Contains("selected: Stash\n", screens[1]);
				Assert.Contains("selected: Arcade\n", screens[2]);
			}
		}

		[Fact]
		public void MenuTabsOpenThePlatformsVariantAndCloseOnCancel()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, Started);
				// The same script runs on two platforms: Story opens and JoystickButton1 at 30
				// closes it, then Shop opens and Exit Button is clicked at 90.
				string[] script = { "10 click Story", "20 screen", "30 key JoystickButton1", "60 screen", "70 click Shop", "80 screen", "90 click Exit Button", "100 screen" };

				string console = host.Run(script, "--prefs", host.Prefs, "--scene", "MasterMenuConsole", "--platform", "PS4");
				string linux = host.Run(script, "--prefs", host.Prefs, "--scene", "MasterMenuConsole", "--platform", "LinuxPlayer");

				Assert.Contains("text Menu Title: Master Story Menu - Centauri CONSOLE\n", console);
				Assert.DoesNotContain("Master Story Menu", console.Substring(console.IndexOf("frame 60")));
				Assert.Contains("text Menu Title: Master Shop Menu CONSOLE\n", console);
				Assert.Contains("text Menu Title: Master Shop Menu CONSOLE LINUX\n", linux);
				Assert.DoesNotContain("Master Story Menu", linux.Substring(linux.IndexOf("frame 60")));
				// The console log has no frame 100, so the Exit Button click ends the run before
				// its last screen.
				Assert.DoesNotContain("frame 100", console);
			}
		}

		[Fact]
		public void AChapterComicUnlocksThePlanetOnReturn()
		{
			using (Host host = new Host()) {
				// A pending unlock of 2 makes the menu show Calypso's unlock on load; after the
				// popup is closed Calypso can be picked, and the pending value is set back to 0.
				File.WriteAllText(host.Prefs, Started + "int\tOnLoadMasterMenu_UnlockPlanet\t2\n");

				string output = host.Run(new string[] { "10 screen", "30 click Close Popup", "80 screen", "90 click Calypso", "95 quit" }, "--prefs", host.Prefs, "--scene", "MasterMenuConsole");

				Assert.Contains("text Planet 1 Completed Text: CALYPSO UNLOCKED", output);
				Assert.Contains("text Planet Lock Text: NEW PLANET UNLOCKED!", output);
				string prefs = File.ReadAllText(host.Prefs);
				Assert.Contains("int\tShopItem.Map.CalypsoMap\t1", prefs);
				Assert.Contains("int\tCurrentlySelectedPlanet\t1", prefs);
				Assert.Contains("int\tOnLoadMasterMenu_UnlockPlanet\t0", prefs);
			}
		}

		[Fact]
		public void SettingsAreSavedAndShownAgainOnTheNextRun()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, Started);

				// VFX, Anti-Aliasing and Dialog are each clicked once, switching them off;
				// DownArrow then LeftArrow takes the music volume down to 0.9, and quit saves it
				// all for the second run.
				host.Run(new string[] { "10 click Settings", "20 click VFX", "25 click Anti-Aliasing", "30 click Dialog", "35 key DownArrow", "40 key LeftArrow", "45 quit" }, "--prefs", host.Prefs, "--scene", "MasterMenuConsole");
				string again = host.Run(new string[] { "10 click Settings", "20 screen" }, "--prefs", host.Prefs, "--scene", "MasterMenuConsole");

				string prefs = File.ReadAllText(host.Prefs);
				Assert.Contains("int\tSettings-VFX\t0", prefs);
				Assert.Contains("int\tSettings-Dialog\t0", prefs);
				Assert.Contains("int\tSettings-AntiAliasing\t0", prefs);
				Assert.Contains("float\tSettings-MusicVolume\t0.9", prefs);
				Assert.DoesNotContain("toggle on: VFX", again);
				Assert.DoesNotContain("toggle on: Dialog", again);
			}
		}

		[Fact]
		public void TheRadioCyclesTheMenuClipsAndTheBoughtSongsThenGoesOff()
		{
			using (Host host = new Host()) {
				// With one song owned, R cycles two menu clips, then the song, then turns the
				// radio off.
				File.WriteAllText(host.Prefs, Started + "int\tShopItem.Music.Red1\t1\n");

				string output = host.Run(new string[] { "10 key R", "11 screen", "20 key R", "21 screen", "30 key R", "31 screen", "40 key R", "41 screen" }, "--prefs", host.Prefs, "--scene", "MasterMenuConsole");

				string[] screens = Host.Screens(output);
				Assert.Contains("playing Radio: Menu Radio 1", screens[1]);
				Assert.Contains("playing Radio: Menu Radio 2", screens[2]);
				Assert.Contains("playing Radio: Red1", screens[3]);
				Assert.DoesNotContain("playing Radio", screens[4]);
			}
		}

		[Fact]
		public void SavedBindingsReplaceTheDefaultKeys()
		{
			using (Host host = new Host()) {
				// The saved binding replaces Cancel's default: on PS4, Escape at 20 leaves the
				// Story menu open and Backspace at 60 closes it.
				File.WriteAllText(host.Prefs, Started + "string\tInputManager.Cancel\tBackspace\n");
				string[] script = { "10 click Story", "20 key Escape", "50 screen", "60 key Backspace", "90 screen" };

				string output = host.Run(script, "--prefs", host.Prefs, "--scene", "MasterMenuConsole", "--platform", "PS4");

				// The window from the first "frame 50" up to the first "frame 90" is the screen
				// taken between the two keys.
				Assert.Contains("Master Story Menu", output.Substring(output.IndexOf("frame 50"), output.IndexOf("frame 90") - output.IndexOf("frame 50")));
				Assert.DoesNotContain("Master Story Menu", output.Substring(output.IndexOf("frame 90")));
			}
		}
	}
}

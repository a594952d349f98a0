/*
 * Launches the game with no scene given and checks the scene order it prints, and that a saved
 * level to load is used once and then cleared.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	public class GameStartsTests
	{
		[Fact]
		public void IntroLoadsLoadingThenTheMasterMenu()
		{
			using (Host host = new Host()) {
				string output = host.Run(new string[] { "1000 screen" }, "--prefs", host.Prefs);

				// Loading must log a frame from 900 to 999, and the menu screen must then show its
				// start title.
				Assert.Matches(new Regex("Scene loaded: Intro .*\nScene loaded: Loading \\(frame 9\\d\\d\\).*\nScene loaded: MasterMenuConsole .*text Title: TOUCH TO START", RegexOptions.Singleline), output);
			}
		}

		[Fact]
		public void LoadingLoadsTheSavedLevelOnceAndForgetsIt()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, "string\tlevelToLoad\tIntro\n");

				string output = host.Run(new string[] { "10 click Intro Videos", "40 quit" }, "--prefs", host.Prefs);

				Assert.Matches(new Regex("Scene loaded: Loading \\(frame 10\\)\nScene loaded: Intro ", RegexOptions.Singleline), output);
				Assert.DoesNotContain("MasterMenuConsole", output);
				// After the run, the levelToLoad key is gone from the preferences file, so the
				// next launch goes back to the menu.
				Assert.DoesNotContain("levelToLoad", File.ReadAllText(host.Prefs));
			}
		}
	}
}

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
				string output = host.Run(null, "--prefs", host.Prefs);

				Assert.Matches(new Regex("Scene loaded: Intro .*\nScene loaded: Loading \\(frame 9\\d\\d\\).*\nScene loaded: MasterMenuConsole ", RegexOptions.Singleline), output);
				Assert.Contains("int\tAppStarted\t0", File.ReadAllText(host.Prefs));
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
				Assert.DoesNotContain("levelToLoad", File.ReadAllText(host.Prefs));
			}
		}
	}
}

using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	public class ResultsTests
	{
		static float Y(string output, int index)
		{
			MatchCollection places = Regex.Matches(output, @"^where Player: 1 at \(-?[\d.]+, (-?[\d.]+)\)", RegexOptions.Multiline);
			return float.Parse(places[index].Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
		}

		[Fact]
		public void CancelPausesTheDiveAndContinueResumesItWithTheControlTypeChosen()
		{
			using (Host host = new Host()) {
				string output = host.Run(new string[] { "60 key Escape", "62 where Player", "62 screen", "70 click Settings Tab", "75 click Swipe", "100 where Player", "110 click Continue", "112 where 2 Start(Clone)", "180 where Player", "180 screen", "181 touch 600 360", "183 lift 300 360", "200 where Player" }, "--prefs", host.Prefs, "--scene", "AlphaCentauriDive");

				string[] screens = output.Split(new string[] { "-- screen" }, System.StringSplitOptions.None);
				Assert.Contains("text planetNameText: Alpha Centauri\n", screens[1]);
				Assert.Contains("text missionTypeText: Arcade Mode\n", screens[1]);
				Assert.Contains("text highscore: 23M\n", screens[1]);
				Assert.DoesNotContain("text Depth:", screens[1]);
				Assert.Equal(Y(output, 0), Y(output, 1));
				Assert.Contains("where 2 Start(Clone): 1", output);
				Assert.True(Y(output, 2) < Y(output, 1) - 20f);
				Assert.DoesNotContain("planetNameText", screens[2]);
				Assert.Contains("text Depth: ", screens[2]);
				Assert.Contains("where Player: 1 at (13,", output);
				Assert.Contains("string\tcontrolType\tSwipe", File.ReadAllText(host.Prefs));
			}
		}
	}
}

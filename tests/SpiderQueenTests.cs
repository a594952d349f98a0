/*
 * Runs Spider Queen encounters from frame-numbered scripts and checks the text the host prints
 * back. Three tests dive into Loki_Crater black-hole runs with different boss setups and read the
 * where reports. One plays MissionCentauri24 through to its results and mission menu, then reads
 * the saved prefs file.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	// The Spider Queen, met in a black hole dive kept to Loki's crater, the boss coming three times as early.
	public class SpiderQueenTests
	{
		/// <summary>
		/// This is appended to EnemyTests.Golden. Both spawn rates are set to 3, and the
		/// CentaruiMap boss entry is set to 1.
		/// </summary>
		const string Prefs = EnemyTests.Golden + "int\tBlackHole_BossPref_CentaruiMap\t1\n"
			+ "float\tBlackHole_BossGenPref\t3\nfloat\tBlackHole_EnemyGenPref\t3\n";

		/// <summary>
		/// Each test's own prefs go after Prefs, so a test can override a key by repeating it. The
		/// second test relies on its 0 taking effect over the 1 here.
		/// </summary>
		static string Dive(Host host, string prefs, params string[] script)
		{
			return EventTests.Dive(host, "Loki_Crater", Prefs + prefs, script);
		}

		static List<float[][]> Where(string output, string name)
		{
			return DiveTests.Where(output, name);
		}

		[Fact]
		public void TheQueenDropsRocksThenShootsAndLungesAndFallsToThreeBoostsAsSheRisesPast()
		{
			using (Host host = new Host()) {
				string output = Dive(host, "", "450 where Spider Queen Distant(Clone)", "900 where Falling Rock(Clone)", "1100 where Rock(Clone)",
					"1300 where Spider Queen Close(Clone)", "1300 where Web Shot(Clone)", "1500 where Spider(Clone)",
					"1625 axis Vertical -1", "1627 axis Vertical 0", "2140 axis Vertical -1", "2142 axis Vertical 0", "2460 where Spider Queen Close(Clone)",
					"2635 axis Vertical -1", "2637 axis Vertical 0", "2800 where Spider Queen Close(Clone)");

				// Where gives one entry per where command for that name, in script order. Each
				// entry holds one position per object found, so Single on [0] means exactly one
				// object at the first report.
				Assert.Single(Where(output, "Spider Queen Distant(Clone)")[0]);
				Assert.NotEmpty(Where(output, "Falling Rock(Clone)")[0]);
				Assert.Single(Where(output, "Rock(Clone)")[0]);
				Assert.Single(Where(output, "Spider Queen Close(Clone)")[0]);
				Assert.NotEmpty(Where(output, "Web Shot(Clone)")[0]);
				Assert.Single(Where(output, "Spider(Clone)")[0]);
				// two hits leave her in the fight, the third ends it and the cavern shifts on
				Assert.Single(Where(output, "Spider Queen Close(Clone)")[1]);
				Assert.Empty(Where(output, "Spider Queen Close(Clone)")[2]);
				// This cuts the output at the last report of exactly one close queen, the one at
				// 2460, so the next asserts look only at what follows it. If that text were
				// absent, LastIndexOf would give -1 and Substring would throw.
				string end = output.Substring(output.LastIndexOf("where Spider Queen Close(Clone): 1"));
				Assert.Contains("START DISTANCE", end);
				Assert.Contains("CLEANING UP!!!", end);
			}
		}

		[Fact]
		public void ABossSetAsideInTheBlackHoleSetupNeverComes()
		{
			using (Host host = new Host()) {
				string output = Dive(host, "int\tBlackHole_BossPref_CentaruiMap\t0\n", "450 where Spider Queen Distant(Clone)");

				Assert.Empty(Where(output, "Spider Queen Distant(Clone)")[0]);
				Assert.DoesNotContain("boss loop", output);
				Assert.Contains("START DISTANCE", output);
			}
		}

		[Fact]
		public void WithCalypsosBossAlsoInTheSetupOneOfTheTwoComes()
		{
			using (Host host = new Host()) {
				// The run quits at frame 850, and only the boss intro line is checked.
				string output = Dive(host, "int\tBlackHole_BossPref_CalypsoMap\t1\n", "850 quit");

				Assert.Contains("boss loop intro 1", output);
			}
		}

		[Fact]
		public void HerMissionEndsWithHerKillWhichWinsBronzeButNotSilverAfterThreeHitsOnThePlayer()
		{
			using (Host host = new Host()) {
				// the mod's three health meters take her three hits
				File.WriteAllText(host.Prefs, "int\tSettings-Dialog\t0\nstring\tCurrentStashSkins.Buddy.Name\tNoManualPlease\n");
				// two lanes right past a wall and a web, a boost as she rises past, then a lane left and a boost, twice
				List<string> script = EnemyTests.Watch(2400, 2409, 1, "Spider Queen Close(Clone)");
				script.AddRange(new string[] { "1050 axis Horizontal 1", "1051 axis Horizontal 0", "1400 axis Horizontal 1", "1401 axis Horizontal 0",
					"2190 axis Vertical -1", "2192 axis Vertical 0", "2560 axis Horizontal -1", "2561 axis Horizontal 0", "2730 axis Vertical -1", "2732 axis Vertical 0",
					"2800 axis Horizontal -1", "2801 axis Horizontal 0", "3200 axis Vertical -1", "3202 axis Vertical 0", "3220 screen", "3400 screen", "3410 click Continue", "3460 screen" });
				string output = host.Run(script.ToArray(), "--prefs", host.Prefs, "--scene", "MissionCentauri24");

				// between her lunges she holds ten above the falling player
				List<float[][]> player = Where(output, "Player");
				List<float[][]> queen = Where(output, "Spider Queen Close(Clone)");
				// This sums ten height gaps, taken from index 1 of the first object's position.
				// Reports are paired by index, so queen and player must be reported on the same
				// frames.
				float gap = 0f;
				for (int i = 0; i < 10; i++)
					gap += queen[i][0][1] - player[i][0][1];
				Assert.InRange(gap / 10f, 9.9f, 10.3f);

				// Here [1], [2] and [3] are the dumps at frames 3220, 3400 and 3460: before the
				// results, on the results, and after Continue.
				string[] screens = Host.Screens(output);
				Assert.DoesNotContain("Get\n", screens[1]);
				Assert.Contains("image on: bronzeGet\n", screens[2]);
				Assert.Matches("text highscore: \\d{4}M\n", screens[2]);
				Assert.DoesNotContain("silverGet", screens[2]);
				string prefs = File.ReadAllText(host.Prefs);
				Assert.Contains("int\tMissionCentauri24_Bronze\t1\n", prefs);
				Assert.Contains("float\tStoryModeTimeAttack_MissionCentauri24\t", prefs);
				Assert.Contains("text Continue Text: NEXT\n", screens[2]);
				// The prefs written at the start hold no StarStuff, so the saved total must equal
				// the +N award read off the results screen.
				Assert.Contains("int\tStarStuff\t" + Regex.Match(screens[2], @"text acquiredStarStuff: \+(\d+)").Groups[1].Value + "\n", prefs);
				Assert.Contains("string\tCurrentStoryMission\tMissionCentauri25", prefs);
				Assert.Contains("toggle on: Mission 25\n", screens[3]);
			}
		}
	}
}

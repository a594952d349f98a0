/*
 * Runs dive scenes through Host with frame-stamped scripts and checks the text each run prints.
 * Each script line starts with a frame number followed by a command such as axis, where, click,
 * touch, key or screen. Dive passes host.Prefs to every run, so writing that file before a run
 * sets the prefs that run is given. Where turns "where" lines into positions, and Player and
 * Number read single values from the "where" and "text" lines. The tests compare those values
 * across frames, across runs with different prefs, or against fixed lane and speed numbers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	public class DiveTests
	{
		/// <summary>
		/// A prefs line holding type, key and value separated by tabs, which equips the
		/// MagneticPersonality buddy once it is written to host.Prefs.
		/// </summary>
		const string Magnet = "string\tCurrentStashSkins.Buddy.Name\tMagneticPersonality\n";

		/// <summary>
		/// Passes the host's prefs path and the scene name on the command line with the script, and
		/// returns whatever host.Run gives back.
		/// </summary>
		static string Dive(Host host, string scene, params string[] script)
		{
			return host.Run(script, "--prefs", host.Prefs, "--scene", scene);
		}

		// The places that each "where" line of that name printed, in order.
		internal static List<float[][]> Where(string output, string name)
		{
			List<float[][]> all = new List<float[][]>();
			// Multiline makes ^ and $ match each output line, and Regex.Escape keeps the
			// parentheses literal. With ^ anchoring the name, "Bat(Clone)" does not match a "where
			// Chasing Bat(Clone):" line.
			foreach (Match line in Regex.Matches(output, "^where " + Regex.Escape(name) + ": .*$", RegexOptions.Multiline)) {
				List<float[]> places = new List<float[]>();
				// Every "(x, y)" pair on the line becomes one place, parsed with the invariant
				// culture so the decimal point reads the same everywhere. A line such as "where
				// Web: 0" has no pair and gives an empty array.
				foreach (Match m in Regex.Matches(line.Value, @"\((-?[\d.]+), (-?[\d.]+)\)"))
					places.Add(new float[] { float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) });
				// There is one entry per matching line, so index i is the i-th where line for that
				// name, in output order.
				all.Add(places.ToArray());
			}
			return all;
		}

		/// <summary>
		/// Returns the first place on the index-th Player line, and throws if that line printed no
		/// place.
		/// </summary>
		static float[] Player(string output, int index)
		{
			return Where(output, "Player")[index][0];
		}

		/// <summary>
		/// Only the digits after "text &lt;text&gt;: " are captured. The index counts every
		/// matching line in the output, not screens.
		/// </summary>
		static int Number(string output, string text, int index)
		{
			return int.Parse(Regex.Matches(output, "^text " + text + @": (\d+)", RegexOptions.Multiline)[index].Groups[1].Value);
		}

		[Fact]
		public void AnArcadeDiveStartsFromTheMasterMenuAndItsRowsAreRecycled()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, "int\tAppStarted\t1\n");

				string output = host.Run(new string[] { "10 click Arcade", "20 click Dive Button", "60 where Left Border", "400 where Left Border", "400 where Background(Clone)", "400 screen" }, "--prefs", host.Prefs, "--scene", "MasterMenuConsole");

				Assert.Contains("Scene loaded: AlphaCentauriDive", output);
				// borders[0] is the frame 60 line and borders[1] the frame 400 line. By 400 no row
				// stands at y 30, yet 41 rows remain and some lie below -200.
				List<float[][]> borders = Where(output, "Left Border");
				Assert.Contains(borders[0], p => p[1] == 30f);
				Assert.DoesNotContain(borders[1], p => p[1] == 30f);
				Assert.Equal(41, borders[1].Length);
				Assert.Contains(borders[1], p => p[1] < -200f);
				Assert.Contains(Where(output, "Background(Clone)")[0], p => p[1] < -400f);
				Assert.True(Number(output, "Depth", 0) > 100);
			}
		}

		[Fact]
		public void TheBiomesLayoutsPushNarrowAndShiftTheCavern()
		{
			using (Host host = new Host()) {
				List<string> script = new List<string>(new string[] { "100 axis Horizontal 1", "101 axis Horizontal 0", "1000 axis Horizontal 1", "1001 axis Horizontal 0", "1004 axis Horizontal 1", "1005 axis Horizontal 0" });
				// Each block name is queried at frames 300, 600, 900, 1200 and 1500.
				string[] blocks = { "row block", "left 1", "left 2", "right 1", "right 2", "row offset-right diff left-side", "resize 1", "resize 2" };
				for (int frame = 300; frame <= 1500; frame += 300)
					foreach (string block in blocks)
						script.Add(frame + " where " + block);
				script.Add("1500 where Right Border");

				string output = Dive(host, "AlphaCentauriDive", script.ToArray());

				// A block counts as seen if any of its where lines printed a place. At least three
				// blocks must be seen, and the failure message lists the ones that were.
				List<string> seen = new List<string>();
				foreach (string block in blocks)
					if (Where(output, block).Exists(places => places.Length > 0))
						seen.Add(block);
				Assert.True(seen.Count >= 3, string.Join(", ", seen.ToArray()));
				// At least one place of the right border at frame 1500 must lie off x 33.
				Assert.Contains(Where(output, "Right Border")[0], p => p[0] != 33f);
			}
		}
		[Fact]
		public void TheOpenLayoutPlacesPushBlocksInTheRowsThatThePushReaches()
		{
			using (Host host = new Host()) {
				string output = Dive(host, "AlphaCentauriDive", "30 where right 1");

				Assert.NotEmpty(Where(output, "right 1")[0]);
			}
		}

		[Fact]
		public void ThePlayerSteersBoostsOnADashMeterAndBrakes()
		{
			using (Host host = new Host()) {
				string output = Dive(host, "AlphaCentauriDive", "30 where Player", "31 axis Horizontal 1", "32 axis Horizontal 0", "60 where Player", "60 axis Vertical -1", "61 axis Vertical 0", "90 where Player", "90 axis Vertical 1", "91 axis Vertical 0", "120 where Player", "120 screen");

				// Lanes are 4 apart, so one right step takes x from 17 to 21. Over each 30 frames
				// the plain fall is 12, the boosted fall 18 and the braked fall between 3 and 6.
				Assert.Equal(17f, Player(output, 0)[0]);
				Assert.Equal(21f, Player(output, 1)[0]);
				Assert.Equal(-12f, Player(output, 1)[1] - Player(output, 0)[1], 1);
				Assert.Equal(-18f, Player(output, 2)[1] - Player(output, 1)[1], 1);
				Assert.InRange(Player(output, 3)[1] - Player(output, 2)[1], -6f, -3f);
				Assert.Contains("image on: Health 2\n", output);
				Assert.Contains("image on: Boost 2\n", output);
				Assert.DoesNotContain("image on: Boost 3", output);
			}
		}

		[Fact]
		public void TouchesSteerByTapOrBySwipeAsTheControlTypeSays()
		{
			using (Host host = new Host()) {
				// The same touches run once with the prefs as the host left them and once with
				// controlType Swipe. A touch at x 1000 lifted at 700 steers right, 17 to 21, as a
				// tap, but left, 17 to 13, as a swipe. In swipe mode the second touch, dragged
				// from y 300 to 600, gives the braked 3 to 6 fall.
				string[] script = { "30 touch 1000 360", "40 lift 700 360", "60 where Player", "60 touch 600 300", "62 lift 600 600", "90 where Player" };

				string tap = host.Run(script, "--prefs", host.Prefs, "--scene", "AlphaCentauriDive", "--platform", "Android");
				File.WriteAllText(host.Prefs, "string\tcontrolType\tSwipe\n");
				string swipe = host.Run(script, "--prefs", host.Prefs, "--scene", "AlphaCentauriDive", "--platform", "Android");

				Assert.Equal(21f, Player(tap, 0)[0]);
				Assert.Equal(13f, Player(swipe, 0)[0]);
				Assert.InRange(Player(swipe, 1)[1] - Player(swipe, 0)[1], -6f, -3f);
			}
		}

		[Fact]
		public void SteeringStopsAtTheCavernsWalls()
		{
			using (Host host = new Host()) {
				List<string> script = new List<string>();
				// Five left steps start 4 frames apart, each released two frames later. From x 17
				// they would reach -3, but the player stops at x 5 after three lanes: 13, 9, 5.
				for (int i = 0; i < 5; i++) {
					script.Add((10 + 4 * i) + " axis Horizontal -1");
					script.Add((12 + 4 * i) + " axis Horizontal 0");
				}
				script.Add("60 where Player");

				string output = Dive(host, "AlphaCentauriDive", script.ToArray());

				Assert.Equal(5f, Player(output, 0)[0]);
			}
		}

		[Fact]
		public void TheCavernShiftsToAnotherOfThePlanetsBiomes()
		{
			using (Host host = new Host()) {
				string output = Dive(host, "AlphaCentauriDive", "30 where Static Background", "100 axis Horizontal 1", "101 axis Horizontal 0", "450 axis Horizontal -1", "451 axis Horizontal 0", "850 axis Horizontal -1", "851 axis Horizontal 0", "1000 axis Horizontal -1", "1001 axis Horizontal 0", "1500 where Static Background");

				Assert.Contains("Error: START DISTANCE: ", output);
				// The captured word after the position is the biome name: Centauri_Crag at frame
				// 30, then one of two other Centauri biomes at 1500.
				MatchCollection biomes = Regex.Matches(output, @"where Static Background: 1 at \([^)]*\) (\w+) wallBGStatic");
				Assert.Equal("Centauri_Crag", biomes[0].Groups[1].Value);
				Assert.Contains(biomes[1].Groups[1].Value, new string[] { "Centauri_Lava", "Centauri_Spider" });
			}
		}

		[Fact]
		public void InLokisSpaceBiomeTheCameraDrawsBackAndTheSidesArePortals()
		{
			using (Host host = new Host()) {
				string output = Dive(host, "AlphaLokiDive", "100 axis Horizontal 1", "101 axis Horizontal 0", "800 axis Horizontal 1", "801 axis Horizontal 0", "804 axis Horizontal 1", "805 axis Horizontal 0", "887 axis Horizontal -1", "888 axis Horizontal 0", "1120 axis Horizontal -1", "1121 axis Horizontal 0", "1124 axis Horizontal -1", "1125 axis Horizontal 0", "1128 axis Horizontal -1", "1129 axis Horizontal 0", "1160 where Player", "1170 axis Horizontal -1", "1171 axis Horizontal 0", "1200 where Player", "1500 where Static Background", "1500 where Main Camera");

				// Player lines come at 1160 and 1200. One left step at 1170 takes x from 13 to 33,
				// to the far side.
				Assert.Contains(") Loki_Space wallBGStatic", output);
				Assert.Contains(" size 50\n", output);
				Assert.Equal(13f, Player(output, 0)[0]);
				Assert.Equal(33f, Player(output, 1)[0]);
			}
		}

		[Fact]
		public void OreFillsTheMetersAndHealsButNotWithTheMagneticPersonalityWhichPullsItInAndTheThirdHitIsTheLast()
		{
			using (Host host = new Host()) {
				string[] script = { "100 axis Horizontal 1", "101 axis Horizontal 0", "450 axis Horizontal -1", "451 axis Horizontal 0", "590 axis Horizontal -1", "591 axis Horizontal 0", "600 screen", "650 axis Horizontal 1", "651 axis Horizontal 0", "695 axis Horizontal 1", "696 axis Horizontal 0", "700 screen", "760 axis Horizontal -1", "761 axis Horizontal 0", "800 screen" };

				string boosted = Dive(host, "AlphaCentauriDive", "100 axis Horizontal 1", "101 axis Horizontal 0", "110 axis Vertical -1", "111 axis Vertical 0", "120 screen", "175 axis Horizontal 1", "176 axis Horizontal 0", "225 axis Horizontal -1", "226 axis Horizontal 0", "229 axis Horizontal -1", "230 axis Horizontal 0", "233 axis Horizontal -1", "234 axis Horizontal 0", "237 axis Horizontal -1", "238 axis Horizontal 0", "290 axis Horizontal -1", "291 axis Horizontal 0", "400 screen", "445 axis Horizontal 1", "446 axis Horizontal 0", "480 screen", "485 axis Horizontal 1", "486 axis Horizontal 0", "489 axis Horizontal 1", "490 axis Horizontal 0", "550 screen");
				string plain = Dive(host, "AlphaCentauriDive", script);
				File.WriteAllText(host.Prefs, Magnet);
				string magnet = Dive(host, "AlphaCentauriDive", script);

				// a dash uses one of three meters, four pieces of ore fill it again; the third hit ends the dive
				string[] screens = Host.Screens(boosted);
				// Index 1 starts at the first screen dump, so indexes 1 to 4 of boosted are its
				// 120, 400, 480 and 550 screens.
				Assert.Contains("image on: Boost 2\n", screens[1]);
				Assert.DoesNotContain("image on: Boost 3", screens[1]);
				Assert.Contains("image on: Boost 3\n", screens[2]);
				Assert.DoesNotContain("image on: Health", screens[3]);
				Assert.DoesNotContain("missionTypeText", screens[3]);
				Assert.Contains("text missionTypeText: Arcade Mode", screens[4]);
				// both are hurt at 250m; star stuff heals the plain diver, not the magnet's
				string[] plainScreens = Host.Screens(plain);
				string[] magnetScreens = Host.Screens(magnet);
				// The plain and magnet runs have screens at 600, 700 and 800. Both lack Health 2
				// at 700, and only the plain run has it back at 800.
				Assert.Contains("image on: Health 2\n", plainScreens[1]);
				Assert.DoesNotContain("image on: Health 2", plainScreens[2]);
				Assert.DoesNotContain("image on: Health 2", magnetScreens[2]);
				Assert.Contains("image on: Health 2\n", plainScreens[3]);
				Assert.DoesNotContain("image on: Health 2", magnetScreens[3]);
				Assert.True(Number(plain, "Score", 2) > 0);
				// Index 2 is the third Score text line in each output.
				Assert.True(Number(magnet, "Score", 2) > 2 * Number(plain, "Score", 2));
			}
		}

		[Fact]
		public void OreLanesTakeTheWeightedTypeAStraightLaneOfFiveWhenNoWeightsAreSet()
		{
			using (Host host = new Host()) {
				string output = Dive(host, "AlphaCentauriDive", "500 where Player", "500 where Star Stuff(Clone)", "700 where Player", "700 where Star Stuff(Clone)");

				// the ore not yet reached stands in the middle of a lane, five in a column
				for (int i = 0; i < 2; i++) {
					List<float[]> ore = new List<float[]>(Where(output, "Star Stuff(Clone)")[i]);
					foreach (float[] p in ore)
						if (p[1] < Player(output, i)[1] - 20f) {
							// This checks ore lying more than 20 below the player at 500 and 700.
							// Adding 400 keeps the dividend positive, because C# % keeps the sign:
							// x -3 gives 397 % 4 = 1, like x 1, 5 or 13.
							Assert.Equal(1f, (p[0] + 400f) % 4f);
							// Five or more ore, itself included, share its x within 16 in y.
							Assert.True(ore.FindAll(q => q[0] == p[0] && Math.Abs(q[1] - p[1]) <= 16f).Count >= 5);
						}
				}
			}
		}

		[Fact]
		public void TheCameraFollowsThePlayerAndZoomsOutWhenABoostSpeedsItUp()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, Magnet);

				string output = Dive(host, "AlphaCentauriDive", "100 axis Horizontal 1", "101 axis Horizontal 0", "450 axis Horizontal -1", "451 axis Horizontal 0", "599 where Main Camera", "599 where Player", "600 axis Vertical -1", "601 axis Vertical 0", "650 where Main Camera", "650 where Player", "650 screen", "680 where Player");

				// The first camera and player lines are both from frame 599. The camera lies
				// within 1 of the player's x and 10 to 20 below it.
				float[] camera = Where(output, "Main Camera")[0][0];
				Assert.InRange(camera[0], Player(output, 0)[0] - 1f, Player(output, 0)[0] + 1f);
				Assert.InRange(camera[1], Player(output, 0)[1] - 20f, Player(output, 0)[1] - 10f);
				// A size 28 camera line must come before a size 30 one.
				Assert.Matches(@"where Main Camera: .* size 28\n(.|\n)*where Main Camera: .* size 30\n", output);
				// Player lines are at 599, 650 and 680, so indexes 1 to 2 span the 30 frames after
				// the boost at 600.
				Assert.Equal(-18f, Player(output, 2)[1] - Player(output, 1)[1], 1);
				// LastIndexOf picks the 650 screen, which must show no Boost 4 image.
				Assert.DoesNotContain("image on: Boost 4", output.Substring(output.LastIndexOf("-- screen")));
			}
		}

		[Fact]
		public void TheDiveMusicIsThePlanetsUnlessASongIsEquippedInTheStashAndARetryPlaysItOnce()
		{
			using (Host host = new Host()) {
				string planet = Dive(host, "AlphaCalypsoDive", "30 screen");
				File.WriteAllText(host.Prefs, "string\tCurrentStashSkins.Music.Name\tCC1\n");
				string equipped = Dive(host, "AlphaCalypsoDive", "30 screen", "100 key Escape", "110 click Retry", "115 click Retry Yes", "200 screen");

				Assert.Contains("playing Audio Manager: song_planet2Default\n", planet);
				Assert.Contains("playing Audio Manager: song_CC1\n", equipped);
				// Escape, Retry and Retry Yes restart the dive. The text from the last screen dump
				// on, at 200, must hold exactly one playing line, the equipped song.
				string retried = equipped.Substring(equipped.LastIndexOf("-- screen"));
				Assert.Single(Regex.Matches(retried, "playing Audio Manager: .*\n"));
				Assert.Contains("playing Audio Manager: song_CC1\n", retried);
			}
		}

		[Fact]
		public void TheBlackHoleSetupChoosesTheBiomesTheMusicAndHowSoonTheBiomeShifts()
		{
			using (Host host = new Host()) {
				string[] script = { "100 axis Horizontal 1", "101 axis Horizontal 0", "360 axis Horizontal -1", "361 axis Horizontal 0", "366 axis Horizontal -1", "367 axis Horizontal 0", "30 where Static Background", "30 screen", "900 where Player" };

				File.WriteAllText(host.Prefs, EventTests.NoBosses);
				string plain = Dive(host, "AlphaBlackHoleDive", script);
				// These prefs repeat EventTests.NoBosses, then set the Centauri_Crag biome pref to
				// 0, the song pref to 2 and the enemy generation pref to 2.
				File.WriteAllText(host.Prefs, EventTests.NoBosses + "int\tBlackHole_BiomePref_Centauri_Crag\t0\nint\tBlackHole_SongPref\t2\nfloat\tBlackHole_EnemyGenPref\t2\n");
				string chosen = Dive(host, "AlphaBlackHoleDive", script);

				Assert.Contains("Centauri_Crag wallBGStatic", plain);
				Assert.Contains("playing Audio Manager: song_planet1Default", plain);
				Assert.DoesNotContain("Centauri_Crag wallBGStatic", chosen);
				Assert.Contains("playing Audio Manager: song_planet3Default", chosen);
				int plainShift = int.Parse(Regex.Match(plain, @"START DISTANCE: (-\d+)").Groups[1].Value);
				int chosenShift = int.Parse(Regex.Match(chosen, @"START DISTANCE: (-\d+)").Groups[1].Value);
				// Both START DISTANCE values are negative, so the chosen one must be nearer zero;
				// for example, -300 would pass against -434.
				Assert.True(chosenShift > plainShift, chosenShift + " " + plainShift);
			}
		}
	}
}

/*
 * Runs the biome's events in black hole dives and checks them through what the host prints. Dive
 * writes a preferences file that switches off every biome but one, and every boss, then runs the
 * dive scene with a script of timed lines such as "540 where Player" or "545 axis Vertical -1".
 * Where, Fall, Screen and Starts read positions and screens back from that output. Each where line
 * gives one entry per sample, in script order, and each entry is an array of x, y pairs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	// The cavern's events, hazards, obstacles and portals, each met in a black hole dive kept to the biome that
	// holds it.
	public class EventTests
	{
		const string Magnet = "string\tCurrentStashSkins.Buddy.Name\tMagneticPersonality\n";
		/// <summary>
		/// Dive turns off all of these except the biome under test, so the dive never leaves it.
		/// </summary>
		static readonly string[] Biomes = { "Centauri_Crag", "Centauri_Lava", "Centauri_Spider", "Calypso_Reef", "Calypso_Sand", "Calypso_Deep", "Loki_Crater", "Loki_Station", "Loki_Space" };

		// The black hole's bosses set aside, so that none comes and none is drawn.
		internal const string NoBosses = "int\tBlackHole_BossPref_CentaruiMap\t0\nint\tBlackHole_BossPref_CalypsoMap\t0\nint\tBlackHole_BossPref_LokiMap\t0\n";

		internal static string Dive(Host host, string biome, string prefs, params string[] script)
		{
			// Preference lines are type, key and value split by tabs; the caller's own prefs come
			// last, after the map and boss entries.
			string lines = "int\tShopItem.Map.CalypsoMap\t1\nint\tShopItem.Map.LokiMap\t1\n" + NoBosses + prefs;
			foreach (string other in Biomes)
				if (other != biome)
					lines += "int\tBlackHole_BiomePref_" + other + "\t0\n";
			File.WriteAllText(host.Prefs, lines);
			string output = host.Run(script, "--prefs", host.Prefs, "--scene", "AlphaBlackHoleDive");
			// An exception anywhere in the run fails every test that dives.
			Assert.DoesNotContain("Exception", output);
			return output;
		}

		static List<float[][]> Where(string output, string name)
		{
			return DiveTests.Where(output, name);
		}

		// How far the player fell between its nth and next place.
		static float Fall(string output, int index)
		{
			List<float[][]> player = Where(output, "Player");
			// The y values fall as the player goes down, so a fall comes out negative: -12 means
			// 12 lower at the next sample.
			return player[index + 1][0][1] - player[index][0][1];
		}

		// What the nth screen showed.
		static string Screen(string output, int index)
		{
			// Screens puts the text before the first "-- screen" at index 0, so the nth screen
			// line (counting from 0) sits at index n + 1.
			return Host.Screens(output)[index + 1];
		}

		// The frames at which something sampled every step frames from the first frame appeared.
		static int[] Starts(List<float[][]> samples, int first, int step)
		{
			List<int> starts = new List<int>();
			for (int i = 0; i < samples.Count; i++)
				if (samples[i].Length > 0 && (i == 0 || samples[i - 1].Length == 0))
					starts.Add(first + i * step);
			return starts.ToArray();
		}

		[Fact]
		public void TheLavaChasesThePlayerUntilABoostOutrunsIt()
		{
			using (Host host = new Host()) {
				// Screen 0 is frame 120, screen 1 is 540 and screen 2 is 600; the Vertical -1 at
				// 545 is the boost.
				string output = Dive(host, "Centauri_Lava", Magnet, "120 where Player", "120 where Lava(Clone)", "120 screen", "220 axis Horizontal 1", "221 axis Horizontal 0",
					"540 where Player", "540 where Lava(Clone)", "540 screen", "545 axis Vertical -1", "546 axis Vertical 0",
					"570 where Player", "570 where Lava(Clone)", "600 where Lava(Clone)", "600 screen", "600 where Flame Jet(Clone)right");

				List<float[][]> player = Where(output, "Player");
				List<float[][]> lava = Where(output, "Lava(Clone)");
				Assert.True(lava[0][0][1] > player[0][0][1]);
				Assert.Contains("text Top Banner: WARNING", Screen(output, 0));
				// At 540 the lava is at most 30 above the player; after the boost, at 570, it is
				// more than 50 above.
				Assert.InRange(lava[1][0][1] - player[1][0][1], 0f, 30f);
				Assert.DoesNotContain("image on: Health", Screen(output, 1));
				Assert.True(lava[2][0][1] - player[2][0][1] > 50f);
				Assert.Empty(lava[3]);
				Assert.Contains("Error: CLEANING UP!!!", output);
				Assert.DoesNotContain("Top Banner", Screen(output, 2));
				// the jets burst from the walls, whatever the row's layout
				Assert.Contains(Where(output, "Flame Jet(Clone)right")[0], p => p[0] >= 29f && p[1] < -40f);
			}
		}

		[Fact]
		public void AJetTakenAgainFromThePoolBurstsInItsOwnTimeOnThePlayerPassingIt()
		{
			using (Host host = new Host()) {
				// the water jet on the reef's right wall at 608m is set up for the third time, its name a side for each
				string output = Dive(host, "Calypso_Reef", "", "840 axis Horizontal -1", "841 axis Horizontal 0", "1200 axis Horizontal -1", "1201 axis Horizontal 0",
					"1300 axis Horizontal -1", "1301 axis Horizontal 0", "1420 axis Horizontal 1", "1421 axis Horizontal 0", "1680 axis Horizontal -1", "1681 axis Horizontal 0",
					"1730 axis Horizontal -1", "1731 axis Horizontal 0", "1740 screen", "1800 screen", "1800 where Water Jet(Clone)leftleftright");

				// Exactly one jet with that three-sided name stands at frame 1800.
				Assert.Single(Where(output, "Water Jet(Clone)leftleftright")[0]);
				// The health image shows 2 at frame 1740 and no longer at 1800, so the player was
				// hit after passing the jet.
				Assert.Contains("image on: Health 2\n", Screen(output, 0));
				Assert.DoesNotContain("image on: Health 2\n", Screen(output, 1));
			}
		}

		[Fact]
		public void TheWhalesBreathBlowsThePlayerThroughDeepWaterFasterOrHoldsItBack()
		{
			using (Host host = new Host()) {
				string output = Dive(host, "Calypso_Deep", "", "30 screen", "60 where Player", "90 where Player", "410 where Player", "440 where Player",
					"440 where Whale(Clone)", "440 where Fins", "440 where Legs", "570 where Player", "600 where Player");

				Assert.Contains("playing Audio-waterEnterExit", Screen(output, 0));
				// Player samples fall at 60, 90, 410, 440, 570 and 600, so indexes 0, 2 and 4 give
				// the falls over 30 frames at each stretch: normal, blown faster, held back.
				Assert.Equal(-6f, Fall(output, 0), 1);
				Assert.Equal(-9f, Fall(output, 2), 1);
				Assert.Equal(-3f, Fall(output, 4), 1);
				Assert.Single(Where(output, "Whale(Clone)")[0]);
				Assert.NotEmpty(Where(output, "Fins")[0]);
				Assert.Empty(Where(output, "Legs")[0]);
			}
		}

		[Fact]
		public void APoolSlowsThePlayerWithASplashAndDrownsALandEnemyButNotACrab()
		{
			using (Host host = new Host()) {
				string output = Dive(host, "Calypso_Reef", "", "200 where Player", "230 where Player", "250 where WaterEntrySpray(Clone)", "250 screen",
					"290 where WaterEntrySpray(Clone)", "300 where Player", "330 where Player", "450 where Player", "480 where Player", "840 axis Horizontal -1", "841 axis Horizontal 0",
					"1000 where Water(Clone)", "1000 where Rock(Clone)", "1000 where Coral(Clone)", "1000 where blergh", "1000 where Legs", "1000 where Fins");

				// The fall is 12 over 30 frames before the pool and after it, and halves to 6 in
				// the water between 300 and 330.
				Assert.Equal(-12f, Fall(output, 0), 1);
				Assert.Equal(-6f, Fall(output, 2), 1);
				Assert.Equal(-12f, Fall(output, 4), 1);
				// Sample 0 is the spray at frame 250 and sample 1 is at frame 290, by which time
				// the spray is gone.
				Assert.Equal(17f, Where(output, "WaterEntrySpray(Clone)")[0][0][0]);
				Assert.Contains("playing Audio-waterEnterExit", Screen(output, 0));
				Assert.Empty(Where(output, "WaterEntrySpray(Clone)")[1]);
				float[] rock = Where(output, "Rock(Clone)")[0][0];
				// The rock has drowned: a water object lies within 15 across and 12 up or down of
				// it.
				Assert.Contains(Where(output, "Water(Clone)")[0], p => Math.Abs(p[0] - rock[0]) < 15f && Math.Abs(p[1] - rock[1]) < 12f);
				Assert.DoesNotContain(Where(output, "blergh")[0], p => p[0] == rock[0]);
				float[] coral = Where(output, "Coral(Clone)")[0][0];
				Assert.Contains(Where(output, "Legs")[0], p => p[0] == coral[0] && p[1] == coral[1] + 3f);
				Assert.Empty(Where(output, "Fins")[0]);
			}
		}

		[Fact]
		public void ObstaclesTakeTheirPlacesAndAPusherDrawsBackUnderThePlayer()
		{
			using (Host host = new Host()) {
				string output = Dive(host, "Loki_Station", "", "300 axis Horizontal -1", "301 axis Horizontal 0", "306 axis Horizontal -1", "307 axis Horizontal 0",
					"300 where Wall Pusher(Clone)", "300 where Player", "430 where Wall Pusher(Clone)", "430 where Player",
					"440 where -212", "460 axis Horizontal 1", "461 axis Horizontal 0", "600 where -212", "600 where Barrier Edge(Clone)",
					"600 where Wall Crusher(Clone)", "610 where Wall Crusher(Clone)", "670 where Gravity Switch(Clone)");

				// This reads the raw lines of the -212 row: the first is from frame 440 and the
				// second from frame 600.
				MatchCollection row = Regex.Matches(output, "^where -212: .*$", RegexOptions.Multiline);
				Assert.Contains("(13, -212) Barrier Break", row[0].Value);
				Assert.Contains("Barrier Whole", row[0].Value);
				// By frame 600 the barrier in lane 13 is no longer in the row.
				Assert.DoesNotContain("(13, -212)", row[1].Value);
				Assert.Contains("where Barrier Edge(Clone): 2 at (1, -212) Barrier Edge, (29, -212) Barrier Edge\n", output);
				Assert.Equal(9f, Where(output, "Wall Pusher(Clone)")[0][0][0]);
				// The pusher stands at x 9 at frame 300 and has drawn back to 1 by 430, while the
				// player is in lane 9 below -150.
				Assert.Equal(1f, Where(output, "Wall Pusher(Clone)")[1][0][0]);
				float[] player = Where(output, "Player")[1][0];
				Assert.True(player[0] == 9f && player[1] < -150f);
				Assert.Single(Where(output, "Gravity Switch(Clone)")[0]);
				// The crusher's x changes between frames 600 and 610, so it is moving.
				Assert.NotEqual(Where(output, "Wall Crusher(Clone)")[0][0][0], Where(output, "Wall Crusher(Clone)")[1][0][0]);
			}
		}

		[Fact]
		public void APortalSendsThePlayerToItsPairAndAGravitySwitchTurnsTheCameraBack()
		{
			using (Host host = new Host()) {
				// Both dives use the same host; each Dive rewrites the preferences file before its
				// run.
				string space = Dive(host, "Loki_Space", "", "150 axis Horizontal 1", "151 axis Horizontal 0", "870 where Player", "880 where Player", "880 screen", "880 where Portal(Clone)");
				string station = Dive(host, "Loki_Station", "", "380 axis Horizontal -1", "381 axis Horizontal 0", "386 axis Horizontal -1", "387 axis Horizontal 0", "392 axis Horizontal -1", "393 axis Horizontal 0",
					"745 axis Horizontal 1", "746 axis Horizontal 0", "751 axis Horizontal 1", "752 axis Horizontal 0", "757 axis Horizontal 1", "758 axis Horizontal 0", "880 axis Horizontal 1", "881 axis Horizontal 0",
					"1000 where Main Camera", "1000 where Gravity Switch(Clone)", "1060 where Main Camera");

				Assert.Contains("where Portal(Clone): 2 at (21, -358) Portal, (13, -358) Portal\n", space);
				// At frame 870 the player is at the portal at x 21. At 880 it is at its pair, x
				// 13, below the portal row.
				Assert.Equal(21f, Where(space, "Player")[0][0][0]);
				Assert.Equal(13f, Where(space, "Player")[1][0][0]);
				Assert.True(Where(space, "Player")[1][0][1] < -358f);
				Assert.Contains("playing Audio-BlackholeTeleporter", Screen(space, 0));
				Assert.Equal(21f, Where(station, "Gravity Switch(Clone)")[0][0][0]);
				// The first pattern needs a camera line that is turned 180. The second matches
				// only a line that ends straight after the size, which is a camera that is not
				// turned.
				Assert.Matches(@"where Main Camera: 1 at \([^)]*\) size 28 turned 180\n", station);
				Assert.Matches(@"where Main Camera: .* size 28\n", station);
			}
		}

		[Fact]
		public void NoPortalIsPlacedInASpaceRowWithNoLaneLeftBetweenItsOuterSlots()
		{
			using (Host host = new Host()) {
				// This run writes its own preferences and plays a mission scene instead of a dive,
				// so none of Dive's biome or boss entries apply.
				File.WriteAllText(host.Prefs, "int\tSettings-Dialog\t0\n");
				string output = host.Run(new string[] { "600 axis Vertical -1", "601 axis Vertical 0", "1680 axis Horizontal 1", "1681 axis Horizontal 0",
					"1760 axis Horizontal -1", "1761 axis Horizontal 0", "1852 where Portal(Clone)", "1860 quit" }, "--prefs", host.Prefs, "--scene", "MissionLoki4");

				// the row below holds open slots 0, 1, 2 and 4 only
				Assert.DoesNotContain("Exception", output);
				Assert.Contains("where Portal(Clone): 0\n", output);
			}
		}

		[Fact]
		public void AWebSpatAcrossTheLanesBreaksAfterTwoOfThemAndWebBallsFallPastThePlayer()
		{
			using (Host host = new Host()) {
				List<string> script = new List<string>(new string[] { "150 where Player", "150 where Web Ball(Clone)", "160 where Player", "160 where Web Ball(Clone)",
					"350 axis Horizontal -1", "351 axis Horizontal 0", "356 axis Horizontal -1", "357 axis Horizontal 0", "560 where blergh" });
				// That gives 24 shot samples, 370 to 485, at indexes 0 to 23.
				for (int frame = 370; frame <= 485; frame += 5)
					script.Add(frame + " where Web Shot(Clone)");

				string output = Dive(host, "Centauri_Spider", "", script.ToArray());

				// Both differences are negative, so the web ball dropped further than the player
				// between frames 150 and 160.
				Assert.True(Where(output, "Web Ball(Clone)")[1][0][1] - Where(output, "Web Ball(Clone)")[0][0][1] < Fall(output, 0));
				Assert.Equal(new float[] { 17f, -175f }, Where(output, "blergh")[0][0]);
				List<float[][]> shots = Where(output, "Web Shot(Clone)");
				// two webs, the second from the pool, each from lane 4 to lane 6 and gone
				Assert.True(shots.TrueForAll(s => s.Length == 0 || s[0][0] >= 17f && s[0][0] < 28f));
				Assert.Equal(new int[] { 375, 450 }, Starts(shots, 370, 5));
				// Index 6 is frame 400 and index 21 is frame 475. Each web reaches x 25 or beyond
				// just before its empty sample at 405 or 480.
				Assert.True(shots[6][0][0] >= 25f && shots[21][0][0] >= 25f);
				Assert.Empty(shots[7]);
				Assert.Empty(shots[22]);
			}
		}
	}
}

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
		static readonly string[] Biomes = { "Centauri_Crag", "Centauri_Lava", "Centauri_Spider", "Calypso_Reef", "Calypso_Sand", "Calypso_Deep", "Loki_Crater", "Loki_Station", "Loki_Space" };

		// The black hole's bosses set aside, so that none comes and none is drawn.
		internal const string NoBosses = "int\tBlackHole_BossPref_CentaruiMap\t0\nint\tBlackHole_BossPref_CalypsoMap\t0\nint\tBlackHole_BossPref_LokiMap\t0\n";

		internal static string Dive(Host host, string biome, string prefs, params string[] script)
		{
			string lines = "int\tShopItem.Map.CalypsoMap\t1\nint\tShopItem.Map.LokiMap\t1\n" + NoBosses + prefs;
			foreach (string other in Biomes)
				if (other != biome)
					lines += "int\tBlackHole_BiomePref_" + other + "\t0\n";
			File.WriteAllText(host.Prefs, lines);
			string output = host.Run(script, "--prefs", host.Prefs, "--scene", "AlphaBlackHoleDive");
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
			return player[index + 1][0][1] - player[index][0][1];
		}

		// What the nth screen showed.
		static string Screen(string output, int index)
		{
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
				string output = Dive(host, "Centauri_Lava", Magnet, "120 where Player", "120 where Lava(Clone)", "120 screen",
					"540 where Player", "540 where Lava(Clone)", "540 screen", "545 axis Vertical -1", "546 axis Vertical 0",
					"570 where Player", "570 where Lava(Clone)", "600 where Lava(Clone)", "600 screen", "600 where Flame Jet(Clone)right");

				List<float[][]> player = Where(output, "Player");
				List<float[][]> lava = Where(output, "Lava(Clone)");
				Assert.True(lava[0][0][1] > player[0][0][1]);
				Assert.Contains("text Top Banner: WARNING", Screen(output, 0));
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
				// the water jet on the reef's left wall at 600m is set up for the third time, its name a side for each
				string output = Dive(host, "Calypso_Reef", "", "810 axis Horizontal -1", "811 axis Horizontal 0", "1010 axis Horizontal 1", "1011 axis Horizontal 0",
					"1700 screen", "1760 screen", "1760 where Water Jet(Clone)rightleftleft");

				Assert.Single(Where(output, "Water Jet(Clone)rightleftleft")[0]);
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
					"290 where WaterEntrySpray(Clone)", "300 where Player", "330 where Player", "450 where Player", "480 where Player",
					"600 where Water(Clone)", "600 where Rock(Clone)", "600 where Coral(Clone)", "600 where blergh", "600 where Legs", "600 where Fins");

				Assert.Equal(-12f, Fall(output, 0), 1);
				Assert.Equal(-6f, Fall(output, 2), 1);
				Assert.Equal(-12f, Fall(output, 4), 1);
				Assert.Equal(17f, Where(output, "WaterEntrySpray(Clone)")[0][0][0]);
				Assert.Contains("playing Audio-waterEnterExit", Screen(output, 0));
				Assert.Empty(Where(output, "WaterEntrySpray(Clone)")[1]);
				float[] rock = Where(output, "Rock(Clone)")[0][0];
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
				string output = Dive(host, "Loki_Station", "", "200 where -96", "250 axis Horizontal -1", "251 axis Horizontal 0", "256 axis Horizontal -1", "257 axis Horizontal 0",
					"300 where -96", "300 where Barrier Edge(Clone)", "300 where Wall Pusher(Clone)", "300 where Player",
					"470 where Wall Pusher(Clone)", "470 where Player", "470 where Gravity Switch(Clone)",
					"475 axis Horizontal 1", "476 axis Horizontal 0", "481 axis Horizontal 1", "482 axis Horizontal 0", "1290 where Wall Crusher(Clone)", "1300 where Wall Crusher(Clone)");

				MatchCollection row = Regex.Matches(output, "^where -96: .*$", RegexOptions.Multiline);
				Assert.Contains("(17, -96) Barrier Break", row[0].Value);
				Assert.Contains("Barrier Whole", row[0].Value);
				Assert.DoesNotContain("(17, -96)", row[1].Value);
				Assert.Contains("where Barrier Edge(Clone): 2 at (1, -96) Barrier Edge, (33, -96) Barrier Edge\n", output);
				Assert.Equal(9f, Where(output, "Wall Pusher(Clone)")[0][0][0]);
				Assert.Equal(1f, Where(output, "Wall Pusher(Clone)")[1][0][0]);
				float[] player = Where(output, "Player")[1][0];
				Assert.True(player[0] == 9f && player[1] < -150f);
				Assert.Single(Where(output, "Gravity Switch(Clone)")[0]);
				Assert.NotEqual(Where(output, "Wall Crusher(Clone)")[0][0][0], Where(output, "Wall Crusher(Clone)")[1][0][0]);
			}
		}

		[Fact]
		public void APortalSendsThePlayerToItsPairAndAGravitySwitchTurnsTheCameraBack()
		{
			using (Host host = new Host()) {
				string space = Dive(host, "Loki_Space", "", "150 axis Horizontal 1", "151 axis Horizontal 0", "220 where Player", "230 where Player", "230 screen", "230 where Portal(Clone)");
				string station = Dive(host, "Loki_Station", "", "380 axis Horizontal -1", "381 axis Horizontal 0", "440 where Main Camera", "440 where Gravity Switch(Clone)", "490 where Main Camera");

				Assert.Contains("where Portal(Clone): 2 at (21, -98) Portal, (13, -98) Portal\n", space);
				Assert.Equal(21f, Where(space, "Player")[0][0][0]);
				Assert.Equal(13f, Where(space, "Player")[1][0][0]);
				Assert.True(Where(space, "Player")[1][0][1] < -98f);
				Assert.Contains("playing Audio-BlackholeTeleporter", Screen(space, 0));
				Assert.Equal(13f, Where(station, "Gravity Switch(Clone)")[0][0][0]);
				Assert.Matches(@"where Main Camera: 1 at \([^)]*\) size 28 turned 180\n", station);
				Assert.Matches(@"where Main Camera: .* size 28\n", station);
			}
		}

		[Fact]
		public void AWebSpatAcrossTheLanesBreaksAfterTwoOfThemAndWebBallsFallPastThePlayer()
		{
			using (Host host = new Host()) {
				List<string> script = new List<string>(new string[] { "150 where Player", "150 where Web Ball(Clone)", "160 where Player", "160 where Web Ball(Clone)",
					"470 axis Horizontal -1", "471 axis Horizontal 0", "476 axis Horizontal -1", "477 axis Horizontal 0", "560 where blergh" });
				for (int frame = 510; frame <= 625; frame += 5)
					script.Add(frame + " where Web Shot(Clone)");

				string output = Dive(host, "Centauri_Spider", "", script.ToArray());

				Assert.True(Where(output, "Web Ball(Clone)")[1][0][1] - Where(output, "Web Ball(Clone)")[0][0][1] < Fall(output, 0));
				Assert.Equal(new float[] { 5f, -231f }, Where(output, "blergh")[0][0]);
				List<float[][]> shots = Where(output, "Web Shot(Clone)");
				// two webs, the second from the pool, each from lane 1 to lane 3 and gone
				Assert.True(shots.TrueForAll(s => s.Length == 0 || s[0][0] >= 5f && s[0][0] < 16f));
				Assert.Equal(new int[] { 515, 595 }, Starts(shots, 510, 5));
				Assert.True(shots[6][0][0] >= 13f && shots[22][0][0] >= 13f);
				Assert.Empty(shots[7]);
				Assert.Empty(shots[23]);
			}
		}
	}
}

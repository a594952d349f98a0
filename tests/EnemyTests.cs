using System;
using System.Collections.Generic;
using Xunit;

namespace Tests
{
	// The enemies, as the enemy manager places them in a black hole dive kept to one biome.
	public class EnemyTests
	{
		internal const string Magnet = "string\tCurrentStashSkins.Buddy.Name\tMagneticPersonality\n";
		// Three health meters, for the dives that take three hits and go on.
		internal const string Golden = "string\tCurrentStashSkins.Buddy.Name\tGoldenHeart\n";

		internal static string Dive(Host host, string biome, List<string> script, string prefs = "")
		{
			return EventTests.Dive(host, biome, prefs, script.ToArray());
		}

		// Where the named objects and the player stood every step frames from first to last.
		internal static List<string> Watch(int first, int last, int step, params string[] names)
		{
			List<string> script = new List<string>();
			for (int frame = first; frame <= last; frame += step) {
				script.Add(frame + " where Player");
				foreach (string name in names)
					script.Add(frame + " where " + name);
			}
			return script;
		}

		[Fact]
		public void BatsComeFrom150mInTheLanesBelowThePlayerTwoAtMost()
		{
			using (Host host = new Host()) {
				string output = Dive(host, "Centauri_Crag", Watch(30, 900, 30, "Bat(Clone)"));

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> bats = DiveTests.Where(output, "Bat(Clone)");
				int ahead = 0;
				for (int i = 0; i < bats.Count; i++) {
					if (player[i][0][1] > -150f)
						Assert.Empty(bats[i]);
					Assert.True(bats[i].Length <= 2);
					// a bat not yet met hangs in the middle of a lane below the player
					foreach (float[] bat in bats[i])
						if (bat[1] < player[i][0][1] - 30f) {
							Assert.Equal(1f, (bat[0] + 400f) % 4f);
							ahead++;
						}
				}
				Assert.True(ahead > 0);
			}
		}

		[Fact]
		public void ABatHangsUntilThePlayerPassesThenOvertakesItInItsLane()
		{
			using (Host host = new Host()) {
				string output = Dive(host, "Centauri_Crag", Watch(630, 700, 10, "Bat(Clone)"));

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> bats = DiveTests.Where(output, "Bat(Clone)");
				Assert.Equal(new float[] { 25f, -254f }, bats[0][0]);
				Assert.Equal(new float[] { 25f, -254f }, bats[1][0]);
				// passed, it falls half as fast again as the player and turns into its lane
				Assert.Equal(-6f, bats[4][0][1] - bats[3][0][1], 1);
				Assert.Equal(-4f, player[4][0][1] - player[3][0][1], 1);
				Assert.Contains(bats[7], b => Math.Abs(b[0] - 17f) < 1f && b[1] < player[7][0][1]);
			}
		}

		[Fact]
		public void ABrawlerRisesToThePlayerAndEscapesUpPastItThrowingASpike()
		{
			using (Host host = new Host()) {
				// a brake evades the spike, which would be the dive's third hit
				List<string> script = Watch(540, 600, 10, "Brawler(Clone)", "Spike(Clone)");
				script.AddRange(new string[] { "555 axis Vertical 1", "556 axis Vertical 0" });
				string output = Dive(host, "Centauri_Lava", script);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> brawlers = DiveTests.Where(output, "Brawler(Clone)");
				List<float[][]> spikes = DiveTests.Where(output, "Spike(Clone)");
				Assert.Empty(spikes[0]);
				Assert.InRange(player[0][0][1] - brawlers[0][0][1], 0f, 12f);
				// the escape's animation throws the spike from the brawler, up at the player
				Assert.Equal(brawlers[2][0][0], spikes[2][0][0]);
				Assert.True(spikes[2][0][1] > brawlers[2][0][1]);
				Assert.True(spikes[3][0][1] > spikes[2][0][1]);
				Assert.True(brawlers[6][0][1] > player[6][0][1]);
			}
		}

		[Fact]
		public void ABoostKillsTheBatItMeetsForFivePointsAndTheBatGoesBackToItsPool()
		{
			using (Host host = new Host()) {
				List<string> script = Watch(690, 720, 10, "Bat(Clone)");
				script.AddRange(new string[] { "649 axis Vertical -1", "650 axis Vertical 0", "690 screen", "720 screen" });
				string output = Dive(host, "Centauri_Crag", script, Magnet);

				List<float[][]> bats = DiveTests.Where(output, "Bat(Clone)");
				Assert.Contains(bats[1], b => b[1] < -290f && b[1] > -300f);
				Assert.DoesNotContain(bats[2], b => b[1] < -290f && b[1] > -300f);
				string[] screens = Host.Screens(output);
				Assert.Contains("text Score: 13\n", screens[1]);
				Assert.Contains("text Score: 18\n", screens[2]);
				Assert.Contains("image on: Health 2\n", screens[2]);
			}
		}

		[Fact]
		public void ABoulderMetInItsLaneBreaksIntoThreeFragmentsAndLeavesThePool()
		{
			using (Host host = new Host()) {
				List<string> script = Watch(710, 740, 5, "Boulder(Clone)", "Fragment(Clone)");
				// a boost kills the bat that comes down the player's lane, then a lane left and a boost into the boulder
				script.AddRange(new string[] { "686 axis Vertical -1", "687 axis Vertical 0", "699 screen", "700 axis Horizontal -1", "701 axis Horizontal 0", "705 axis Vertical -1", "706 axis Vertical 0", "750 screen" });
				string output = Dive(host, "Centauri_Crag", script, Magnet);

				List<float[][]> boulders = DiveTests.Where(output, "Boulder(Clone)");
				List<float[][]> fragments = DiveTests.Where(output, "Fragment(Clone)");
				string[] screens = Host.Screens(output);
				Assert.Contains("text Score: 18\n", screens[1]);
				Assert.Contains("text Score: 23\n", screens[2]);
				Assert.Contains("image on: Health 2\n", screens[2]);
				Assert.Equal(new float[] { 13f, -298f }, boulders[0][0]);
				Assert.Empty(fragments[0]);
				Assert.Equal(3, fragments[1].Length);
				Assert.True(fragments[2][0][0] < 12f);
				Assert.Empty(boulders[6]);
			}
		}
	}
}

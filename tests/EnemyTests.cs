using System;
using System.Collections.Generic;
using Xunit;

namespace Tests
{
	// The enemies, as the enemy manager places them in a black hole dive kept to one biome.
	public class EnemyTests
	{
		/// <summary>
		/// A prefs line in the host's tab-separated form of type, key and value, ended by a newline
		/// so that such lines can be joined and appended to a dive's prefs.
		/// </summary>
		internal const string Magnet = "string\tCurrentStashSkins.Buddy.Name\tMagneticPersonality\n";
		// Three health meters, for the dives that take three hits and go on.
		internal const string Golden = "string\tCurrentStashSkins.Buddy.Name\tGoldenHeart\n";

		/// <summary>
		/// Script lines are "frame command ..." strings, handed on in their order to the shared
		/// dive.
		/// </summary>
		internal static string Dive(Host host, string biome, List<string> script, string prefs = "")
		{
			return EventTests.Dive(host, biome, prefs, script.ToArray());
		}

		// Where the named objects and the player stood every step frames from first to last.
		internal static List<string> Watch(int first, int last, int step, params string[] names)
		{
			List<string> script = new List<string>();
			// The last frame is included when the step lands on it, so Watch(30, 900, 30) gives 30
			// samples.
			for (int frame = first; frame <= last; frame += step) {
				// The player is asked for at every sample, so player[i] and the other names' lists
				// at index i are the same frame.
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
					// While the player is still above 150m down, no bat may be on screen.
					if (player[i][0][1] > -150f)
						Assert.Empty(bats[i]);
					Assert.True(bats[i].Length <= 2);
					// a bat not yet met hangs in the middle of a lane below the player
					foreach (float[] bat in bats[i])
						if (bat[1] < player[i][0][1] - 30f) {
							// Lane middles lie at x = 1, 5, 9 and so on, 4 apart. The 400 keeps
							// the dividend positive, since C#'s % takes the dividend's sign: 13
							// gives 413 % 4 = 1.
							Assert.Equal(1f, (bat[0] + 400f) % 4f);
							ahead++;
						}
				}
				// Without a bat counted, the lane check above would pass with nothing checked.
				Assert.True(ahead > 0);
			}
		}

		[Fact]
		public void ABatHangsUntilThePlayerPassesThenOvertakesItInItsLane()
		{
			using (Host host = new Host()) {
				string output = Dive(host, "Centauri_Crag", Watch(820, 890, 10, "Bat(Clone)"));

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> bats = DiveTests.Where(output, "Bat(Clone)");
				// Samples run 820, 830, ... 890, so indices 0 and 1 are frames 820 and 830, before
				// the player has reached the bat.
				Assert.Equal(new float[] { 13f, -330f }, bats[0][0]);
				Assert.Equal(new float[] { 13f, -330f }, bats[1][0]);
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
				List<string> script = Watch(537, 597, 10, "Brawler(Clone)", "Spike(Clone)");
				// A single frame of Vertical input at 555, between the samples at 547 (index 1)
				// and 557 (index 2).
				script.AddRange(new string[] { "555 axis Vertical 1", "556 axis Vertical 0" });
				string output = Dive(host, "Centauri_Lava", script);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> brawlers = DiveTests.Where(output, "Brawler(Clone)");
				List<float[][]> spikes = DiveTests.Where(output, "Spike(Clone)");
				Assert.Empty(spikes[0]);
				// At 537 the brawler is at most 12 below the player.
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
				List<string> script = Watch(800, 830, 10, "Bat(Clone)");
				// The screens at 800 and 830 become screens[1] and screens[2]; index 0 is what
				// came before.
				script.AddRange(new string[] { "760 axis Horizontal -1", "761 axis Horizontal 0", "790 axis Vertical -1", "791 axis Vertical 0", "800 screen", "830 screen" });
				string output = Dive(host, "Centauri_Crag", script, Magnet);

				List<float[][]> bats = DiveTests.Where(output, "Bat(Clone)");
				// bats[1] is frame 810, with the bat still in its row near -330. By 820 it has
				// gone.
				Assert.Contains(bats[1], b => b[1] < -325f && b[1] > -335f);
				Assert.DoesNotContain(bats[2], b => b[1] < -325f && b[1] > -335f);
				string[] screens = Host.Screens(output);
				// From 10 to 15 is the five points. Health 2 shows the player took no hit from the
				// bat.
				Assert.Contains("text Score: 10\n", screens[1]);
				Assert.Contains("text Score: 15\n", screens[2]);
				Assert.Contains("image on: Health 2\n", screens[2]);
			}
		}

		[Fact]
		public void ABoulderMetInItsLaneBreaksIntoThreeFragmentsAndLeavesThePool()
		{
			using (Host host = new Host()) {
				// Samples at 665 to 695 every 5 frames, indices 0 to 6.
				List<string> script = Watch(665, 695, 5, "Boulder(Clone)", "Fragment(Clone)");
				// boosts break the two boulders of the lane on the left, a brake slows down, then a lane right and a boost into the next boulder
				script.AddRange(new string[] { "470 axis Horizontal -1", "471 axis Horizontal 0", "500 axis Vertical -1", "501 axis Vertical 0", "570 axis Vertical -1", "571 axis Vertical 0", "590 axis Vertical 1", "591 axis Vertical 0", "600 axis Horizontal 1", "601 axis Horizontal 0", "640 axis Vertical -1", "641 axis Vertical 0", "654 screen", "705 screen" });
				string output = Dive(host, "Centauri_Crag", script, Magnet);

				List<float[][]> boulders = DiveTests.Where(output, "Boulder(Clone)");
				List<float[][]> fragments = DiveTests.Where(output, "Fragment(Clone)");
				string[] screens = Host.Screens(output);
				// The screens at 654 and 705: 5 points for the boulder, and no health lost.
				Assert.Contains("text Score: 15\n", screens[1]);
				Assert.Contains("text Score: 20\n", screens[2]);
				Assert.Contains("image on: Health 2\n", screens[2]);
				Assert.Equal(new float[] { 17f, -294f }, boulders[0][0]);
				Assert.Empty(fragments[0]);
				// Index 1 is frame 670, the first sample after the break.
				Assert.Equal(3, fragments[1].Length);
				Assert.True(fragments[2][0][0] < 16f);
				// Index 6 is frame 695.
				Assert.Empty(boulders[6]);
			}
		}
	}
}

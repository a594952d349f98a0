using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	// Lord Loki, met in a black hole dive kept to Loki's crater, the boss coming sooner by the black hole's boss
	// frequency.
	public class LordLokiTests
	{
		/// <summary>
		/// Samples at 1000, 1060, ... 4780, 64 in all. 4800 itself only takes the screen.
		/// </summary>
		const int First = 1000, Step = 60, Last = 4800;
		static readonly string[] Parts = { "Lord Loki BG(Clone)", "Loki Laser(Clone)", "Enemy(Clone)", "Lord Loki FG(Clone)", "Loki Tentacle(Clone)", "Main Camera" };

		// The first and last frames at which the part showed.
		static int[] Seen(string output, string part)
		{
			List<float[][]> samples = DiveTests.Where(output, part);
			int first = samples.FindIndex(s => s.Length > 0), last = samples.FindLastIndex(s => s.Length > 0);
			// A part never seen has both indices at -1, which gives First - Step = 940 for each.
			return new int[] { First + first * Step, First + last * Step };
		}

		[Fact]
		public void LokiChasesFiresAtTheLanesThenFightsCloseFlippingGravityAndDiesOfThePlayersHits()
		{
			using (Host host = new Host()) {
				// round the crater's walls, then out of the way of the chases' lasers and enemies
				List<string> script = new List<string>(new string[] { "100 axis Horizontal 1", "101 axis Horizontal 0", "1680 axis Horizontal 1", "1681 axis Horizontal 0",
					"1684 axis Horizontal 1", "1685 axis Horizontal 0", "2150 axis Horizontal -1", "2151 axis Horizontal 0", Last + " screen" });
				for (int frame = First; frame <= Last; frame += Step)
					foreach (string part in Parts)
						script.Add(frame + " where " + part);

				// Golden gives three health meters. The Loki boss line follows NoBosses within
				// Dive, and boss frequency 5 brings the boss sooner.
				string output = EventTests.Dive(host, "Loki_Crater", EnemyTests.Golden + "int\tBlackHole_BossPref_LokiMap\t1\nfloat\tBlackHole_BossGenPref\t5\n", script.ToArray());

				int[] far = Seen(output, "Lord Loki BG(Clone)"), lasers = Seen(output, "Loki Laser(Clone)"), enemies = Seen(output, "Enemy(Clone)");
				int[] near = Seen(output, "Lord Loki FG(Clone)"), tentacles = Seen(output, "Loki Tentacle(Clone)");
				// the chases: lasers down the lanes while Loki is far, enemies in the second
				Assert.True(far[0] > First && lasers[0] >= far[0] && lasers[1] <= far[1] && enemies[0] > lasers[0] && enemies[1] <= far[1] + 300);
				// Lasers are fired from at least two distinct x positions, so more than one lane.
				Assert.True(DiveTests.Where(output, "Loki Laser(Clone)").Where(s => s.Length > 0).Select(s => s[0][0]).Distinct().Count() >= 2);
				// close: tentacles, and gravity turned over and back
				Assert.True(near[0] > far[1] && tentacles[0] >= near[0] && tentacles[1] <= near[1]);
				// One character per camera sample: 1 when the camera is turned, 0 when not.
				string turns = string.Concat(Regex.Matches(output, "^where Main Camera: .*$", RegexOptions.Multiline).Cast<Match>().Select(m => m.Value.EndsWith(" turned 180") ? "1" : "0"));
				// Not turned, then turned, back, and turned again. Anything after may follow.
				Assert.Matches("^0+1+0+1", turns);
				// his last hit: he sinks away and the dive goes on with the player alive
				Assert.True(near[1] < Last - 300);
				// The last screen still shows one health meter.
				Assert.Contains("image on: Health 1\n", output.Substring(output.LastIndexOf("-- screen")));
				// The clean-up message must come after "boss loop 6", searched from "intro 3" on.
				Assert.Contains("CLEANING UP!!!", output.Substring(output.IndexOf("boss loop 6", output.IndexOf("intro 3"))));
			}
		}
	}
}

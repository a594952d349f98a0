using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Tests
{
	// The enemies, as the enemy manager places them in a black hole dive kept to one biome.
	public class EnemyTests
	{
		static readonly string[] Biomes = { "Centauri_Crag", "Centauri_Lava", "Centauri_Spider", "Calypso_Reef", "Calypso_Sand", "Calypso_Deep", "Loki_Crater", "Loki_Station", "Loki_Space" };

		static string Dive(Host host, string biome, List<string> script)
		{
			string lines = "int\tShopItem.Map.CalypsoMap\t1\nint\tShopItem.Map.LokiMap\t1\n";
			foreach (string other in Biomes)
				if (other != biome)
					lines += "int\tBlackHole_BiomePref_" + other + "\t0\n";
			File.WriteAllText(host.Prefs, lines);
			string output = host.Run(script.ToArray(), "--prefs", host.Prefs, "--scene", "AlphaBlackHoleDive");
			Assert.DoesNotContain("Exception", output);
			return output;
		}

		// Where the named objects and the player stood every step frames from first to last.
		static List<string> Watch(int first, int last, int step, params string[] names)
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
	}
}

using System;
using System.Collections.Generic;
using Xunit;

namespace Tests
{
	// Loki's enemies, as the enemy manager places them in a black hole dive kept to the station or to space.
	public class EnemyLokiTests
	{
		static string[] Screens(string output)
		{
			return output.Split(new string[] { "-- screen" }, StringSplitOptions.None);
		}

		[Fact]
		public void ABombazerHangsUntilThePlayerIsPastThenBlowsUpAndItsBombCatchesThePlayer()
		{
			using (Host host = new Host()) {
				List<string> script = EnemyTests.Watch(530, 640, 5, "Bombazer(Clone)", "Bomb(Clone)");
				script.AddRange(new string[] { "530 screen", "550 axis Horizontal -1", "551 axis Horizontal 0", "556 axis Horizontal -1", "557 axis Horizontal 0", "640 screen" });
				string output = EnemyTests.Dive(host, "Loki_Space", script);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> bombers = DiveTests.Where(output, "Bombazer(Clone)");
				List<float[][]> bombs = DiveTests.Where(output, "Bomb(Clone)");
				// it hangs in its lane while the player falls past it; 5 below it, it blows up and drops its bomb
				for (int i = 0; i < 4; i++)
					Assert.Contains(bombers[i], b => b[0] == 9f && b[1] == -210f);
				Assert.True(player[1][0][1] > -215f && player[2][0][1] < -215f);
				Assert.Empty(bombs[2]);
				Assert.Equal(9f, bombs[3][0][0]);
				Assert.InRange(bombs[3][0][1], -215f, -210f);
				Assert.DoesNotContain(bombers[5], b => b[0] == 9f);
				// the bomb falls half as fast again as the player and hits it in its lane
				Assert.Equal(-2.88f, bombs[4][0][1] - bombs[3][0][1], 2);
				Assert.Equal(-2f, player[4][0][1] - player[3][0][1], 2);
				Assert.Equal(9f, player[6][0][0]);
				Assert.Contains("image on: Health 3\n", Screens(output)[1]);
				Assert.DoesNotContain("image on: Health 3\n", Screens(output)[2]);
			}
		}

		[Fact]
		public void ABombazerKilledByABoostStillDropsItsBombAfterThePlayer()
		{
			using (Host host = new Host()) {
				List<string> script = EnemyTests.Watch(935, 965, 5, "Bombazer(Clone)", "Bomb(Clone)");
				script.AddRange(new string[] { "930 axis Vertical -1", "931 axis Vertical 0", "965 screen", "1000 screen" });
				string output = EnemyTests.Dive(host, "Loki_Space", script, EnemyTests.Magnet);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> bombers = DiveTests.Where(output, "Bombazer(Clone)");
				List<float[][]> bombs = DiveTests.Where(output, "Bomb(Clone)");
				Assert.Contains(bombers[0], b => b[0] == 17f && b[1] == -390f);
				Assert.DoesNotContain(bombs[3], b => b[0] == 17f);
				// the boost kills it before the player is past it, and its bomb drops all the same
				Assert.True(player[4][0][1] > -395f);
				Assert.Contains(bombs[4], b => b[0] == 17f && b[1] < -390f);
				Assert.DoesNotContain(bombers[6], b => b[0] == 17f);
				Assert.Contains("image on: Health 3\n", Screens(output)[1]);
				Assert.DoesNotContain("image on: Health 3\n", Screens(output)[2]);
			}
		}
	}
}

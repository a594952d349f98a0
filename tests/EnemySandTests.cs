using System;
using System.Collections.Generic;
using Xunit;

namespace Tests
{
	// The enemies of the spider and sand biomes, as the enemy manager places them in a black hole dive kept to
	// one biome.
	public class EnemySandTests
	{
		static string Dive(Host host, string biome, List<string> script)
		{
			return EventTests.Dive(host, biome, "", script.ToArray());
		}

		// The place of the one of the named objects standing in that lane.
		static float[] InLane(float[][] places, float lane)
		{
			return Array.Find(places, p => p[0] == lane);
		}

		[Fact]
		public void ASeagullDivesAfterThePlayerOnce25BelowItAndKeepsAboveItInItsLane()
		{
			using (Host host = new Host()) {
				List<string> script = EnemyTests.Watch(540, 700, 10, "Seagull(Clone)");
				script.AddRange(new string[] { "390 axis Horizontal -1", "391 axis Horizontal 0", "394 axis Horizontal -1", "395 axis Horizontal 0", "398 axis Horizontal -1", "399 axis Horizontal 0" });
				string output = Dive(host, "Calypso_Sand", script);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> gulls = DiveTests.Where(output, "Seagull(Clone)");
				Assert.Equal(-232f, player[4][0][1]);
				Assert.Contains(gulls[4], g => g[0] == 9f && g[1] == -210f);
				// the player 25 below, it turns into the player's lane and dives faster than it falls
				Assert.Equal(5f, player[6][0][0]);
				Assert.NotNull(InLane(gulls[6], 5f));
				Assert.True(InLane(gulls[7], 5f)[1] - InLane(gulls[8], 5f)[1] > 6f);
				Assert.Equal(4f, player[7][0][1] - player[8][0][1], 1);
				// then it keeps between 7 and 15 above the player, falling as fast
				for (int i = 12; i <= 16; i++) {
					Assert.InRange(InLane(gulls[i], 5f)[1] - player[i][0][1], 7f, 15f);
					Assert.Equal(player[i - 1][0][1] - player[i][0][1], InLane(gulls[i - 1], 5f)[1] - InLane(gulls[i], 5f)[1], 1);
				}
			}
		}

		[Fact]
		public void ASeagullInTheWaterIsPutAwayAtOnceAboveTheScreenAndHeldStillOnIt()
		{
			using (Host host = new Host()) {
				List<string> script = EnemyTests.Watch(580, 900, 10, "Seagull(Clone)");
				script.AddRange(new string[] { "390 axis Horizontal 1", "391 axis Horizontal 0" });
				string output = Dive(host, "Calypso_Sand", script);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> gulls = DiveTests.Where(output, "Seagull(Clone)");
				// the player 25 below it, the gull banks into a pool of water above the screen and is gone that frame
				Assert.Contains(gulls[10], g => g[0] == 9f && g[1] == -210f);
				Assert.True(player[11][0][1] < -235f);
				Assert.DoesNotContain(gulls[11], g => g[1] > -240f);
				// one placed in a pool on the screen stays where it is while the player falls 25 past it and more
				for (int i = 0; i <= 32; i++)
					Assert.Contains(gulls[i], g => g[0] == 17f && g[1] == -250f);
				Assert.True(player[32][0][1] < -300f);
			}
		}
	}
}

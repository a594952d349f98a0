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

		// Steered three lanes left, into lane 5, past the sand biome's first dead end.
		static List<string> GullSteer(List<string> script)
		{
			script.AddRange(new string[] { "390 axis Horizontal -1", "391 axis Horizontal 0", "394 axis Horizontal -1", "395 axis Horizontal 0", "398 axis Horizontal -1", "399 axis Horizontal 0" });
			return script;
		}

		// The place of the one of the named objects standing in that lane.
		static float[] InLane(float[][] places, float lane)
		{
			return Array.Find(places, p => p[0] == lane);
		}

		[Fact]
		public void ASeagullDivesAfterThePlayerOnce25BelowItKeepsAboveItInItsLaneAndIsHeldStillByTheWaterItFollowsItInto()
		{
			using (Host host = new Host()) {
				List<string> script = GullSteer(EnemyTests.Watch(670, 790, 10, "Seagull(Clone)"));
				script.AddRange(new string[] { "900 where Seagull(Clone)", "1000 where Seagull(Clone)", "1000 where Player" });
				string output = Dive(host, "Calypso_Sand", script);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> gulls = DiveTests.Where(output, "Seagull(Clone)");
				Assert.Equal(-268f, player[0][0][1]);
				Assert.Equal(new float[] { 9f, -246f }, gulls[0][0]);
				// the player 25 below, it turns into the player's lane and dives faster than it falls
				Assert.NotEqual(9f, gulls[1][0][0]);
				Assert.Equal(new float[] { 5f, -252.02f }, gulls[2][0]);
				Assert.True(gulls[2][0][1] - gulls[3][0][1] > 6f);
				Assert.Equal(4f, player[2][0][1] - player[3][0][1], 1);
				// then it keeps between 7 and 15 above the player, falling as fast
				for (int i = 8; i <= 12; i++) {
					Assert.InRange(gulls[i][0][1] - player[i][0][1], 7f, 15f);
					Assert.Equal(player[i - 1][0][1] - player[i][0][1], gulls[i - 1][0][1] - gulls[i][0][1], 1);
				}
				// it follows the player into a pool of water, which holds it still there while the player falls on
				Assert.Equal(new float[] { 5f, -335.2f }, InLane(gulls[13], 5f));
				Assert.Equal(new float[] { 5f, -335.2f }, InLane(gulls[14], 5f));
				Assert.True(player[13][0][1] < -360f);
			}
		}

		[Fact]
		public void ASeagullThatMeetsWaterAboveTheScreenIsPutAwayAtOnce()
		{
			using (Host host = new Host()) {
				List<string> script = EnemyTests.Watch(800, 820, 10, "Seagull(Clone)");
				script.AddRange(new string[] { "390 axis Horizontal 1", "391 axis Horizontal 0" });
				string output = Dive(host, "Calypso_Sand", script);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> gulls = DiveTests.Where(output, "Seagull(Clone)");
				// the player 25 below it, the gull banks into a pool of water above the screen and is gone that frame
				Assert.Equal(new float[] { 9f, -246f }, gulls[1][0]);
				Assert.True(player[1][0][1] > -271f && player[2][0][1] < -271f);
				Assert.Empty(gulls[2]);
			}
		}

		[Fact]
		public void AnEelDigsIntoTheWallWhenThePlayerComesWithin30AndComesOutOfItAgainBelowTheScreen()
		{
			using (Host host = new Host()) {
				string output = Dive(host, "Calypso_Sand", GullSteer(EnemyTests.Watch(440, 560, 10, "Eel(Clone)")));

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> eels = DiveTests.Where(output, "Eel(Clone)");
				Assert.Equal(new float[] { 5f, -212f }, eels[0][0]);
				Assert.Equal(eels[0][0], eels[1][0]);
				Assert.True(player[1][0][1] > -182f && player[2][0][1] < -182f);
				// it digs into the left wall, then races down in it faster than the player falls
				Assert.True(eels[3][0][0] < 4.8f);
				Assert.True(eels[5][0][1] - eels[6][0][1] > 7f);
				Assert.Equal(4f, player[5][0][1] - player[6][0][1], 1);
				// below the screen it comes out on the wall's edge, on a row
				Assert.Equal(new float[] { 5f, -272f }, eels[11][0]);
			}
		}

		[Fact]
		public void AShrimpLeapsAcrossTheCavernASecondAfterSeeingThePlayerSpittingASpikeAndDiesOnTheFarWall()
		{
			using (Host host = new Host()) {
				string output = Dive(host, "Calypso_Sand", GullSteer(EnemyTests.Watch(875, 965, 5, "Shrimp(Clone)", "Spike(Clone)")));

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> shrimps = DiveTests.Where(output, "Shrimp(Clone)");
				List<float[][]> spikes = DiveTests.Where(output, "Spike(Clone)");
				// it waits on the left wall until the player is 40 above it, then runs along the wall for a second
				Assert.Equal(new float[] { 5f, -380f }, shrimps[0][0]);
				Assert.True(player[0][0][1] > -340f && player[1][0][1] < -340f);
				Assert.Equal(5f, shrimps[6][0][0]);
				Assert.NotEqual(-380f, shrimps[3][0][1]);
				Assert.Empty(spikes[6]);
				// then it leaps right, spitting a spike up at the player at every second lane it crosses
				Assert.True(shrimps[8][0][0] - shrimps[7][0][0] > 3f);
				Assert.Empty(spikes[9]);
				Assert.Equal(new float[] { 13.27f, 21.27f, 29.27f }, Array.ConvertAll(spikes[14], p => p[0]));
				Assert.True(spikes[11][0][1] > spikes[10][0][1]);
				// the right wall stops and kills it; its death plays, and it is gone
				Assert.Equal(shrimps[15][0], shrimps[16][0]);
				Assert.Empty(shrimps[17]);
			}
		}
	}
}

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
			// Every dive in this class is started with the same fixed empty argument. Only the
			// biome and the script vary.
			return EventTests.Dive(host, biome, "", script.ToArray());
		}

		// Steered three lanes left, into lane 5, past the sand biome's first dead end.
		static List<string> GullSteer(List<string> script)
		{
			// The three presses are 4 frames apart, each released on the next frame.
			script.AddRange(new string[] { "390 axis Horizontal -1", "391 axis Horizontal 0", "394 axis Horizontal -1", "395 axis Horizontal 0", "398 axis Horizontal -1", "399 axis Horizontal 0" });
			return script;
		}

		// The place of the one of the named objects standing in that lane.
		static float[] InLane(float[][] places, float lane)
		{
			// The lane is compared as an exact float. When no object is in that lane, Array.Find
			// returns null and the caller's assertion fails.
			return Array.Find(places, p => p[0] == lane);
		}

		[Fact]
		public void ASeagullDivesAfterThePlayerOnce25BelowItKeepsAboveItInItsLaneAndIsHeldStillByTheWaterItFollowsItInto()
		{
			using (Host host = new Host()) {
				// two lanes right, into a pool of water in lane 13
				List<string> script = GullSteer(EnemyTests.Watch(600, 720, 10, "Seagull(Clone)"));
				script.AddRange(new string[] { "740 axis Horizontal 1", "741 axis Horizontal 0", "744 axis Horizontal 1", "745 axis Horizontal 0",
					"910 where Seagull(Clone)", "1000 where Seagull(Clone)", "1000 where Player" });
				string output = Dive(host, "Calypso_Sand", script);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> gulls = DiveTests.Where(output, "Seagull(Clone)");
				Assert.Equal(-231.93f, player[0][0][1]);
				Assert.Equal(new float[] { 13f, -210f }, gulls[0][0]);
				// the player 25 below, it turns into the player's lane and dives faster than it falls
				Assert.NotEqual(13f, gulls[1][0][0]);
				Assert.Equal(new float[] { 5f, -216.02f }, gulls[2][0]);
				// The gull falls over 6 in the same step in which the player falls 4.
				Assert.True(gulls[2][0][1] - gulls[3][0][1] > 6f);
				Assert.Equal(4f, player[2][0][1] - player[3][0][1], 1);
				// then it keeps between 7 and 15 above the player, falling as fast
				for (int i = 8; i <= 12; i++) {
					// The gap may wander between 7 and 15, but each step's fall must match the
					// player's to one decimal.
					Assert.InRange(gulls[i][0][1] - player[i][0][1], 7f, 15f);
					Assert.Equal(player[i - 1][0][1] - player[i][0][1], gulls[i - 1][0][1] - gulls[i][0][1], 1);
				}
				// it follows the player into a pool of water, which holds it still there while the player falls on
				Assert.Equal(new float[] { 13f, -335.2f }, InLane(gulls[13], 13f));
				Assert.Equal(new float[] { 13f, -335.2f }, InLane(gulls[14], 13f));
				Assert.True(player[13][0][1] < -360f);
			}
		}

		[Fact]
		public void ASeagullThatMeetsWaterAboveTheScreenIsPutAwayAtOnce()
		{
			using (Host host = new Host()) {
				List<string> script = GullSteer(EnemyTests.Watch(1200, 1220, 10, "Seagull(Clone)"));
				script.AddRange(new string[] { "740 axis Horizontal 1", "741 axis Horizontal 0", "744 axis Horizontal 1", "745 axis Horizontal 0" });
				string output = Dive(host, "Calypso_Sand", script);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> gulls = DiveTests.Where(output, "Seagull(Clone)");
				// the player 25 below it, the gull banks into a pool of water above the screen and is gone that frame
				Assert.Equal(new float[] { 5f, -402f }, gulls[1][0]);
				// -427 is 25 below the gull at -402. The player crosses it between samples 1 and
				// 2, and the gull is gone at sample 2.
				Assert.True(player[1][0][1] > -427f && player[2][0][1] < -427f);
				Assert.Empty(gulls[2]);
			}
		}

		[Fact]
		public void AnEelDigsIntoTheWallWhenThePlayerComesWithin30AndComesOutOfItAgainBelowTheScreen()
		{
			using (Host host = new Host()) {
				// a lane left, into lane 13, past the first dead end
				List<string> script = EnemyTests.Watch(810, 930, 10, "Eel(Clone)");
				script.AddRange(new string[] { "390 axis Horizontal -1", "391 axis Horizontal 0" });
				string output = Dive(host, "Calypso_Sand", script);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> eels = DiveTests.Where(output, "Eel(Clone)");
				Assert.Equal(new float[] { 9f, -352f }, eels[0][0]);
				Assert.Equal(eels[0][0], eels[1][0]);
				// -322 is 30 above the eel at -352. The eel holds its place until the player
				// crosses it.
				Assert.True(player[1][0][1] > -322f && player[2][0][1] < -322f);
				// it digs into the left wall, then races down in it faster than the player falls (slowed by a pool of water)
				Assert.True(eels[3][0][0] < 8.8f);
				// The eel's fall of over 7 per sample is set against the player's 2.
				Assert.True(eels[5][0][1] - eels[6][0][1] > 7f);
				Assert.Equal(2f, player[5][0][1] - player[6][0][1], 1);
				// below the screen it comes out on the wall's edge, on a row
				Assert.Equal(new float[] { 9f, -392f }, eels[11][0]);
			}
		}

		[Fact]
		public void AShrimpLeapsAcrossTheCavernASecondAfterSeeingThePlayerSpittingASpikeAndDiesOnTheFarWall()
		{
			using (Host host = new Host()) {
				// steered down the shifting cavern to where it is eight lanes wide, into the lane at x -11
				List<string> script = EnemyTests.Watch(4803, 4898, 5, "Shrimp(Clone)", "Spike(Clone)");
				script.AddRange(new string[] { "390 axis Horizontal -1", "391 axis Horizontal 0", "394 axis Horizontal -1", "395 axis Horizontal 0",
					"1110 axis Horizontal 1", "1111 axis Horizontal 0", "1360 axis Horizontal -1", "1361 axis Horizontal 0", "1364 axis Horizontal -1", "1365 axis Horizontal 0",
					"1368 axis Horizontal -1", "1369 axis Horizontal 0", "1410 axis Horizontal -1", "1411 axis Horizontal 0", "1620 axis Horizontal -1", "1621 axis Horizontal 0",
					"1624 axis Horizontal -1", "1625 axis Horizontal 0", "2160 axis Horizontal 1", "2161 axis Horizontal 0", "2470 axis Horizontal -1", "2471 axis Horizontal 0",
					"2474 axis Horizontal -1", "2475 axis Horizontal 0", "2720 axis Horizontal -1", "2721 axis Horizontal 0", "3710 axis Horizontal 1", "3711 axis Horizontal 0",
					"4700 axis Horizontal 1", "4701 axis Horizontal 0" });
				string output = Dive(host, "Calypso_Sand", script);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> shrimps = DiveTests.Where(output, "Shrimp(Clone)");
				List<float[][]> spikes = DiveTests.Where(output, "Spike(Clone)");
				// it waits on the left wall until the player is 40 above it, then runs along the wall for a second
				Assert.Equal(new float[] { -23f, -1688.2f }, shrimps[0][0]);
				// -1648.2 is 40 above the shrimp at -1688.2.
				Assert.True(player[0][0][1] > -1648.2f && player[1][0][1] < -1648.2f);
				Assert.Equal(-23f, shrimps[6][0][0]);
				Assert.NotEqual(-1688.2f, shrimps[3][0][1]);
				Assert.Empty(spikes[6]);
				// then it leaps right, spitting a spike up at the player at every second lane it crosses
				Assert.True(shrimps[8][0][0] - shrimps[7][0][0] > 3f);
				Assert.Empty(spikes[9]);
				// The spikes are 8 apart, two lanes of 4, so one is spat at every second lane
				// crossed.
				Assert.Equal(new float[] { -14.73f, -6.73f, 1.27f }, Array.ConvertAll(spikes[14], p => p[0]));
				Assert.True(spikes[11][0][1] > spikes[10][0][1]);
				// the right wall, a lane past the last spike, stops and kills it; its death plays, and it is gone
				Assert.Equal(shrimps[17][0], shrimps[18][0]);
				Assert.Empty(shrimps[19]);
			}
		}
	}
}

using System.Collections.Generic;
using Xunit;

namespace Tests
{
	// The crag's chasing bats, the reef's swimming shrimps, the station's bouncy eggs and the spider biome's eggs, as
	// the enemy, event and obstacle managers place them in a black hole dive kept to their biome.
	public class EnemyCragTests
	{
		// Steered a lane right at 1640, under the first chasing bat; with lanes, two more lanes right at 1990.
		static List<string> Steer(List<string> script, bool lanes)
		{
			script.AddRange(new string[] { "1640 axis Horizontal 1", "1641 axis Horizontal 0" });
			if (lanes)
				script.AddRange(new string[] { "1990 axis Horizontal 1", "1991 axis Horizontal 0", "1994 axis Horizontal 1", "1995 axis Horizontal 0" });
			return script;
		}

		[Fact]
		public void AChasingBatSeesThePlayer15BelowKeepsPaceAMomentThenDivesAtItInItsLane()
		{
			using (Host host = new Host()) {
				List<string> script = Steer(EnemyTests.Watch(1670, 1720, 2, "Chasing Bat(Clone)"), false);
				script.AddRange(new string[] { "1705 screen", "1715 screen" });
				string output = EnemyTests.Dive(host, "Centauri_Crag", script);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> bats = DiveTests.Where(output, "Chasing Bat(Clone)");
				Assert.Equal(new float[] { 21f, -658f }, bats[6][0]);
				Assert.True(player[6][0][1] > -673f && player[7][0][1] < -673f);
				Assert.NotEqual(-658f, bats[7][0][1]);
				// it falls as fast as the player a moment, then dives three times as fast, through it
				Assert.Equal(player[11][0][1] - player[7][0][1], bats[11][0][1] - bats[7][0][1], 0);
				Assert.True(bats[23][0][1] - bats[11][0][1] < 3f * (player[23][0][1] - player[11][0][1]));
				Assert.All(bats, b => Assert.Equal(21f, b[0][0]));
				string[] screens = Host.Screens(output);
				Assert.Contains("image on: Health 2\n", screens[1]);
				Assert.DoesNotContain("image on: Health 2\n", screens[2]);
			}
		}

		[Fact]
		public void OnlyTheSquadsFirstChasingBatDivesTheNextOneOnlyPursuesThePlayer()
		{
			using (Host host = new Host()) {
				string output = EnemyTests.Dive(host, "Centauri_Crag", Steer(EnemyTests.Watch(1980, 2012, 4, "Chasing Bat(Clone)"), true), EnemyTests.Golden);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> bats = DiveTests.Where(output, "Chasing Bat(Clone)");
				// the first bat, that dived at the player at 1700, pursues it 25 below
				Assert.InRange(player[0][0][1] - bats[0][0][1], 24f, 26f);
				// the second sees the player 15 below it, and falls half as fast again as the player
				Assert.Equal(new float[] { 29f, -778f }, bats[0][1]);
				Assert.True(player[0][0][1] > -793f && player[1][0][1] < -793f);
				for (int i = 3; i <= 8; i++) {
					Assert.Equal(29f, bats[i][1][0]);
					Assert.True(bats[i][1][1] > player[i][0][1]);
					Assert.Equal(1.5f * (player[i][0][1] - player[i - 1][0][1]), bats[i][1][1] - bats[i - 1][1][1], 1);
				}
			}
		}

		[Fact]
		public void ASwimmingShrimpSwimsAcrossThenShootsABoltUpThatStunsThePlayerASecondWithoutHurtingIt()
		{
			using (Host host = new Host()) {
				List<string> script = EnemyTests.Watch(1760, 1885, 5, "Swimming Shrimp(Clone)", "Bolt(Clone)");
				script.AddRange(new string[] { "810 axis Horizontal -1", "811 axis Horizontal 0", "1010 axis Horizontal 1", "1011 axis Horizontal 0",
					"1740 axis Horizontal 1", "1741 axis Horizontal 0", "1744 axis Horizontal 1", "1745 axis Horizontal 0", "1850 screen" });
				string output = EnemyTests.Dive(host, "Calypso_Reef", script);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> shrimps = DiveTests.Where(output, "Swimming Shrimp(Clone)");
				List<float[][]> bolts = DiveTests.Where(output, "Bolt(Clone)");
				// it swims right, turns, and stops where it shoots, the player 28 above it in its lane
				Assert.True(shrimps[3][0][0] > shrimps[0][0][0] && shrimps[6][0][0] < shrimps[3][0][0]);
				Assert.Empty(bolts[9]);
				Assert.Equal(shrimps[10][0], bolts[10][0]);
				Assert.Equal(25f, player[10][0][0]);
				// the bolt rises to the player, which hangs still a second, then falls on
				Assert.True(bolts[16][0][1] > bolts[11][0][1]);
				Assert.True(player[16][0][1] < player[15][0][1]);
				for (int i = 18; i <= 22; i++)
					Assert.Equal(player[17][0][1], player[i][0][1]);
				Assert.True(player[24][0][1] < player[22][0][1]);
				Assert.Contains("image on: Health 2\n", Host.Screens(output)[1]);
			}
		}

		[Fact]
		public void BouncyEggsFallWithTheScreenAndEachThatMeetsThePlayerPushesItALaneAsideAndBouncesBack()
		{
			using (Host host = new Host()) {
				List<string> script = EnemyTests.Watch(1776, 1806, 2, "Bouncy Egg(Clone)");
				// a brake evades the dive's third hit
				script.AddRange(new string[] { "1080 axis Horizontal 1", "1081 axis Horizontal 0", "1295 axis Vertical 1", "1296 axis Vertical 0",
					"1510 axis Horizontal -1", "1511 axis Horizontal 0", "1540 axis Horizontal -1", "1541 axis Horizontal 0" });
				string output = EnemyTests.Dive(host, "Loki_Station", script);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> eggs = DiveTests.Where(output, "Bouncy Egg(Clone)");
				// they fall a tenth faster than the player's speed and fly sideways
				Assert.InRange(eggs[0][1][1] - eggs[5][1][1], 4.2f, 4.6f);
				Assert.True(eggs[6][1][0] < eggs[5][1][0]);
				// two flying left meet the player's body: the player goes a lane left for each, the eggs back right
				Assert.Equal(13f, player[10][0][0]);
				Assert.Equal(5f, player[13][0][0]);
				Assert.True(eggs[12][1][0] > eggs[11][1][0]);
				Assert.True(eggs[12][2][0] > eggs[11][2][0]);
			}
		}

		[Fact]
		public void ASpiderEggHurtsThePlayerThatRunsIntoItAndAnAttackCracksIt()
		{
			using (Host host = new Host()) {
				List<string> script = new List<string>(new string[] { "300 axis Horizontal 1", "301 axis Horizontal 0", "320 screen", "372 screen", "372 where Web" });
				string run = EnemyTests.Dive(host, "Centauri_Spider", script, EnemyTests.Magnet);
				script.AddRange(new string[] { "325 axis Vertical -1", "326 axis Vertical 0" });
				string boost = EnemyTests.Dive(host, "Centauri_Spider", script, EnemyTests.Magnet);

				foreach (string output in new string[] { run, boost })
					Assert.Contains("image on: Health 2\n", Host.Screens(output)[1]);
				Assert.Contains("where Web: 1 at (21, -144)\n", run);
				Assert.DoesNotContain("image on: Health 2\n", Host.Screens(run)[2]);
				Assert.Contains("where Web: 0\n", boost);
				Assert.Contains("image on: Health 2\n", Host.Screens(boost)[2]);
			}
		}

		[Fact]
		public void ABiomeShiftZoomsInOnThePlayerAndPutsAwayTheEnemiesOutOfView()
		{
			using (Host host = new Host()) {
				List<string> script = EnemyTests.Watch(1100, 1110, 10, "Bat(Clone)", "Spider(Clone)", "Boulder(Clone)");
				script.Add("1110 where Main Camera");
				string output = EnemyTests.Dive(host, "Centauri_Crag", script);

				Assert.Contains("START DISTANCE: -434", output);
				Assert.Equal(2, DiveTests.Where(output, "Bat(Clone)")[0].Length);
				Assert.Single(DiveTests.Where(output, "Spider(Clone)")[0]);
				Assert.Single(DiveTests.Where(output, "Boulder(Clone)")[0]);
				Assert.Matches(@"where Main Camera: 1 at \([^)]*\) size 3\n", output);
				foreach (string enemy in new string[] { "Bat(Clone)", "Spider(Clone)", "Boulder(Clone)" })
					Assert.Empty(DiveTests.Where(output, enemy)[1]);
			}
		}
	}
}

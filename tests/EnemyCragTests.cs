using System.Collections.Generic;
using Xunit;

namespace Tests
{
	// The crag's chasing bats, the reef's swimming shrimps, the station's bouncy eggs and the spider biome's eggs, as
	// the enemy, event and obstacle managers place them in a black hole dive kept to their biome.
	public class EnemyCragTests
	{
		// Steered two lanes left along the cavern at 872 and 1012, then a lane right at 1470, under the first chasing bat;
		// with lanes, a lane left at 1600, off a spider, and another at 2002, under the second.
		static List<string> Steer(List<string> script, bool lanes)
		{
			// Each press is released on the next frame, so every pair moves the player exactly one
			// lane.
			script.AddRange(new string[] { "872 axis Horizontal -1", "873 axis Horizontal 0", "1012 axis Horizontal -1", "1013 axis Horizontal 0",
				"1470 axis Horizontal 1", "1471 axis Horizontal 0" });
			// The extra lane changes all come after 1470, so with lanes set the script matches the
			// plain one up to that frame.
			if (lanes)
				script.AddRange(new string[] { "1600 axis Horizontal -1", "1601 axis Horizontal 0", "2002 axis Horizontal -1", "2003 axis Horizontal 0" });
			return script;
		}

		[Fact]
		public void AChasingBatSeesThePlayer15BelowKeepsPaceAMomentThenDivesAtItInItsLane()
		{
			using (Host host = new Host()) {
				List<string> script = Steer(EnemyTests.Watch(1500, 1550, 2, "Chasing Bat(Clone)"), false);
				script.AddRange(new string[] { "1535 screen", "1545 screen" });
				string output = EnemyTests.Dive(host, "Centauri_Crag", script);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> bats = DiveTests.Where(output, "Chasing Bat(Clone)");
				// The bat still sits at -590 at sample 6. The player crosses -605, 15 below it,
				// between samples 6 and 7, and the bat has moved by sample 7, so that 15 gap is
				// what sets it off.
				Assert.Equal(new float[] { 13f, -590f }, bats[6][0]);
				Assert.True(player[6][0][1] > -605f && player[7][0][1] < -605f);
				Assert.NotEqual(-590f, bats[7][0][1]);
				// it falls as fast as the player a moment, then dives three times as fast, through it
				Assert.Equal(player[11][0][1] - player[7][0][1], bats[11][0][1] - bats[7][0][1], 0);
				// Both differences are negative, so this holds only when the bat falls more than
				// three times as far as the player: if the player falls 10, the bat must fall over
				// 30.
				Assert.True(bats[23][0][1] - bats[11][0][1] < 3f * (player[23][0][1] - player[11][0][1]));
				// The x stays 13 in every sample, so the dive keeps to the bat's lane.
				Assert.All(bats, b => Assert.Equal(13f, b[0][0]));
				string[] screens = Host.Screens(output);
				// Health 2 shows at the screen at 1535 and is gone by the one at 1545, which
				// places the hit between them.
				Assert.Contains("image on: Health 2\n", screens[1]);
				Assert.DoesNotContain("image on: Health 2\n", screens[2]);
			}
		}

		[Fact]
		public void OnlyTheSquadsFirstChasingBatDivesTheNextOneOnlyPursuesThePlayer()
		{
			using (Host host = new Host()) {
				string output = EnemyTests.Dive(host, "Centauri_Crag", Steer(EnemyTests.Watch(1992, 2024, 4, "Chasing Bat(Clone)"), true), EnemyTests.Golden);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> bats = DiveTests.Where(output, "Chasing Bat(Clone)");
				// the first bat, that dived at the player at 1540, pursues it 25 below
				Assert.InRange(player[0][0][1] - bats[0][0][1], 24f, 26f);
				// the second sees the player 15 below it, and falls half as fast again as the player
				Assert.Equal(new float[] { 5f, -782f }, bats[0][1]);
				Assert.True(player[0][0][1] > -797f && player[1][0][1] < -797f);
				// The loop starts at 3 and reads sample i - 1, so it checks every step from sample
				// 2 to sample 8.
				for (int i = 3; i <= 8; i++) {
					Assert.Equal(5f, bats[i][1][0]);
					Assert.True(bats[i][1][1] > player[i][0][1]);
					// This checks to one decimal that the bat's fall per sample is 1.5 times the
					// player's: a player fall of 2 needs a bat fall of 3.
					Assert.Equal(1.5f * (player[i][0][1] - player[i - 1][0][1]), bats[i][1][1] - bats[i - 1][1][1], 1);
				}
			}
		}

		[Fact]
		public void ASwimmingShrimpSwimsAcrossThenShootsABoltUpThatStunsThePlayerASecondWithoutHurtingIt()
		{
			using (Host host = new Host()) {
				List<string> script = EnemyTests.Watch(1746, 1871, 5, "Swimming Shrimp(Clone)", "Bolt(Clone)");
				// steered under a shrimp; three meters, as a water jet on the way takes one
				script.AddRange(new string[] { "400 axis Vertical 1", "401 axis Vertical 0", "905 axis Horizontal -1", "906 axis Horizontal 0",
					"1265 axis Horizontal -1", "1266 axis Horizontal 0", "1728 axis Horizontal 1", "1729 axis Horizontal 0",
					"1755 axis Vertical -1", "1756 axis Vertical 0", "1782 axis Vertical 1", "1783 axis Vertical 0", "1836 screen" });
				string output = EnemyTests.Dive(host, "Calypso_Reef", script, EnemyTests.Golden);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> shrimps = DiveTests.Where(output, "Swimming Shrimp(Clone)");
				List<float[][]> bolts = DiveTests.Where(output, "Bolt(Clone)");
				// it swims right, turns, and stops where it shoots, the player 27 above it in its lane
				Assert.True(shrimps[3][0][0] > shrimps[0][0][0] && shrimps[6][0][0] < shrimps[3][0][0]);
				Assert.Empty(bolts[9]);
				// The bolt is absent at sample 9 and stands exactly at the shrimp's place at
				// sample 10, so it starts from the shrimp.
				Assert.Equal(shrimps[10][0], bolts[10][0]);
				Assert.Equal(13f, player[10][0][0]);
				// the bolt rises to the player, which hangs still a second, then falls on
				Assert.True(bolts[16][0][1] > bolts[11][0][1]);
				Assert.True(player[16][0][1] < player[15][0][1]);
				// Samples 18 to 22 must equal sample 17 exactly. Any drift while the player is
				// stunned fails here.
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
				List<string> script = EnemyTests.Watch(1719, 1749, 2, "Bouncy Egg(Clone)");
				// three meters, steered along the cavern and boosting at enemies; a brake at 1715 lets the eggs catch up
				script.AddRange(new string[] { "392 axis Horizontal -1", "393 axis Horizontal 0", "488 axis Horizontal -1", "489 axis Horizontal 0",
					"520 axis Horizontal 1", "521 axis Horizontal 0", "573 axis Vertical -1", "574 axis Vertical 0",
					"577 axis Horizontal -1", "578 axis Horizontal 0", "631 axis Horizontal 1", "632 axis Horizontal 0",
					"654 axis Horizontal 1", "655 axis Horizontal 0", "694 axis Horizontal -1", "695 axis Horizontal 0",
					"704 axis Horizontal -1", "705 axis Horizontal 0", "724 axis Vertical -1", "725 axis Vertical 0",
					"735 axis Horizontal -1", "736 axis Horizontal 0", "876 axis Horizontal 1", "877 axis Horizontal 0",
					"880 axis Horizontal 1", "881 axis Horizontal 0", "884 axis Horizontal 1", "885 axis Horizontal 0",
					"888 axis Horizontal 1", "889 axis Horizontal 0", "919 axis Vertical -1", "920 axis Vertical 0",
					"950 axis Vertical -1", "951 axis Vertical 0", "1070 axis Horizontal -1", "1071 axis Horizontal 0",
					"1074 axis Horizontal -1", "1075 axis Horizontal 0", "1274 axis Horizontal -1", "1275 axis Horizontal 0",
					"1387 axis Vertical -1", "1388 axis Vertical 0", "1406 axis Horizontal -1", "1407 axis Horizontal 0",
					"1418 axis Vertical -1", "1419 axis Vertical 0", "1422 axis Horizontal 1", "1423 axis Horizontal 0",
					"1426 axis Horizontal 1", "1427 axis Horizontal 0", "1442 axis Horizontal -1", "1443 axis Horizontal 0",
					"1446 axis Horizontal -1", "1447 axis Horizontal 0", "1449 axis Vertical -1", "1450 axis Vertical 0",
					"1461 axis Horizontal 1", "1462 axis Horizontal 0", "1465 axis Horizontal 1", "1466 axis Horizontal 0",
					"1474 axis Horizontal 1", "1475 axis Horizontal 0", "1479 axis Horizontal 1", "1480 axis Horizontal 0",
					"1480 axis Vertical -1", "1481 axis Vertical 0", "1532 axis Vertical -1", "1533 axis Vertical 0",
					"1563 axis Vertical -1", "1564 axis Vertical 0", "1584 axis Horizontal -1", "1585 axis Horizontal 0",
					"1594 axis Horizontal -1", "1595 axis Horizontal 0", "1637 axis Vertical -1", "1638 axis Vertical 0",
					"1668 axis Vertical -1", "1669 axis Vertical 0", "1715 axis Vertical 1", "1716 axis Vertical 0" });
				string output = EnemyTests.Dive(host, "Loki_Station", script, EnemyTests.Golden);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> eggs = DiveTests.Where(output, "Bouncy Egg(Clone)");
				// they fall a tenth faster than the player's speed and fly sideways
				Assert.InRange(eggs[0][1][1] - eggs[5][1][1], 4.2f, 4.6f);
				Assert.True(eggs[6][1][0] > eggs[5][1][0]);
				// two flying right meet the player's body: the player goes a lane left for each, the eggs back left
				Assert.Equal(13f, player[10][0][0]);
				Assert.Equal(5f, player[13][0][0]);
				// Both eggs' x drops from sample 11 to 12, so each one bounced back left.
				Assert.True(eggs[12][0][0] < eggs[11][0][0]);
				Assert.True(eggs[12][1][0] < eggs[11][1][0]);
			}
		}

		[Fact]
		public void ASpiderEggHurtsThePlayerThatRunsIntoItAndAnAttackCracksIt()
		{
			using (Host host = new Host()) {
				List<string> script = new List<string>(new string[] { "232 axis Horizontal 1", "233 axis Horizontal 0", "236 axis Horizontal 1", "237 axis Horizontal 0",
					"240 axis Horizontal 1", "241 axis Horizontal 0", "242 screen", "292 screen", "292 where Web" });
				string run = EnemyTests.Dive(host, "Centauri_Spider", script, EnemyTests.Magnet);
				// The second dive gets the same list, now with one downward press at 242 added, so
				// it differs from the first only by the boost.
				script.AddRange(new string[] { "242 axis Vertical -1", "243 axis Vertical 0" });
				string boost = EnemyTests.Dive(host, "Centauri_Spider", script, EnemyTests.Magnet);

				foreach (string output in new string[] { run, boost })
					Assert.Contains("image on: Health 2\n", Host.Screens(output)[1]);
				// After the plain run the web still stands. After the boost none is left, so the
				// attack removed it.
				Assert.Contains("where Web: 1 at (29, -104)\n", run);
				Assert.DoesNotContain("image on: Health 2\n", Host.Screens(run)[2]);
				Assert.Contains("where Web: 0\n", boost);
				// With the boost, health 2 still shows at the second screen.
				Assert.Contains("image on: Health 2\n", Host.Screens(boost)[2]);
			}
		}

		[Fact]
		public void ABiomeShiftZoomsInOnThePlayerAndPutsAwayTheEnemiesOutOfView()
		{
			using (Host host = new Host()) {
				List<string> script = EnemyTests.Watch(1100, 1110, 10, "Bat(Clone)", "Spider(Clone)", "Boulder(Clone)");
				// two lanes left along the cavern
				script.AddRange(new string[] { "872 axis Horizontal -1", "873 axis Horizontal 0", "1012 axis Horizontal -1", "1013 axis Horizontal 0", "1110 where Main Camera" });
				string output = EnemyTests.Dive(host, "Centauri_Crag", script);

				Assert.Contains("START DISTANCE: -434", output);
				Assert.Equal(2, DiveTests.Where(output, "Bat(Clone)")[0].Length);
				Assert.Single(DiveTests.Where(output, "Spider(Clone)")[0]);
				Assert.Single(DiveTests.Where(output, "Boulder(Clone)")[0]);
				// The place is matched loosely; only the camera's size of 3 is pinned.
				Assert.Matches(@"where Main Camera: 1 at \([^)]*\) size 3\n", output);
				foreach (string enemy in new string[] { "Bat(Clone)", "Spider(Clone)", "Boulder(Clone)" })
					Assert.Empty(DiveTests.Where(output, enemy)[1]);
			}
		}
	}
}

using System;
using System.Collections.Generic;
using Xunit;

namespace Tests
{
	// Loki's enemies, as the enemy manager places them in a black hole dive kept to the station or to space.
	public class EnemyLokiTests
	{
		[Fact]
		public void ABombazerHangsUntilThePlayerIsPastThenBlowsUpAndItsBombCatchesThePlayer()
		{
			using (Host host = new Host()) {
				List<string> script = EnemyTests.Watch(530, 640, 5, "Bombazer(Clone)", "Bomb(Clone)");
				script.AddRange(new string[] { "200 axis Horizontal 1", "201 axis Horizontal 0", "202 axis Horizontal 1", "203 axis Horizontal 0", "204 axis Horizontal 1",
					"205 axis Horizontal 0", "530 screen", "547 axis Horizontal -1", "548 axis Horizontal 0", "640 screen" });
				string output = EnemyTests.Dive(host, "Loki_Space", script);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> bombers = DiveTests.Where(output, "Bombazer(Clone)");
				List<float[][]> bombs = DiveTests.Where(output, "Bomb(Clone)");
				// it hangs in its lane while the player falls past it; 5 below it, it blows up and drops its bomb
				for (int i = 0; i < 4; i++)
					Assert.Contains(bombers[i], b => b[0] == 1f && b[1] == -210f);
				// -215 is 5 below the bombazer at -210.
				Assert.True(player[1][0][1] > -215f && player[2][0][1] < -215f);
				Assert.Empty(bombs[2]);
				Assert.Equal(1f, bombs[3][0][0]);
				// The bomb first appears between the bombazer's height and 5 below it.
				Assert.InRange(bombs[3][0][1], -215f, -210f);
				Assert.DoesNotContain(bombers[5], b => b[0] == 1f);
				// the bomb falls half as fast again as the player and hits it in its lane
				Assert.Equal(-2.88f, bombs[4][0][1] - bombs[3][0][1], 2);
				Assert.Equal(-2f, player[4][0][1] - player[3][0][1], 2);
				Assert.Equal(1f, player[6][0][0]);
				string[] screens = Host.Screens(output);
				Assert.Contains("image on: Health 2\n", screens[1]);
				Assert.DoesNotContain("image on: Health 2\n", screens[2]);
			}
		}

		[Fact]
		public void ABombazerKilledByABoostStillDropsItsBombAfterThePlayer()
		{
			using (Host host = new Host()) {
				List<string> script = EnemyTests.Watch(795, 825, 5, "Bombazer(Clone)", "Bomb(Clone)");
				script.AddRange(new string[] { "790 axis Vertical -1", "791 axis Vertical 0", "825 screen", "860 screen" });
				string output = EnemyTests.Dive(host, "Loki_Space", script, EnemyTests.Magnet);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> bombers = DiveTests.Where(output, "Bombazer(Clone)");
				List<float[][]> bombs = DiveTests.Where(output, "Bomb(Clone)");
				Assert.Contains(bombers[0], b => b[0] == 17f && b[1] == -334f);
				Assert.DoesNotContain(bombs[3], b => b[0] == 17f);
				// the boost kills it before the player is past it, and its bomb drops all the same
				Assert.True(player[4][0][1] > -339f);
				Assert.Contains(bombs[4], b => b[0] == 17f && b[1] < -334f);
				Assert.DoesNotContain(bombers[6], b => b[0] == 17f);
				string[] screens = Host.Screens(output);
				Assert.Contains("image on: Health 2\n", screens[1]);
				Assert.DoesNotContain("image on: Health 2\n", screens[2]);
			}
		}
		[Fact]
		public void ALaserBrawlerFollowsThePlayerDownFromBelowThenHoldsItsPlaceAndItsLaserBurnsThePlayer()
		{
			using (Host host = new Host()) {
				List<string> script = EnemyTests.Watch(480, 510, 5, "Laser Brawler(Clone)", "Laser Beam");
				script.AddRange(new string[] { "300 axis Horizontal -1", "301 axis Horizontal 0", "480 screen", "510 screen" });
				string output = EnemyTests.Dive(host, "Loki_Station", script);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> robots = DiveTests.Where(output, "Laser Brawler(Clone)");
				List<float[][]> beams = DiveTests.Where(output, "Laser Beam");
				for (int i = 0; i < 7; i++) {
					// In all seven samples the robot stays 15 to 25 below the player.
					Assert.InRange(player[i][0][1] - robots[i][0][1], 15f, 25f);
					// its laser stands up from it, 40 long
					Assert.Equal(robots[i][0][0], beams[i][0][0]);
					// The beam's place is 20 above the robot's.
					Assert.Equal(20f, beams[i][0][1] - robots[i][0][1], 2);
				}
				// it keeps to its place across the lanes while the laser fires, and the player in its beam is burnt
				Assert.Equal(14.7f, robots[1][0][0], 1);
				Assert.Equal(14.7f, robots[6][0][0], 1);
				Assert.Equal(13f, player[1][0][0]);
				string[] screens = Host.Screens(output);
				Assert.Contains("image on: Health 2\n", screens[1]);
				Assert.DoesNotContain("image on: Health 2\n", screens[2]);
			}
		}

		[Fact]
		public void ADashPadThrowsThePlayerThatFallsOntoItIntoASuperBoost()
		{
			using (Host host = new Host()) {
				List<string> script = EnemyTests.Watch(615, 635, 5, "Dash Pad(Clone)");
				script.AddRange(new string[] { "398 axis Horizontal -1", "399 axis Horizontal 0", "560 axis Horizontal 1", "561 axis Horizontal 0" });
				string output = EnemyTests.Dive(host, "Loki_Station", script);

				List<float[][]> player = DiveTests.Where(output, "Player");
				Assert.Equal(new float[] { 17f, -250f }, DiveTests.Where(output, "Dash Pad(Clone)")[0][0]);
				Assert.Equal(17f, player[0][0][0]);
				Assert.Equal(-2f, player[1][0][1] - player[0][0][1], 2);
				// on the pad, at its top speed half as fast again
				Assert.Equal(-6f, player[4][0][1] - player[3][0][1], 2);
			}
		}

		[Fact]
		public void AGravitazerComesFromUnderTheScreenAndCirclesInOntoThePlayer()
		{
			using (Host host = new Host()) {
				List<string> script = EnemyTests.Watch(540, 760, 20, "Gravitazer(Clone)");
				script.AddRange(new string[] { "415 axis Horizontal -1", "416 axis Horizontal 0" });
				string output = EnemyTests.Dive(host, "Loki_Station", script);

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> gravitazers = DiveTests.Where(output, "Gravitazer(Clone)");
				float angle = 0f;
				for (int i = 1; i < 10; i++) {
					float[] was = new float[] { gravitazers[i - 1][0][0] - player[i - 1][0][0], gravitazers[i - 1][0][1] - player[i - 1][0][1] };
					float[] now = new float[] { gravitazers[i][0][0] - player[i][0][0], gravitazers[i][0][1] - player[i][0][1] };
					// 10 closer a second, turning about the player
					Assert.Equal(-6.67f, Length(now) - Length(was), 0);
					// Math.Atan2 gives radians. A step that wraps past -π gets 2π added, so
					// crossing the negative x axis is not counted as nearly a full turn back.
					double turn = Math.Atan2(now[1], now[0]) - Math.Atan2(was[1], was[0]);
					angle += (float)(turn < -Math.PI ? turn + 2 * Math.PI : turn);
				}
				// 70 degrees a second
				Assert.Equal(7.33f, angle, 1);
				// By sample 11 the gravitazer sits exactly on the player.
				Assert.Equal(player[11][0], gravitazers[11][0]);
			}
		}

		static float Length(float[] v)
		{
			return (float)Math.Sqrt(v[0] * v[0] + v[1] * v[1]);
		}
	}
}

using System;
using System.Collections.Generic;
using Xunit;

namespace Tests
{
	// The crag's chasing bats, as the enemy manager places them from 500m in a black hole dive kept to the crag.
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
				string[] screens = output.Split(new string[] { "-- screen" }, StringSplitOptions.None);
				Assert.Contains("image on: Health 3\n", screens[1]);
				Assert.DoesNotContain("image on: Health 3\n", screens[2]);
			}
		}

		[Fact]
		public void OnlyTheSquadsFirstChasingBatDivesTheNextOneOnlyPursuesThePlayer()
		{
			using (Host host = new Host()) {
				string output = EnemyTests.Dive(host, "Centauri_Crag", Steer(EnemyTests.Watch(2072, 2104, 4, "Chasing Bat(Clone)"), true));

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> bats = DiveTests.Where(output, "Chasing Bat(Clone)");
				// the first bat, that dived at the player at 1700, pursues it 25 below
				Assert.InRange(player[0][0][1] - bats[0][0][1], 24f, 26f);
				// the second sees the player, above it in its lane, and falls half as fast again as the player
				Assert.Equal(new float[] { 29f, -814f }, bats[0][1]);
				Assert.True(player[0][0][1] > -829f && player[1][0][1] < -829f);
				for (int i = 3; i <= 8; i++) {
					Assert.Equal(29f, bats[i][1][0]);
					Assert.True(bats[i][1][1] > player[i][0][1]);
					Assert.Equal(1.5f * (player[i][0][1] - player[i - 1][0][1]), bats[i][1][1] - bats[i - 1][1][1], 1);
				}
			}
		}
	}
}

using System.Collections.Generic;
using Xunit;

namespace Tests
{
	// The Spider Queen, met in a black hole dive kept to Loki's crater, the boss coming three times as early.
	public class SpiderQueenTests
	{
		const string Prefs = "string\tCurrentStashSkins.Buddy.Name\tMagneticPersonality\nint\tBlackHole_BossPref_CentaruiMap\t1\n"
			+ "float\tBlackHole_BossGenPref\t3\nfloat\tBlackHole_EnemyGenPref\t3\n";

		static string Dive(Host host, string prefs, params string[] script)
		{
			return EventTests.Dive(host, "Loki_Crater", Prefs + prefs, script);
		}

		static List<float[][]> Where(string output, string name)
		{
			return DiveTests.Where(output, name);
		}

		[Fact]
		public void TheQueenDropsRocksThenShootsAndLungesAndFallsToThreeBoostsAsSheRisesPast()
		{
			using (Host host = new Host()) {
				string output = Dive(host, "", "450 where Spider Queen Distant(Clone)", "900 where Falling Rock(Clone)", "1100 where Rock(Clone)",
					"1300 where Spider Queen Close(Clone)", "1300 where Web Shot(Clone)", "1500 where Enemy(Clone)",
					"1625 axis Vertical -1", "1627 axis Vertical 0", "2140 axis Vertical -1", "2142 axis Vertical 0", "2460 where Spider Queen Close(Clone)",
					"2635 axis Vertical -1", "2637 axis Vertical 0", "2800 where Spider Queen Close(Clone)");

				Assert.Single(Where(output, "Spider Queen Distant(Clone)")[0]);
				Assert.NotEmpty(Where(output, "Falling Rock(Clone)")[0]);
				Assert.Single(Where(output, "Rock(Clone)")[0]);
				Assert.Single(Where(output, "Spider Queen Close(Clone)")[0]);
				Assert.NotEmpty(Where(output, "Web Shot(Clone)")[0]);
				Assert.Single(Where(output, "Enemy(Clone)")[0]);
				// two hits leave her in the fight, the third ends it and the cavern shifts on
				Assert.Single(Where(output, "Spider Queen Close(Clone)")[1]);
				Assert.Empty(Where(output, "Spider Queen Close(Clone)")[2]);
				string end = output.Substring(output.LastIndexOf("where Spider Queen Close(Clone): 1"));
				Assert.Contains("START DISTANCE", end);
				Assert.Contains("CLEANING UP!!!", end);
			}
		}

		[Fact]
		public void ABossSetAsideInTheBlackHoleSetupNeverComes()
		{
			using (Host host = new Host()) {
				string output = Dive(host, "int\tBlackHole_BossPref_CentaruiMap\t0\n", "450 where Spider Queen Distant(Clone)");

				Assert.Empty(Where(output, "Spider Queen Distant(Clone)")[0]);
				Assert.DoesNotContain("boss loop", output);
				Assert.Contains("START DISTANCE", output);
			}
		}
	}
}

using System;
using System.Collections.Generic;
using Xunit;

namespace Tests
{
	// The enemies of the spider and sand biomes, as the enemy manager places them in a black hole dive kept to
	// one biome.
	public class EnemySandTests
	{
		[Fact]
		public void AJumpingSpiderLeapsAcrossTheCavernASecondAfterSeeingThePlayerSpittingASpikeAndDiesOnTheFarWall()
		{
			using (Host host = new Host()) {
				string output = EventTests.Dive(host, "Centauri_Spider", "", EnemyTests.Watch(420, 500, 5, "Jumping Spider(Clone)", "Spike(Clone)").ToArray());

				List<float[][]> player = DiveTests.Where(output, "Player");
				List<float[][]> spiders = DiveTests.Where(output, "Jumping Spider(Clone)");
				List<float[][]> spikes = DiveTests.Where(output, "Spike(Clone)");
				// it waits on the left wall until the player is 40 above it, then runs along the wall for a second
				Assert.Equal(-172f, player[2][0][1]);
				Assert.Equal(new float[] { 5f, -212f }, spiders[2][0]);
				Assert.NotEqual(-212f, spiders[3][0][1]);
				Assert.Equal(5f, spiders[8][0][0]);
				Assert.True(spiders[8][0][1] < -212f);
				Assert.Empty(spikes[8]);
				// then it leaps right, spitting a spike up at the player from where it left the wall
				Assert.True(spiders[10][0][0] - spiders[9][0][0] > 3f);
				Assert.Equal(5f, spikes[9][0][0]);
				Assert.True(spikes[10][0][1] > spikes[9][0][1]);
				// the right wall stops and kills it; its death plays, and it is gone
				Assert.Equal(spiders[11][0], spiders[13][0]);
				Assert.Empty(spiders[14]);
			}
		}
	}
}

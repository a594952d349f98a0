using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	// The Archon Eel, met in a black hole dive kept to the plain crater biome.
	public class ArchonEelTests
	{
		[Fact]
		public void TheEelDashesLungesFromTheWallAndDiesOfThreeBoostsIntoItsHeadAndComesBackWhole()
		{
			using (Host host = new Host()) {
				// Each script entry is a frame number followed by a command. The eel, its wall
				// break and the player are all recorded at frame 1480.
				List<string> script = new List<string>(new string[] { "100 axis Horizontal 1", "101 axis Horizontal 0", "1000 where Eel(Clone)",
					"1480 where Archon Eel(Clone)", "1480 where Archon Wall Break(Clone)", "1480 where Player", "2204 screen", "3300 quit" });
				// Each boost is a one-frame down press on Vertical. The screen at 2204 falls just
				// before the third boost at 2205, so the first half holds two hits and the second
				// half holds the kill.
				foreach (int boost in new int[] { 1455, 1830, 2205 }) {
					script.Add(boost + " axis Vertical -1");
					script.Add((boost + 1) + " axis Vertical 0");
				}
				// Lasers are sampled every 20 frames, from 1100 to 1380; the test needs only one
				// sample to be non-empty.
				for (int frame = 1100; frame < 1400; frame += 20)
					script.Add(frame + " where Archon Laser(Clone)");
				// two lanes right, out of the dead end after the fight
				for (int frame = 2460; frame < 2468; frame += 4)
					script.AddRange(new string[] { frame + " axis Horizontal 1", frame + 1 + " axis Horizontal 0" });
				// Prefs lines are type, key and value, separated by tabs.
				string output = EventTests.Dive(host, "Loki_Crater", "string\tCurrentStashSkins.Buddy.Name\tMagneticPersonality\nint\tBlackHole_BossPref_CalypsoMap\t1\n", script.ToArray());

				// the intro brings two of its eels; the dashes fire lasers from its back
				Assert.Contains("boss loop intro 1", output);
				Assert.Equal(2, DiveTests.Where(output, "Eel(Clone)")[0].Length);
				Assert.Contains(DiveTests.Where(output, "Archon Laser(Clone)"), l => l.Length > 0);
				// it waits in the wall, below the player, where the wall breaks
				float[] eel = DiveTests.Where(output, "Archon Eel(Clone)")[0][0];
				// The eel and the wall break share an x.
				Assert.Equal(eel[0], DiveTests.Where(output, "Archon Wall Break(Clone)")[0][0][0]);
				// A smaller y is lower down.
				Assert.True(eel[1] < DiveTests.Where(output, "Player")[0][0][1]);
				// two boosts into its lunging head leave it in its distant phase; the third kills it
				string[] halves = Host.Screens(output);
				Assert.Equal(1, Regex.Matches(halves[0], "boss loop 2\n").Count);
				// each boost hits the head once: the head hidden after a hit is not hit again
				Assert.Equal(2, Regex.Matches(halves[0], "SHAKE\n").Count);
				// The kill is everything in the second half before the next fight's intro.
				string kill = halves[1].Substring(0, halves[1].IndexOf("boss loop intro 1"));
				Assert.Equal(2, Regex.Matches(kill, "boss loop 2\n").Count);
				Assert.Contains("CLEANING UP", kill);
				// the next fight starts whole: it is still in its distant phase
				Assert.Equal(1, Regex.Matches(halves[1].Substring(kill.Length), "boss loop 2\n").Count);
			}
		}

		[Fact]
		public void CalypsosDiveMeetsTheEelAtItsFirstBiomeShift()
		{
			using (Host host = new Host()) {
				// The test starts from an empty prefs file.
				File.WriteAllText(host.Prefs, "");
				string output = host.Run(new string[] { "100 axis Horizontal -1", "101 axis Horizontal 0", "1200 where Archon Eel(Clone)" }, "--prefs", host.Prefs, "--scene", "AlphaCalypsoDive");
				Assert.Contains("boss loop intro 1", output);
				Assert.Single(DiveTests.Where(output, "Archon Eel(Clone)")[0]);
			}
		}
	}
}

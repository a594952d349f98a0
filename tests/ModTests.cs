using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Tests
{
	// The stash's mods, each equipped for a dive: in the crag, the bat that hangs in lane 13 at 330m and then
	// comes down the player's lane at 350m; on Centauri, the speed levels.
	public class ModTests
	{
		/// <summary>
		/// One tab-separated prefs line (type, key, value) that equips the mod as the buddy's stash
		/// skin; the trailing newline lets more lines follow it.
		/// </summary>
		static string Mod(string mod)
		{
			return "string\tCurrentStashSkins.Buddy.Name\t" + mod + "\n";
		}

		static string[] Crag(Host host, string mod, params string[] script)
		{
			return Host.Screens(EventTests.Dive(host, "Centauri_Crag", Mod(mod), script));
		}

		static string Centauri(Host host, string mod, params string[] script)
		{
			// This overwrites the whole file, so nothing an earlier run in this host saved carries
			// into the next dive.
			File.WriteAllText(host.Prefs, Mod(mod));
			return host.Run(script, "--prefs", host.Prefs, "--scene", "AlphaCentauriDive");
		}

		[Fact]
		public void EachModChangesTheDiveAsItsStashTextSays()
		{
			using (Host host = new Host()) {
				// Devil's laser ahead kills the bat before the player meets it, and a dash cannot steer
				string[] devil = Crag(host, "Devil", "570 axis Horizontal -1", "571 axis Horizontal 0",
					"780 axis Vertical -1", "781 axis Vertical 0", "784 screen", "786 axis Horizontal 1", "787 axis Horizontal 0", "800 where Player");
				Assert.Contains("text Score: 10\n", devil[1]);
				// Where results are indexed by where command, then by object found, then by
				// coordinate; this is the player's x at 800, still lane 13.
				Assert.Equal(13f, DiveTests.Where(devil[1], "Player")[0][0][0]);
				// from the lane beside it, Contra's lasers kill it at once, the meteor's three lanes when it is reached
				string[] beside = { "780 axis Vertical -1", "781 axis Vertical 0", "786 screen", "815 screen" };
				Assert.Contains("text Score: 15\n", Crag(host, "Contra", beside)[1]);
				string[] meteor = Crag(host, "MeteorDive", beside);
				// The meteor's kill lands between the two screens: 5 at frame 786, then 15 by 815.
				Assert.Contains("text Score: 5\n", meteor[1]);
				Assert.Contains("text Score: 15\n", meteor[2]);
				// Gunslinger's dash does no damage: the bat hurts the player
				string[] gunslinger = Crag(host, "Gunslinger", "866 axis Vertical -1", "867 axis Vertical 0", "879 screen");
				Assert.Contains("text Score: 5\n", gunslinger[1]);
				Assert.DoesNotContain("image on: Health 2", gunslinger[1]);
				// and a second press while it dashes takes no second dash meter
				Assert.Contains("image on: Boost 2\n", Centauri(host, "Gunslinger", "31 axis Vertical -1", "32 axis Vertical 0", "35 axis Vertical -1", "36 axis Vertical 0", "40 screen"));
				// hurt at 350m, Daredevil heals in two seconds by the crag's walls, Tourist in five
				string[] heal = { "886 screen", "946 screen", "1046 screen" };
				string[] daredevil = Crag(host, "Daredevil", heal), tourist = Crag(host, "Tourist", heal);
				Assert.DoesNotContain("image on: Health 1", daredevil[1]);
				Assert.Contains("image on: Health 1\n", daredevil[2]);
				Assert.DoesNotContain("image on: Health 1", tourist[2]);
				Assert.Contains("image on: Health 1\n", tourist[3]);
				// FlyingArrow's one dash meter fills from one piece of star stuff
				string[] arrow = Crag(host, "FlyingArrow", "30 screen", "31 axis Vertical -1", "32 axis Vertical 0", "60 screen", "600 screen");
				Assert.Contains("image on: Boost 1\n", arrow[1]);
				Assert.DoesNotContain("image on: Boost 2", arrow[1]);
				Assert.DoesNotContain("image on: Boost", arrow[2]);
				Assert.Contains("image on: Boost 1\n", arrow[3]);

				// speed levels: Speedster's first is the second's speed, NoSharpCorners has no third, Overdrive
				// dashes from the start and does not brake; No Manual Please has no display, nor after a pause
				string[] speeds = { "30 where Player", "30 screen", "31 axis Vertical -1", "32 axis Vertical 0", "81 axis Vertical -1", "82 axis Vertical 0",
					"100 where Player", "130 where Player", "131 axis Vertical 1", "132 axis Vertical 0", "160 where Player", "160 where Main Camera" };
				// The four where calls fall at 30, 100, 130 and 160, 30 frames apart, so -18 and
				// -24 are one level's fall over 30 frames.
				Assert.Equal(-18f, DiveTests.Where(Centauri(host, "Speedster", speeds), "Player")[0][0][1], 1);
				List<float[][]> baby = DiveTests.Where(Centauri(host, "NoSharpCorners", speeds), "Player");
				// Two dashes, at 31 and 81, leave NoSharpCorners at its second level by frame 100.
				Assert.Equal(-18f, baby[2][0][1] - baby[1][0][1], 1);
				string overdriveDive = Centauri(host, "Overdrive", speeds);
				List<float[][]> overdrive = DiveTests.Where(overdriveDive, "Player");
				Assert.Equal(-24f, overdrive[3][0][1] - overdrive[2][0][1], 1);
				// dashing again at the top level, the camera stays zoomed out for it
				Assert.Contains(" size 32\n", overdriveDive);
				// The pause and continue come after the last where call, so the four where results
				// line up with the other mods'.
				string manual = Centauri(host, "NoManualPlease", new List<string>(speeds) { "170 key Escape", "200 click Continue", "230 screen" }.ToArray());
				Assert.DoesNotContain("text Score", manual);
				Assert.DoesNotContain("Exception", manual);
				List<float[][]> plain = DiveTests.Where(manual, "Player");
				Assert.Equal(-24f, plain[2][0][1] - plain[1][0][1], 1);
				// After the brake at 131 the fall drops to between 3 and 6 per 30 frames, so this
				// mod still brakes.
				Assert.InRange(plain[3][0][1] - plain[2][0][1], -6f, -3f);
			}
		}
	}
}

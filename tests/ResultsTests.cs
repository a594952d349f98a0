/*
 * Plays mission and arcade dive scenes through Host and checks what their dialog, pause and result
 * screens show, where the player is, and what the runs save to prefs. Several tests seed prefs
 * with Settings-Dialog 0 so the dive starts without the mission's dialog. Some scripts are built
 * in loops, either clicking the dialog window every 20 frames or pushing an axis on one frame and
 * releasing it on the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
	public class ResultsTests
	{
		/// <summary>
		/// Finds each "where Player: 1 at (x, y)" line, so only queries where exactly one Player
		/// answered, and parses the y of the index-th; "where Player: 1 at (13, -42.5)" gives
		/// -42.5. The invariant culture keeps the dot as the decimal mark whatever the machine's
		/// locale, and an index past the last match throws.
		/// </summary>
		static float Y(string output, int index)
		{
			MatchCollection places = Regex.Matches(output, @"^where Player: 1 at \(-?[\d.]+, (-?[\d.]+)\)", RegexOptions.Multiline);
			return float.Parse(places[index].Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
		}

		[Fact]
		public void AMissionPlaysItsDialogThenItsPauseMenuShowsTheMedalsItsGoalCounterStillAllows()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, "int\tAppStarted\t1\n");
				// three brakes: "Don't Brake" allows four for bronze, two for silver and none for gold
				// a second click while the first line clears is ignored: the next line shown is the second
				List<string> script = new List<string>(new string[] { "30 screen", "45 click Dialog Window", "90 screen", "400 key Escape", "430 screen", "440 click Continue", "700 key Escape", "730 screen" });
				// Thirteen clicks, from frame 40 to 280, advance the dialog.
				for (int frame = 40; frame < 300; frame += 20)
					script.Add(frame + " click Dialog Window");
				// Frames 500, 560 and 620, each a push on frame n and a release on n + 1.
				for (int frame = 500; frame < 680; frame += 60)
					script.AddRange(new string[] { frame + " axis Vertical 1", frame + 1 + " axis Vertical 0" });

				string output = host.Run(script.ToArray(), "--prefs", host.Prefs, "--scene", "MissionCalypso14");

				string[] screens = Host.Screens(output);
				Assert.Contains("text Line: Time for another bet! Got any ideas Buddy?\n", screens[1]);
				Assert.Contains("text Line: If you insist: Dive with no helmet on?\n", screens[2]);
				// The pause at 430 comes before any brake, so gold is still held; the one at 730,
				// after three brakes, has fallen to bronze with no silver.
				Assert.Contains("text Mission Bronze: Only slow down or brake four times", screens[3]);
				Assert.Contains("image on: goldenGet\n", screens[3]);
				Assert.Contains("image on: bronzeGet\n", screens[4]);
				Assert.DoesNotContain("silverGet", screens[4]);
			}
		}

		[Fact]
		public void TheStarStuffDoublerBoughtDoublesAMissionsRewards()
		{
			using (Host host = new Host()) {
				// Paid lists the store products the host grants; the first run buys the doubler
				// through the BuyMore menu, and the mission run reads the result from the same
				// prefs file.
				host.Paid = new string[] { "starstuffdoubler" };
				host.Run(new string[] { "10 click Title", "50 click Buy More", "60 click Star Stuff Doubler", "70 quit" }, "--prefs", host.Prefs, "--scene", "MasterMenuConsole", "--platform", "Android");
				// Appended rather than written, so what the first run saved stays in the file.
				File.AppendAllText(host.Prefs, "int\tSettings-Dialog\t0\n");

				string output = host.Run(new string[] { "100 key Escape", "110 screen" }, "--prefs", host.Prefs, "--scene", "MissionCentauri2", "--platform", "Android");

				Assert.Contains("text story_bronzeReward: +1000\n", output);
			}
		}

		[Fact]
		public void ABrakeEvadesAHazardUnhurtAndTheCloseCallWinsCentauri2sBronze()
		{
			using (Host host = new Host()) {
				// Both runs end the same way: a screen at 569, a pause at 570 and the result
				// screen at 600; only the second brakes, at 567.
				string[] end = { "569 screen", "570 key Escape", "600 screen" };
				File.WriteAllText(host.Prefs, "int\tSettings-Dialog\t0\n");
				string hit = host.Run(end, "--prefs", host.Prefs, "--scene", "MissionCentauri2");
				// The prefs are written afresh so the braked run starts from the same state as the
				// hit one, not from what that run saved.
				File.WriteAllText(host.Prefs, "int\tSettings-Dialog\t0\n");
				string braked = host.Run(new string[] { "567 axis Vertical 1", "568 axis Vertical 0", end[0], end[1], end[2] }, "--prefs", host.Prefs, "--scene", "MissionCentauri2");

				string[] hitScreens = Host.Screens(hit);
				string[] brakedScreens = Host.Screens(braked);
				// Unbraked, the hazard costs health and no bronze is won; braked, health stays at
				// 2 and the close call wins bronze.
				Assert.DoesNotContain("image on: Health 2", hitScreens[1]);
				Assert.DoesNotContain("bronzeGet", hitScreens[2]);
				Assert.Contains("image on: Health 2\n", brakedScreens[1]);
				Assert.Contains("image on: bronzeGet\n", brakedScreens[2]);
			}
		}

		[Fact]
		public void HuggingTheWallCountsOnlyTheTimeAtTheMissionsSpeed()
		{
			using (Host host = new Host()) {
				// Loki14 wants five seconds by the wall at speed x1: the five after a dash, at x2, count for nothing
				// it keeps to the lane by the left wall, stepping out of it round the ledge at 80m
				List<string> script = new List<string>(new string[] { "100 axis Vertical -1", "101 axis Vertical 0", "320 axis Vertical 1", "321 axis Vertical 0", "350 key Escape", "360 screen", "370 key Escape", "520 key Escape", "530 screen" });
				script.AddRange(new string[] { "70 axis Horizontal -1", "71 axis Horizontal 0", "75 axis Horizontal -1", "76 axis Horizontal 0", "128 axis Horizontal -1", "129 axis Horizontal 0",
					"185 axis Horizontal 1", "186 axis Horizontal 0", "222 axis Horizontal -1", "223 axis Horizontal 0" });
				File.WriteAllText(host.Prefs, "int\tSettings-Dialog\t0\n");

				string[] screens = Host.Screens(host.Run(script.ToArray(), "--prefs", host.Prefs, "--scene", "MissionLoki14"));

				// At the pause at 350 the mission's time at x1 is not yet enough; by the pause at
				// 520, after the resume at 370, it is.
				Assert.DoesNotContain("bronzeGet", screens[1]);
				Assert.Contains("image on: bronzeGet\n", screens[2]);
			}
		}

		[Fact]
		public void TheShopMissionsLendTheirModForTheirDiveWhateverTheStashHolds()
		{
			using (Host host = new Host()) {
				// Centauri7 lends Gunslinger: braking all the way, the buddy's shots shoot down bats for bronze at least (an enemy
				// group's make-up is unseeded: mostly silver, at times gold, and one run in twenty or so ends early on bronze)
				List<string> script = new List<string>(new string[] { "1610 key Escape", "1640 screen" });
				// Forty brakes, one every 35 frames from 200 to 1565.
				for (int frame = 200; frame < 1600; frame += 35)
					script.AddRange(new string[] { frame + " axis Vertical 1", frame + 1 + " axis Vertical 0" });
				File.WriteAllText(host.Prefs, "int\tSettings-Dialog\t0\n");
				string centauri = host.Run(script.ToArray(), "--prefs", host.Prefs, "--scene", "MissionCentauri7");

				Assert.Contains("image on: bronzeGet\n", centauri);
				// Loki7 lends Devil: steered, braking by the enemies and dashing at those ahead, its laser kills five for bronze
				File.WriteAllText(host.Prefs, "int\tSettings-Dialog\t0\n");
				// The Loki7 script is read line by line from MissionLoki7.in beside the test
				// assembly.
				string loki = host.Run(File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "MissionLoki7.in")), "--prefs", host.Prefs, "--scene", "MissionLoki7");

				Assert.Contains("image on: bronzeGet\n", loki);
				// Calypso7 lends the meteor, Loki15 Contra's lasers, over the magnet in the stash
				foreach (string lent in new string[] { "Calypso7:Meteor", "Loki15:Left Laser" }) {
					File.WriteAllText(host.Prefs, "int\tSettings-Dialog\t0\nstring\tCurrentStashSkins.Buddy.Name\tMagneticPersonality\n");
					string part = lent.Split(':')[1];
					string output = host.Run(new string[] { "100 axis Vertical -1", "101 axis Vertical 0", "105 where " + part }, "--prefs", host.Prefs, "--scene", "Mission" + lent.Split(':')[0]);

					// The first and only sample must hold exactly one such part, so the lent mod's
					// piece is present although the stash holds MagneticPersonality.
					Assert.Single(DiveTests.Where(output, part)[0]);
				}
			}
		}

		[Fact]
		public void APlanetsLastMissionGoesOnToItsChapterComicAndARetryReplaysItWithoutTheDialog()
		{
			using (Host host = new Host()) {
				// Retry and its confirmation reload the mission at 415; Exit and its confirmation
				// at 510 and 515 leave it.
				List<string> script = new List<string>(new string[] { "400 key Escape", "410 click Retry", "415 click Retry Yes", "430 screen", "500 key Escape", "510 click Exit", "515 click Exit Yes", "530 quit" });
				for (int frame = 40; frame < 300; frame += 20)
					script.Add(frame + " click Dialog Window");

				string output = host.Run(script.ToArray(), "--prefs", host.Prefs, "--scene", "MissionCentauri25");

				// The reload is logged at frame 415 and no dialog line follows it, so the retry
				// skips the dialog; the exit goes through Loading to the chapter comic.
				Assert.Contains("Scene loaded: MissionCentauri25 (frame 415)\n", output);
				Assert.DoesNotContain("text Line:", output.Substring(output.IndexOf("frame 415")));
				Assert.Contains("Scene loaded: Loading (frame 515)\nScene loaded: Ch1toCh2_Comic", output);
			}
		}

		[Fact]
		public void WithDialogsSwitchedOffTheMissionDivesAtOnce()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, "int\tSettings-Dialog\t0\n");

				string output = host.Run(new string[] { "10 screen", "100 where Player" }, "--prefs", host.Prefs, "--scene", "MissionCentauri2");

				Assert.DoesNotContain("text Line:", output);
				// By frame 100 the player is already below y -10, so the dive began without
				// waiting on any dialog.
				Assert.True(Y(output, 0) < -10f);
			}
		}

		[Fact]
		public void ThePauseMenusStashAndBuyMoreButtonsSwitchBetweenTheirPanels()
		{
			using (Host host = new Host()) {
				string output = host.Run(new string[] { "60 key Escape", "70 click Stash", "72 screen", "80 click Buy More", "82 screen", "90 click Buy More", "92 screen" }, "--prefs", host.Prefs, "--scene", "AlphaCentauriDive");

				string[] screens = Host.Screens(output);
				Assert.Contains("text Stash Title: STASH\n", screens[1]);
				Assert.Contains("text Buy More Title: BUY MORE\n", screens[2]);
				Assert.DoesNotContain("text Stash Title", screens[2]);
				// The second Buy More click closes its panel, leaving no titled panel on the last
				// screen.
				Assert.DoesNotContain("Title:", screens[3]);
			}
		}

		[Fact]
		public void CancelPausesTheDiveAndContinueResumesItWithTheControlTypeChosen()
		{
			using (Host host = new Host()) {
				// Paused at 60, the dive is left in Settings with Swipe chosen; Continue at 110
				// resumes it, and a swipe across the screen follows at 181 and 183.
				string output = host.Run(new string[] { "60 key Escape", "62 where Player", "62 screen", "70 click Settings Tab", "75 click Swipe", "100 where Player", "110 click Continue", "112 where 2 Start(Clone)", "180 where Player", "180 screen", "181 touch 600 360", "183 lift 300 360", "200 where Player" }, "--prefs", host.Prefs, "--scene", "AlphaCentauriDive");

				string[] screens = Host.Screens(output);
				Assert.Contains("text planetNameText: Alpha Centauri\n", screens[1]);
				Assert.Contains("text missionTypeText: Arcade Mode\n", screens[1]);
				Assert.Contains("selected: Scores Tab\n", screens[1]);
				Assert.Contains("text highscore: 23M\n", screens[1]);
				Assert.DoesNotContain("text Depth:", screens[1]);
				// Y takes the player queries in order, 0 at 62, 1 at 100 and 2 at 180: equal y
				// while paused, then a fall of more than 20 once resumed.
				Assert.Equal(Y(output, 0), Y(output, 1));
				Assert.Contains("where 2 Start(Clone): 1", output);
				Assert.True(Y(output, 2) < Y(output, 1) - 20f);
				Assert.DoesNotContain("planetNameText", screens[2]);
				Assert.Contains("text Depth: ", screens[2]);
				Assert.Contains("where Player: 1 at (13,", output);
				Assert.Contains("string\tcontrolType\tSwipe", File.ReadAllText(host.Prefs));
			}
		}

		[Fact]
		public void TheThirdFailureOfAMissionOffersSuperModeWhichIsSavedAndRetriesIt()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, "int\tSettings-Dialog\t0\n");
				// the queen kills the player three times: the second dive is steered out of a dead end, the third under a falling rock
				// and back onto the web beam in the lane where the queen comes down
				string output = host.Run(new string[] { "2200 screen", "2210 click Retry Now", "2550 axis Horizontal -1", "2551 axis Horizontal 0", "2555 axis Horizontal -1", "2556 axis Horizontal 0",
					"4600 screen", "4610 click Retry Now", "6060 axis Horizontal -1", "6061 axis Horizontal 0", "6068 axis Horizontal 1", "6069 axis Horizontal 0", "6075 axis Horizontal 1", "6076 axis Horizontal 0",
					"6400 screen", "6410 click Super Mode Yes", "6420 quit" }, "--prefs", host.Prefs, "--scene", "MissionCentauri24");

				string[] screens = Host.Screens(output);
				// Each of the three failure screens shows the failure medal, and only the third
				// offers Super Mode.
				for (int i = 1; i <= 3; i++) {
					Assert.Contains("image on: failureGet\n", screens[i]);
					Assert.Equal(i == 3, screens[i].Contains("selected: Super Mode Yes\n"));
				}
				// Accepting saves super mode for this mission and reloads it at 6410.
				Assert.Contains("int\tsuperMode_activeMissions_MissionCentauri24\t1\n", File.ReadAllText(host.Prefs));
				Assert.Contains("Scene loaded: MissionCentauri24 (frame 6410)", output);
			}
		}

		[Fact]
		public void AnArcadeDiveEndsWhenThePlayerDiesLogsItsScoresAndExitsToTheMasterMenu()
		{
			using (Host host = new Host()) {
				// Planet 5 with a Black Hole board of 500 and 100; the dive's 211 is placed
				// between them, giving 500,211,100, and is saved as the best distance.
				string prefs = "int\tCurrentlySelectedPlanet\t5\nstring\tPCLeaderboardsDistArrayBlackHole\t500,100\n";
				string output = EventTests.Dive(host, "Centauri_Lava", prefs, "880 screen", "890 click Exit Now", "900 quit");

				Assert.Contains("text missionTypeText: Arcade Mode\n", output);
				Assert.Contains("text highscore: 211M\n", output);
				Assert.Contains("string\tPCLeaderboardsDistArrayBlackHole\t500,211,100\n", File.ReadAllText(host.Prefs));
				Assert.Contains("int\tbest_distance_blackHole\t211\n", File.ReadAllText(host.Prefs));
				Assert.Contains("Scene loaded: MasterMenuConsole", output);
			}
		}
	}
}

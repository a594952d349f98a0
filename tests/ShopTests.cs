/*
 * Runs the master menu through Host to test buying with star stuff, paid store products, the
 * stash, song previews and the leaderboard, checking menu text in the log and the entries saved to
 * prefs. Menu puts the prefs and scene options ahead of any extra ones. Host.Paid, set before a
 * run, lists the store products that run is granted.
 */
using System.IO;
using Xunit;

namespace Tests
{
	public class ShopTests
	{
		const string Started = "int\tAppStarted\t1\n";

		/// <summary>
		/// Builds the host arguments with prefs and scene first, then the options: with
		/// "--platform", "Android" the array holds six entries, and with no options just the four.
		/// </summary>
		static string Menu(Host host, string[] script, params string[] options)
		{
			string[] args = new string[options.Length + 4];
			new string[] { "--prefs", host.Prefs, "--scene", "MasterMenuConsole" }.CopyTo(args, 0);
			options.CopyTo(args, 4);
			return host.Run(script, args);
		}

		[Fact]
		public void TheBalanceIsShownAsSavedAndLastsBetweenRuns()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, Started + "int\tStarStuff\t1234\n");

				// Two runs on the same prefs: the saved balance shows in the first run and on the
				// 3D ore window in the second.
				string first = Menu(host, new string[] { "5 screen" });
				string second = Menu(host, new string[] { "5 screen" });

				Assert.Contains("text Star Stuff: 1234\n", first);
				Assert.Contains("text Star Stuff Ore Window 3D: 1234\n", second);
			}
		}

		[Fact]
		public void ASuitBoughtWithStarStuffIsOwnedAndTheBalanceDrops()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, Started + "int\tStarStuff\t10000\n");

				// The suit costs 3000, so 10000 falls to 7000; after the purchase the menu is on
				// the stash, and the shop then lists the suit as owned.
				string output = Menu(host, new string[] { "10 click Shop", "20 click BountyHunter", "25 click Purchase", "30 screen", "35 click Yes", "40 screen", "50 click Shop", "60 screen" });

				string[] screens = Host.Screens(output);
				Assert.Contains("text Purchase Cost: 3000", screens[1]);
				Assert.Contains("text Star Stuff: 7000", screens[2]);
				Assert.Contains("text Menu Title: Master Stash Menu CONSOLE", screens[2]);
				Assert.Contains("text BountyHunter Price: OWNED", screens[3]);
				Assert.Contains("int\tShopItem.Suit.BountyHunter\t1", File.ReadAllText(host.Prefs));
			}
		}

		[Fact]
		public void TooLittleStarStuffBuysNothing()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, Started + "int\tStarStuff\t500\n");

				// 500 is too little for Speedster: no cost popup opens, the balance stays and no
				// mod entry is saved.
				string output = Menu(host, new string[] { "10 click Shop", "20 click Mods Tab", "25 click Speedster", "30 click Purchase", "40 screen" });

				Assert.DoesNotContain("Purchase Cost", output);
				Assert.Contains("text Star Stuff: 500", output);
				Assert.DoesNotContain("ShopItem.Mod", File.ReadAllText(host.Prefs));
			}
		}

		[Fact]
		public void WithTheItemDoublerEverySecondItemIsFree()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, Started + "int\tStarStuff\t10000\nint\titem_doubler_enabled\t1\n");
				// Red1 is bought first at full price; the second item, CC1, shows as free, and the
				// balance after both is 9000.
				string[] script = { "10 click Shop", "20 click Music Tab", "25 click Red1", "30 click Purchase", "35 click Yes", "60 click Shop", "70 click Music Tab", "75 click CC1", "80 screen", "85 click Purchase", "90 click Yes", "100 screen" };

				string output = Menu(host, script);

				string[] screens = Host.Screens(output);
				Assert.Contains("text Good Cost: FREE", screens[1]);
				Assert.Contains("text Star Stuff: 9000", screens[2]);
				string prefs = File.ReadAllText(host.Prefs);
				Assert.Contains("int\tShopItem.Music.Red1\t1", prefs);
				Assert.Contains("int\tShopItem.Music.CC1\t1", prefs);
			}
		}

		[Fact]
		public void ASongIsPreviewedOverTheRadioWhichCannotBeSwitchedOnUntilThePreviewIsTurnedOff()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, Started);

				// R at 5 turns the radio on; the TWWP1 preview takes over and the Radio click at
				// 35 does nothing, while after the preview is switched off at 50 the click at 55
				// brings back the first menu clip.
				string output = Menu(host, new string[] { "5 key R", "10 click Shop", "20 click Music Tab", "25 click TWWP1", "30 click Preview Song", "35 click Radio", "40 screen", "50 click Preview Song", "55 click Radio", "60 screen" });

				string[] screens = Host.Screens(output);
				Assert.Contains("playing Audio-TWWP1: TWWP1", screens[1]);
				Assert.DoesNotContain("playing Radio", screens[1]);
				Assert.DoesNotContain("TWWP1: TWWP1", screens[2]);
				Assert.Contains("playing Radio: Menu Radio 1", screens[2]);
			}
		}

		[Fact]
		public void ABoughtMapUnlocksItsPlanet()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, Started + "int\tStarStuff\t6000\n");

				// The map takes 6000 down to 1000; after the unlock popup is closed, Loki, planet
				// 2, can be selected.
				string output = Menu(host, new string[] { "10 click Shop", "20 click Maps Tab", "25 click LokiMap", "30 click Purchase", "35 click Yes", "45 screen", "50 click Close Popup", "100 click Loki", "105 quit" });

				Assert.Contains("text Planet 2 Completed Text: LOKI UNLOCKED", output);
				string prefs = File.ReadAllText(host.Prefs);
				Assert.Contains("int\tShopItem.Map.LokiMap\t1", prefs);
				Assert.Contains("int\tStarStuff\t1000", prefs);
				Assert.Contains("int\tCurrentlySelectedPlanet\t2", prefs);
			}
		}

		[Fact]
		public void OnlyOwnedItemsAreEquippedInTheStash()
		{
			using (Host host = new Host()) {
				File.WriteAllText(host.Prefs, Started + "int\tShopItem.Mod.Speedster\t1\n");

				// Devil is not owned, so its click equips nothing; Speedster is, and both its name
				// and its file name are saved.
				string output = Menu(host, new string[] { "10 click Stash", "20 click Mod Devil", "25 click Mod Speedster", "30 screen" });

				Assert.Contains("text Mod Label: Speedster Mod", output);
				string prefs = File.ReadAllText(host.Prefs);
				Assert.Contains("string\tCurrentStashSkins.Buddy.Name\tSpeedster", prefs);
				Assert.Contains("string\tCurrentStashSkins.Buddy.Filename\tMod_Speedster", prefs);
				Assert.DoesNotContain("Devil", prefs);
			}
		}

		[Fact]
		public void TheStoreGrantsOnlyWhatWasPaid()
		{
			using (Host host = new Host()) {
				// The same purchases run twice: first on IPhonePlayer with nothing paid, then on
				// Android with only ultrapack2 paid, starting from a deleted prefs file and so
				// from the title again.
				string[] script = { "10 click Title", "50 click Buy More", "60 click Item Doubler", "70 click Buy More", "80 click Ultra Pack", "90 click Buy More", "100 screen" };

				Menu(host, script, "--platform", "IPhonePlayer");
				string unpaid = File.ReadAllText(host.Prefs);
				File.Delete(host.Prefs);
				host.Paid = new string[] { "ultrapack2" };
				string output = Menu(host, script, "--platform", "Android");

				Assert.DoesNotContain("item_doubler_enabled", unpaid);
				Assert.DoesNotContain("FULL_STASH_UNLOCKED", unpaid);
				string paid = File.ReadAllText(host.Prefs);
				// Only the ultra pack is granted: it unlocks the full stash and includes the
				// Technomancer suit, while the unpaid doubler stays off.
				Assert.Contains("int\tFULL_STASH_UNLOCKED\t1", paid);
				Assert.Contains("int\tShopItem.Suit.Technomancer\t1", paid);
				Assert.DoesNotContain("item_doubler_enabled", paid);
				Assert.Contains("text Ultra Pack Price: OWNED", output);
			}
		}

		[Fact]
		public void APaidStarStuffPackAddsWhatTheStoreAdvertisesForIt()
		{
			using (Host host = new Host()) {
				// Only the medium pack's product is paid, so the small pack click adds nothing;
				// the balance of 100 grows by the advertised 300000.
				File.WriteAllText(host.Prefs, "int\tStarStuff\t100\nint\tstar_stuff_doubler_enabled\t1\n");
				host.Paid = new string[] { "starstuff5000" };

				string output = Menu(host, new string[] { "10 click Title", "50 click Buy More", "55 screen", "60 click Small Pack", "70 click Buy More", "80 click Medium Pack", "90 screen" }, "--platform", "Android");

				Assert.Contains("<color=yellow>300000</color>", output);
				Assert.DoesNotContain("ERROR", output);
				Assert.Contains("text Star Stuff: 300100\n", output);
				Assert.Contains("int\tStarStuff\t300100\n", File.ReadAllText(host.Prefs));
			}
		}

		[Fact]
		public void TheLeaderboardShowsThePlanetsSavedScores()
		{
			using (Host host = new Host()) {
				// The saved boards give Centauri two distance scores and Calypso one kill score
				// and three dives; the Calypso map is owned, so Calypso can be selected.
				File.WriteAllText(host.Prefs, Started + "int\tShopItem.Map.CalypsoMap\t1\nstring\tPCLeaderboardsDistArrayAlphaCentauri\t900,400\nstring\tPCLeaderboardsKillsArrayAlphaCalypso\t77\nint\ttotal_dives_calypso\t3\n");

				// Arcade at 10 opens the board and at 25 closes it; after Calypso is chosen it
				// reopens on the kill scores tab.
				string output = Menu(host, new string[] { "10 click Arcade", "20 screen", "25 click Arcade", "40 click Calypso", "50 click Arcade", "55 click Kill Scores", "60 screen" });

				string[] screens = Host.Screens(output);
				Assert.Contains("text Rank 1 Score: 900\ntext Rank 1 Score 3D: 900\n", screens[1]);
				Assert.Contains("text Rank 2 Score: 400", screens[1]);
				Assert.Contains("text Rank 1 Score: 77", screens[2]);
				Assert.Contains("text Total Dives: 3", screens[2]);
			}
		}
	}
}

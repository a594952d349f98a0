// The spending side of the master menu: the shop, the stash, the BuyMore store and the arcade
// leaderboard, in their plainest form. The goods are the names the code knows, one price a kind.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Play
{
	public static partial class MasterMenu
	{
		/// <summary>
		/// Each name must be a member of Stash_SuitName, because the shop and the stash parse it
		/// with Enum.Parse, which throws ArgumentException for an unknown name. The same holds for
		/// Mods against Stash_ModName, Songs against ShopItem_Song and Maps against ShopItem_Map.
		/// </summary>
		static readonly string[] Suits = { "BountyHunter", "BitCrusher", "Technomancer", "Royalty", "OldSchool", "Chell", "Red" };
		static readonly string[] Mods = { "Speedster", "Devil", "Gunslinger", "Contra", "MeteorDive", "NoSharpCorners", "MagneticPersonality", "Overdrive", "Daredevil", "NoManualPlease", "BouncyBall", "Tourist", "FlyingArrow", "GoldenHeart" };
		// In the order of MasterMenuShopUtility's preview clips.
		static readonly string[] Songs = { "Red1", "TWWP1", "CC1", "Planet1Song", "Planet2Song", "Planet3Song" };
		/// <summary>
		/// Maps get a shop panel but no stash panel, unlike the other three lists.
		/// </summary>
		static readonly string[] Maps = { "CalypsoMap", "LokiMap" };

		/// <summary>
		/// Builds the shop: four panels that share one tab group and one MasterMenuShopUtility, the
		/// music panel's preview wiring and the purchase popup. Only the suits panel is left
		/// active, which matches the suits tab that ShopPanel switches on; the other three panels
		/// are hidden once built.
		/// </summary>
		static GameObject ShopMenu(string name)
		{
			GameObject menu = Menu(name);
			GameObject window = menu.transform.Find("Window").gameObject;
			MasterMenuShopUtility shop = menu.AddComponent<MasterMenuShopUtility>();
			ToggleGroup tabs = Play.Build.Add<ToggleGroup>("Shop Tabs", window);
			// There is one price per kind: every suit costs 3000, every mod 2000, every song 1000
			// and every map 5000.
			GameObject suits = ShopPanel(window, tabs, shop, "Suits", Suits, typeof(ShopStatusCheck_Suit), "suitType", typeof(Stash_SuitName), 3000);
			ShopPanel(window, tabs, shop, "Mods", Mods, typeof(ShopStatusCheck_Mod), "modType", typeof(Stash_ModName), 2000).SetActive(false);
			GameObject music = ShopPanel(window, tabs, shop, "Music", Songs, typeof(ShopStatusCheck_Music), "songType", typeof(ShopItem_Song), 1000);
			ShopPanel(window, tabs, shop, "Maps", Maps, typeof(ShopStatusCheck_Map), "mapType", typeof(ShopItem_Map), 5000).SetActive(false);
			// The first Toggle under the suits panel, the one panel left shown, gets
			// Console_MenuSelectionStart.
			suits.GetComponentInChildren<Toggle>().gameObject.AddComponent<Console_MenuSelectionStart>();

			// A song is heard before it is bought
			for (int i = 0; i < Songs.Length; i++) {
				// Each song toggle passes its own fixed index to SetCurrentTrack, so Songs must
				// stay in the preview clip order: the CC1 toggle sends 2, and Planet3Song sends 5.
				PersistentCall track = music.transform.Find(Songs[i]).GetComponent<Toggle>().onValueChanged.AddPersistentCall(shop, "SetCurrentTrack");
				track.hasArgument = true;
				track.intArgument = i;
			}
			// The preview toggle has no group, so it stays apart from the song toggles.
			shop.songPreviewButton = Play.Build.Toggle("Preview Song", music, shop, "PreviewMusic", null);
			// Each clip field is filled by name, using the same six names as Songs.
			shop.song_red = Song("Red1");
			shop.song_twwp = Song("TWWP1");
			shop.song_cc = Song("CC1");
			shop.song_centauri = Song("Planet1Song");
			shop.song_calypso = Song("Planet2Song");
			shop.song_loki = Song("Planet3Song");
			music.SetActive(false);

			// Yes or no to the price
			shop.purchasePopUp = Play.Build.Inactive("Purchase Popup", window);
			ConsolePopupFocus focus = shop.purchasePopUp.AddComponent<ConsolePopupFocus>();
			focus.yesButton = Play.Build.Button("Yes", shop.purchasePopUp, shop, "ConfirmPurchase");
			// Yes also calls OnYes on the focus component, as a second listener beside
			// ConfirmPurchase.
			focus.yesButton.onClick.AddPersistentCall(focus, "OnYes");
			focus.noButton = Play.Build.Button("No", shop.purchasePopUp, shop, "CancelPurchase");
			focus.startSelect = focus.yesButton;
			shop.purchasePopUpCost = Play.Build.Text("Purchase Cost", shop.purchasePopUp, "");
			shop.purchasePopUpCost3D = Play.Build.Text("Purchase Cost 3D", shop.purchasePopUp, "");
			return menu;
		}

		// A song's clip: the art is missing, its length is kept.
		static AudioClip Song(string name)
		{
			AudioClip clip = Play.Build.Asset<AudioClip>(name);
			clip.length = 60f;
			return clip;
		}

		// A kind of goods: its tab, its preview and buy button, and a toggle a good.
		static GameObject ShopPanel(GameObject window, ToggleGroup tabs, MasterMenuShopUtility shop, string kind, string[] goods, Type check, string field, Type names, int cost)
		{
			// The panel holds both the wrapper and the ToggleGroup that every good's toggle joins,
			// so at most one good of a kind is on at a time.
			GameObject panel = Play.Build.Object(kind + " Shop", window, typeof(ShopStatusWrapper), typeof(ToggleGroup));
			// The tab toggle sits in the shared tab group and drives the panel's SetActive; only
			// the Suits tab starts on.
			Play.Build.Toggle(kind + " Tab", tabs.gameObject, panel, "SetActive", tabs).isOn = kind == "Suits";
			ShopStatusWrapper wrapper = panel.GetComponent<ShopStatusWrapper>();
			// All goods of the panel share these detail texts, and their fields are named mod for
			// every kind.
			wrapper.modName = Play.Build.Text("Good Name", panel, "");
			wrapper.modName3D = Play.Build.Text("Good Name 3D", panel, "");
			wrapper.modDescription = Play.Build.Text("Good Description", panel, "");
			wrapper.modPro = Play.Build.Text("Good Benefit", panel, "");
			wrapper.modCost = Play.Build.Text("Good Cost", panel, "");
			wrapper.modCost3D = Play.Build.Text("Good Cost 3D", panel, "");
			// Purchase calls RequestPurchase on the shared shop, not on the panel.
			wrapper.purchaseButton = Play.Build.Button("Purchase", panel, shop, "RequestPurchase");
			foreach (string good in goods) {
				// The good's object carries a check component of the given type, which must derive
				// from ShopStatusCheck, or the cast below throws InvalidCastException.
				GameObject item = Play.Build.Object(good, panel, check, typeof(Toggle));
				ShopStatusCheck status = (ShopStatusCheck)item.GetComponent(check);
				// The good's enum value is parsed from its name and handed to Set along with the
				// field name. For the suit Red this gives Stash_SuitName.Red under suitType, cost
				// 3000, nameText Red and descriptionText Suits Red.
				Set(status, field, Enum.Parse(names, good));
				Set(status, "cost", cost);
				Set(status, "nameText", good);
				Set(status, "descriptionText", kind + " " + good);
				Set(status, "costText", Play.Build.Text(good + " Price", item, ""));
				Set(status, "costText3D", Play.Build.Text(good + " Price 3D", item, ""));
				Toggle toggle = item.GetComponent<Toggle>();
				toggle.group = panel.GetComponent<ToggleGroup>();
				// Turning a good's toggle calls PreviewSelect on its check component.
				toggle.onValueChanged.AddPersistentCall(status, "PreviewSelect");
			}
			return panel;
		}

		/// <summary>
		/// Builds the stash: a BuyMoreStashButton on the window, four label texts, and one
		/// StashPanel each for suits, mods and songs, each tagged with its AstroShopPurchaseType.
		/// </summary>
		static GameObject StashMenu(string name)
		{
			GameObject menu = Menu(name);
			GameObject window = menu.transform.Find("Window").gameObject;
			BuyMoreStashButton stash = window.AddComponent<BuyMoreStashButton>();
			stash.suitLabelText = Play.Build.Text("Suit Label", window, "");
			stash.modLabelText = Play.Build.Text("Mod Label", window, "");
			stash.modDescriptionText = Play.Build.Text("Mod Description", window, "");
			stash.songLabelText = Play.Build.Text("Song Label", window, "");
			stash.stashWrapper_suits = StashPanel(window, "Suit", UtilityManager.AstroShopPurchaseType.Diver, Suits, typeof(StashToggle_Suit), "suitName", typeof(Stash_SuitName));
			stash.stashWrapper_mods = StashPanel(window, "Mod", UtilityManager.AstroShopPurchaseType.Mod, Mods, typeof(StashToggle_Mod), "modName", typeof(Stash_ModName));
			stash.stashWrapper_songs = StashPanel(window, "Song", UtilityManager.AstroShopPurchaseType.Music, Songs, typeof(StashToggle_Music), "songName", typeof(ShopItem_Song));
			// The first Toggle under the suit stash is its NULL entry, which StashPanel puts
			// first.
			stash.stashWrapper_suits.GetComponentInChildren<Toggle>().gameObject.AddComponent<Console_MenuSelectionStart>();
			return menu;
		}

		// The goods of a kind that can be equipped, the default (NULL) first; a click equips an owned one.
		static GameObject StashPanel(GameObject window, string kind, UtilityManager.AstroShopPurchaseType type, string[] goods, Type toggleType, string field, Type names)
		{
			GameObject panel = Play.Build.Object(kind + " Stash", window, typeof(StashToggleWrapper), typeof(ToggleGroup));
			StashToggleWrapper wrapper = panel.GetComponent<StashToggleWrapper>();
			wrapper.itemType = type;
			wrapper.nullImage = Play.Build.Asset<Sprite>("Not Owned");
			// The array has one slot more than the goods, with NULL at index 0, so seven suits
			// give eight entries.
			string[] all = new string[goods.Length + 1];
			all[0] = "NULL";
			goods.CopyTo(all, 1);
			foreach (string good in all) {
				// Each entry is named kind, space, good, such as Mod Devil, while
				// filepathOverwrite below uses an underscore, as in Mod_Devil. Its sprite is
				// loaded by the bare good name.
				GameObject item = Play.Build.Object(kind + " " + good, panel, typeof(Image), toggleType, typeof(Toggle), typeof(Button));
				item.GetComponent<Image>().sprite = Play.Build.Asset<Sprite>(good);
				StashToggle toggleScript = (StashToggle)item.GetComponent(toggleType);
				// The NULL entry parses to the NULL member of each enum.
				Set(toggleScript, field, Enum.Parse(names, good));
				toggleScript.filepathOverwrite = kind + "_" + good;
				// The equipped checkmark is a child image of the entry.
				toggleScript.checkmark = Play.Build.Add<Image>(kind + " " + good + " Equipped", item);
				Toggle toggle = item.GetComponent<Toggle>();
				// The entry's own image is the toggle's target graphic, and the toggle joins the
				// panel's group.
				toggle.targetGraphic = item.GetComponent<Image>();
				toggle.group = panel.GetComponent<ToggleGroup>();
				// A change of the toggle calls Selected; a click on the Button on the same object
				// calls RegisterEffect with true.
				toggle.onValueChanged.AddPersistentCall(toggleScript, "Selected");
				PersistentCall equip = item.GetComponent<Button>().onClick.AddPersistentCall(toggleScript, "RegisterEffect");
				equip.hasArgument = true;
				equip.boolArgument = true;
			}
			return panel;
		}

		// The real-money store; its buttons call the marketplace the menu holds.
		static GameObject BuyMoreMenu()
		{
			// The MarketplaceScript sits on the menu and MasterMenuBuyMore on its window. Each
			// store button is a Toggle with no group that calls one marketplace method.
			GameObject menu = Menu("Master Menu BuyMore");
			GameObject window = menu.transform.Find("Window").gameObject;
			MarketplaceScript market = menu.AddComponent<MarketplaceScript>();
			MasterMenuBuyMore buy = window.AddComponent<MasterMenuBuyMore>();
			buy.text_SSSmall = Play.Build.Text("Small Pack Text", window, "");
			buy.text_SSMedium = Play.Build.Text("Medium Pack Text", window, "");
			buy.text_SSLarge = Play.Build.Text("Large Pack Text", window, "");
			buy.starStuffSmallButton = Play.Build.Toggle("Small Pack", window, market, "AttemptPurchase_StarStuffSmall", null);
			buy.starStuffMediumButton = Play.Build.Toggle("Medium Pack", window, market, "AttemptPurchase_StarStuffMedium", null);
			buy.starStuffLargeButton = Play.Build.Toggle("Large Pack", window, market, "AttemptPurchase_StarStuffLarge", null);
			buy.doublerStarStuffButton = Play.Build.Toggle("Star Stuff Doubler", window, market, "AttemptPurchase_StarStuffDoubler", null);
			buy.doublerItemButton = Play.Build.Toggle("Item Doubler", window, market, "AttemptPurchase_ItemDoubler", null);
			buy.fullPurchaseButton = Play.Build.Toggle("Ultra Pack", window, market, "AttemptPurchase_FullUnlock", null);
			buy.restorePurchasesButton = Play.Build.Toggle("Restore Purchases", window, market, "RestorePurcahses", null);
			// The doubler and ultra pack price texts are children of their buttons, while the
			// three pack texts sit on the window.
			buy.buyText_SSDoubler = Play.Build.Text("Star Stuff Doubler Price", buy.doublerStarStuffButton.gameObject, "");
			buy.buyText_SSDoubler3D = Play.Build.Text("Star Stuff Doubler Price 3D", buy.doublerStarStuffButton.gameObject, "");
			buy.buyText_ItemDoubler = Play.Build.Text("Item Doubler Price", buy.doublerItemButton.gameObject, "");
			buy.buyText_ItemDoubler3D = Play.Build.Text("Item Doubler Price 3D", buy.doublerItemButton.gameObject, "");
			buy.buyText_ultraPack = Play.Build.Text("Ultra Pack Price", buy.fullPurchaseButton.gameObject, "");
			buy.buyText_ultraPack3D = Play.Build.Text("Ultra Pack Price 3D", buy.fullPurchaseButton.gameObject, "");
			// The three owned markers start inactive.
			buy.doublerStarStuffOwnedGO = Play.Build.Inactive("Star Stuff Doubler Owned", window);
			buy.doublerItemOwnedGO = Play.Build.Inactive("Item Doubler Owned", window);
			buy.fullPurchaseOwnedGO = Play.Build.Inactive("Ultra Pack Owned", window);
			buy.starStuffSmallButton.gameObject.AddComponent<Console_MenuSelectionStart>();
			return menu;
		}

		// The local top 20 of the chosen planet, with tabs for distance, star stuff and kills.
		static void Leaderboard(GameObject window)
		{
			// The rows, named Rank 1 to Rank 20, sit under one Leaderboard object, which also
			// holds the PCLeaderboards.
			GameObject rows = Play.Build.Object("Leaderboard", window);
			PCLeaderboards board = rows.AddComponent<PCLeaderboards>();
			for (int i = 1; i <= 20; i++) {
				LeaderboardsChild row = Play.Build.Add<LeaderboardsChild>("Rank " + i, rows);
				row.signature = Play.Build.Text("Rank " + i + " Player", row.gameObject, "");
				row.signature3D = Play.Build.Text("Rank " + i + " Player 3D", row.gameObject, "");
				row.score = Play.Build.Text("Rank " + i + " Score", row.gameObject, "");
				row.score3D = Play.Build.Text("Rank " + i + " Score 3D", row.gameObject, "");
			}
			// The totals for distance, kills and dives, each in 2D and 3D, live on a sibling
			// object.
			GameObject totals = Play.Build.Object("Totals", window);
			board.totalDistance = Play.Build.Text("Total Distance", totals, "");
			board.totalDistance3D = Play.Build.Text("Total Distance 3D", totals, "");
			board.totalKills = Play.Build.Text("Total Kills", totals, "");
			board.totalKills3D = Play.Build.Text("Total Kills 3D", totals, "");
			board.totalDives = Play.Build.Text("Total Dives", totals, "");
			board.totalDives3D = Play.Build.Text("Total Dives 3D", totals, "");
			// Each category button calls its own setter on the board.
			Play.Build.Button("Distance Scores", window, board, "SetLeaderboard_Distance");
			Play.Build.Button("Star Stuff Scores", window, board, "SetLeaderboard_StarStuff");
			Play.Build.Button("Kill Scores", window, board, "SetLeaderboard_Kill");
			// The Social object carries LoadSocial and the two buttons that call it.
			LoadSocial social = Play.Build.Add<LoadSocial>("Social", window);
			Play.Build.Button("Online Leaderboards", social.gameObject, social, "LoadSocialDynamic");
			Play.Build.Button("Achievements", social.gameObject, social, "LoadAchievements");
		}
	}
}

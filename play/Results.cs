// The end of a dive, in its plainest form: the pause and results menu (CrashMenu2) that the level makes
// when it is first needed, and the start animation ("Dives/2 Start") that a dive resumes through.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Play
{
	public static class Results
	{
		public static void Register()
		{
			// Each path is tied to the method that makes its object.
			Engine.AddPrefab("Dive/Crash Menu", CrashMenu);
			Engine.AddPrefab("Dives/2 Start", StartPrefab);
		}

		// The window with its buttons and warnings, the score, stash and settings tabs, and the texts that
		// CrashMenu2 fills; exit goes through the loading scene.
		static GameObject CrashMenu()
		{
			// MissionManager sits on the menu's root object next to CrashMenu2.
			GameObject menu = Play.Build.Object("Crash Menu", null, typeof(Canvas), typeof(CrashMenu2), typeof(MissionManager));
			CrashMenu2 crash = menu.GetComponent<CrashMenu2>();
			GameObject window = Play.Build.Object("Window", menu, typeof(Animator));
			crash.windowAnimator = window.GetComponent<Animator>();
			crash.ContinueAnimation = Engine.None<GameObject>();

			// Continue calls CrashMenu2.Play directly. Retry and Exit have no method of their own
			// and only open the warnings that Warning wires to them.
			crash.continueButtonToggle = Play.Build.Button("Continue", window, crash, "Play");
			crash.retryButtonToggle = Play.Build.Button("Retry", window, null, null);
			crash.exitButtonToggle = Play.Build.Button("Exit", window, null, null);
			crash.retryWarning = Warning(crash.retryButtonToggle, crash, "Retry");
			crash.exitWarning = Warning(crash.exitButtonToggle, crash, "Exit");
			// The no-loss buttons call Retry and Exit without asking, and they start hidden.
			crash.retryNoLoss = Play.Build.Button("Retry Now", window, crash, "Retry").gameObject;
			crash.exitNoLoss = Play.Build.Button("Exit Now", window, crash, "Exit").gameObject;
			crash.retryNoLoss.SetActive(false);
			crash.exitNoLoss.SetActive(false);
			foreach (string button in new string[] { "continue", "retry", "exit" }) {
				Selectable owner = button == "continue" ? crash.continueButtonToggle : button == "retry" ? (Selectable)crash.retryButtonToggle : crash.exitButtonToggle;
				// The field names are built from each button's word, such as continueButtonText
				// and continueButtonText3D. Each is an empty text under its button.
				Dive.Set(crash, button + "ButtonText", Play.Build.Text(owner.name + " Text", owner.gameObject, ""));
				Dive.Set(crash, button + "ButtonText3D", Play.Build.Text(owner.name + " Text 3D", owner.gameObject, ""));
			}

			ToggleGroup tabs = Play.Build.Add<ToggleGroup>("Tabs", window);
			crash.arcadeTab = Play.Build.Object("Arcade Tab", tabs.gameObject);
			// The arcade tab starts active and the story tab inactive, each holding its own score
			// toggle. All four tab toggles share the Tabs group.
			crash.storyTab = Play.Build.Inactive("Story Tab", tabs.gameObject);
			crash.scoreTab_arcade = Play.Build.Toggle("Scores Tab", crash.arcadeTab, null, null, tabs);
			crash.scoreTab_story = Play.Build.Toggle("Goals Tab", crash.storyTab, null, null, tabs);
			crash.stashTab = Play.Build.Toggle("Stash Tab", tabs.gameObject, null, null, tabs);
			crash.prefsTab = Play.Build.Toggle("Settings Tab", tabs.gameObject, null, null, tabs);
			crash.stashTabText = Play.Build.Text("Stash Tab Text", crash.stashTab.gameObject, "STASH");
			crash.StashNoAccess = Play.Build.Inactive("Stash No Access", crash.stashTab.gameObject);

			// The stash and buy-more panels start inactive, and each has a button that calls its
			// method on the store component.
			BuyMoreStashButton_Crash store = Play.Build.Add<BuyMoreStashButton_Crash>("Store Buttons", window);
			store.stash = Play.Build.Inactive("Stash Panel", window);
			store.buyMore = Play.Build.Inactive("Buy More Panel", window);
			Play.Build.Text("Stash Title", store.stash, "STASH");
			Play.Build.Text("Buy More Title", store.buyMore, "BUY MORE");
			Play.Build.Button("Stash", store.gameObject, store, "stashButton");
			Play.Build.Button("Buy More", store.gameObject, store, "buyMoreButton");

			crash.settingsPC = Play.Build.Object("Settings", window);
			crash.settingsPhone = Engine.None<GameObject>();
			ToggleGroup controls = Play.Build.Add<ToggleGroup>("Controls", crash.settingsPC);
			// Swipe and tap share one toggle group and call SwipeControls and TapControls on the
			// menu.
			crash.controlToggle_swipe = Play.Build.Toggle("Swipe", controls.gameObject, crash, "SwipeControls", controls);
			crash.controlToggle_tap = Play.Build.Toggle("Tap", controls.gameObject, crash, "TapControls", controls);

			crash.storyContent = Play.Build.Object("Story Content", window, typeof(UIStoryTextWrapper));
			// goalVariant is a non-public field of UIStoryText, so its enum type is read by
			// reflection. Each child is then set by name to Name, Bronze, Silver or Gold, and
			// Enum.Parse throws if the enum lacks one.
			System.Type variants = typeof(UIStoryText).GetField("goalVariant", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).FieldType;
			foreach (string variant in new string[] { "Name", "Bronze", "Silver", "Gold" })
				Dive.Set(Play.Build.Object("Mission " + variant, crash.storyContent, typeof(Text), typeof(UIStoryText)).GetComponent<UIStoryText>(), "goalVariant", System.Enum.Parse(variants, variant));

			crash.superModeWindow = Play.Build.Inactive("Super Mode", window);
			crash.superModeToggleStart = Play.Build.Button("Super Mode Yes", crash.superModeWindow, crash, "SuperMode_Yes");
			Play.Build.Button("Super Mode No", crash.superModeWindow, crash, "SuperMode_No");
			// Each result image starts hidden and is stored in the CrashMenu2 field that has the
			// same name.
			foreach (string medal in new string[] { "bronzeGet", "silverGet", "goldenGet", "successGet", "failureGet" }) {
				GameObject shown = Play.Build.Object(medal, window, typeof(Image));
				shown.SetActive(false);
				Dive.Set(crash, medal, shown);
			}
			return menu;
		}

		// Saved inactive: who makes it shows it when the dive is to go on.
		static GameObject StartPrefab()
		{
			GameObject start = Play.Build.Object("2 Start", null, typeof(StartAnimation));
			start.SetActive(false);
			return start;
		}

		// A button that asks first: yes does it, no gives the buttons back.
		static GameObject Warning(Button button, CrashMenu2 crash, string method)
		{
			// The warning is a sibling of its button and stays hidden until the button's
			// persistent SetActive(true) call shows it.
			GameObject warning = Play.Build.Inactive(button.name + " Warning", button.transform.parent.gameObject);
			PersistentCall show = button.onClick.AddPersistentCall(warning, "SetActive");
			show.hasArgument = true;
			show.boolArgument = true;
			Play.Build.Button(button.name + " Yes", warning, crash, method);
			// The no button, made by Build.Closer, also calls Retry_No on the menu, for the exit
			// warning as well as the retry one.
			Button no = Play.Build.Closer(button.name + " No", warning);
			no.onClick.AddPersistentCall(crash, "Retry_No");
			return warning;
		}
	}
}

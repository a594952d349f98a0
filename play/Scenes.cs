// The game's scenes, in their plainest form: the objects and values that its code needs to run.
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
	public static class Scenes
	{
		public const string First = "Intro";

		public static void Register()
		{
			Engine.AddScene(First, Intro);
			Engine.AddScene("Loading", Loading);
			MasterMenu.Register();
			Story.Register();
			Dive.Register();
			Results.Register();
			Missions.Register();
		}

		// A click on the videos skips them.
		static void Intro()
		{
			GameObject videos = new GameObject("Intro Videos", typeof(IntroVideos), typeof(Button));
			videos.GetComponent<Button>().onClick.AddPersistentCall(videos.GetComponent<IntroVideos>(), "SkipLoadScene");
		}

		static void Loading()
		{
			new GameObject("Loading", typeof(LoadingMenu), typeof(LoadingImage));
		}
	}
}

// The game's scenes, in their plainest form: the objects and values that its code needs to run.
using UnityEngine;
using UnityEngine.EventSystems;

namespace Play
{
	public static class Scenes
	{
		public const string First = "Intro";

		public static void Register()
		{
			Engine.AddScene(First, Intro);
			Engine.AddScene("Loading", Loading);
			Engine.AddScene("MasterMenuConsole", MasterMenu);
		}

		static void Intro()
		{
			new GameObject("Intro Videos", typeof(IntroVideos));
		}

		static void Loading()
		{
			new GameObject("Loading", typeof(LoadingMenu), typeof(LoadingImage));
		}

		static void MasterMenu()
		{
			new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
			new GameObject("EventSystem", typeof(EventSystem), typeof(StandaloneInputModule), typeof(EventSystemPlatformOverride));
		}
	}
}

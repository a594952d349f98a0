// The host: loads the game's first scene on the engine stand-in and runs frames until the input script
// ends or the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Play
{
	public static class Program
	{
		// Frames run when no input script is given: a little over the intro's 30 seconds.
		public const int DefaultFrames = 1000;

		const string Usage = "usage: play [--input script] [--prefs file] [--platform WindowsPlayer|OSXPlayer|LinuxPlayer|Android|IPhonePlayer|PS4|XboxOne] [--scene name]";

		/// <summary>
		/// One line of the input script: the frame it runs on, its verb, and the rest of the line
		/// as the argument.
		/// </summary>
		class Command
		{
			public int frame;
			public string verb;
			public string argument;
		}

		public static int Main(string[] args)
		{
			string input = null;
			string prefs = "PlayerPrefs.txt";
			string scene = Scenes.First;
			RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
			List<Command> script = new List<Command>();
			try {
				// Options come as name and value pairs, so an odd count fails before any option is
				// read: "--scene" alone exits with code 2.
				if (args.Length % 2 != 0)
					throw new ArgumentException("options come in pairs");
				for (int i = 0; i < args.Length; i += 2) {
					if (args[i] == "--input")
						input = args[i + 1];
					else if (args[i] == "--prefs")
						prefs = args[i + 1];
					else if (args[i] == "--scene")
						scene = args[i + 1];
					else if (args[i] == "--platform")
						platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1], true);
					else
						throw new ArgumentException("unknown option " + args[i]);
				}
				// A bad script line or an unreadable file throws here and is reported like a bad
				// option, with the usage and exit code 2.
				if (input != null)
					script = Read(input);
			} catch (Exception e) {
				Console.Error.WriteLine(e.Message);
				Console.Error.WriteLine(Usage);
				return 2;
			}

			// The engine is reset, set to the platform and prefs file, and given every scene
			// before the first scene loads.
			Engine.Reset();
			Engine.platform = platform;
			Engine.OpenPrefs(prefs);
			Scenes.Register();
			Engine.LoadScene(scene);
			// Read sorts the script, so the last command's frame is the last frame run: a script
			// ending in "60 screen" runs 60 frames. With no script, or an empty one, DefaultFrames
			// run.
			int last = script.Count == 0 ? DefaultFrames : script[script.Count - 1].frame;
			bool stop = false;
			// Frames count from 1, so a command on frame 0 or below never runs. The loop also ends
			// after a quit command or when the game itself quits.
			for (int frame = 1; frame <= last && !stop && !Engine.quit; frame++) {
				List<Command> now = script.FindAll(delegate(Command c) { return c.frame == frame; });
				foreach (Command c in now) {
					if (c.verb == "key")
						Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), c.argument, true));
					else if (c.verb == "axis")
						Engine.SetAxis(c.argument.Split(' ')[0], float.Parse(c.argument.Split(' ')[1], CultureInfo.InvariantCulture));
					else if (c.verb == "click")
						Click(c.argument);
					else if (c.verb == "touch" || c.verb == "lift")
						Engine.Touch(new Vector2(float.Parse(c.argument.Split(' ')[0], CultureInfo.InvariantCulture), float.Parse(c.argument.Split(' ')[1], CultureInfo.InvariantCulture)), c.verb == "lift");
				}
				// Input commands act before the frame steps, while screen, where and quit act
				// after it, so they see what that frame made.
				Engine.Step();
				foreach (Command c in now) {
					if (c.verb == "screen")
						Screen();
					else if (c.verb == "where")
						Where(c.argument);
					else if (c.verb == "quit")
						stop = true;
				}
			}
			Engine.Shutdown();
			return 0;
		}

		// Lines such as "40 key Space": the frame, the command and its arguments.
		static List<Command> Read(string path)
		{
			List<Command> script = new List<Command>();
			foreach (string raw in File.ReadAllLines(path)) {
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
					continue;
				// A line splits into at most three parts, so the argument keeps its inner spaces:
				// "12 axis Horizontal 1" gives the argument "Horizontal 1".
				string[] parts = line.Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
				Command c = new Command();
				// A frame that is not a whole number makes int.Parse throw, which Main reports.
				c.frame = int.Parse(parts[0], CultureInfo.InvariantCulture);
				c.verb = parts.Length > 1 ? parts[1] : "";
				c.argument = parts.Length > 2 ? parts[2] : "";
				// Only the eight known verbs pass, and axis, touch and lift need exactly two
				// words. A line holding only a frame has an empty verb and fails.
				if (Array.IndexOf(new string[] { "key", "axis", "touch", "lift", "click", "screen", "where", "quit" }, c.verb) < 0 || (Array.IndexOf(new string[] { "axis", "touch", "lift" }, c.verb) >= 0 && c.argument.Split(' ').Length != 2))
					throw new FormatException("bad line in " + path + ": " + raw);
				script.Add(c);
			}
			script.Sort(delegate(Command a, Command b) { return a.frame.CompareTo(b.frame); });
			return script;
		}

		// A click on the named object: the mouse goes down, and the first object up its hierarchy that takes
		// clicks is selected and clicked, unless a canvas group blocks it.
		static void Click(string name)
		{
			GameObject go = GameObject.Find(name);
			// A canvas group that does not block raycasts, on the object or any parent, makes the
			// object unclickable.
			for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
				foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
					if (!g.blocksRaycasts)
						go = null;
			if (go == null) {
				Console.WriteLine("click: nothing named " + name + " can be clicked");
				return;
			}
			// The mouse button goes down even if no object up the hierarchy handles clicks; then
			// nothing is clicked and nothing is printed.
			Engine.PressKey(KeyCode.Mouse0);
			for (Transform t = go.transform; t != null; t = t.parent) {
				IPointerClickHandler[] handlers = t.GetComponents<IPointerClickHandler>();
				if (handlers.Length == 0)
					continue;
				Selectable selectable = t.GetComponent<Selectable>();
				// Only an interactable Selectable is selected, and only when an event system
				// exists.
				if (selectable != null && selectable.IsInteractable() && EventSystem.current != null)
					EventSystem.current.SetSelectedGameObject(t.gameObject);
				// Every click handler on that one object is called, and the walk stops there, so
				// handlers higher up are not reached.
				foreach (IPointerClickHandler h in handlers)
					h.OnPointerClick(new PointerEventData(EventSystem.current));
				return;
			}
		}

		// Where the active objects of that name stand in the world, the sprites they show, a camera's size, how far
		// they are turned.
		static void Where(string name)
		{
			List<string> places = new List<string>();
			// FindObjectsOfType returns active objects only, so inactive objects of that name are
			// not counted.
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
				if (t.name == name) {
					SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
					Camera camera = t.GetComponent<Camera>();
					places.Add(string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", t.position.x, t.position.y) + (sprite != null && sprite.sprite != null ? " " + sprite.sprite.name : "")
						+ (camera != null ? string.Format(CultureInfo.InvariantCulture, " size {0:0.##}", camera.orthographicSize) : "")
						+ (Math.Round(t.eulerAngles.z) % 360 != 0 ? string.Format(CultureInfo.InvariantCulture, " turned {0:0}", t.eulerAngles.z) : ""));
				}
			// With no match this prints a count of 0 and no places.
			Console.WriteLine("where " + name + ": " + places.Count + (places.Count > 0 ? " at " + string.Join(", ", places.ToArray()) : ""));
		}

		// Under a canvas group faded out or a canvas turned off, nothing shows.
		static bool Faded(Transform t)
		{
			for (; t != null; t = t.parent) {
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				Canvas canvas = t.GetComponent<Canvas>();
				// && binds before ||, so the object is hidden by either a canvas group at alpha 0
				// or a disabled canvas, on the object or any parent.
				if (group != null && group.alpha == 0f || canvas != null && !canvas.enabled)
					return true;
			}
			return false;
		}

		// What the screen shows: the active texts by object name, the toggles that are on, the images shown, what
		// plays, the selection.
		static void Screen()
		{
			Console.WriteLine("-- screen: " + Application.loadedLevelName + ", frame " + Engine.frame);
			foreach (Text t in UnityEngine.Object.FindObjectsOfType(typeof(Text)))
				if (t.enabled && t.text.Length > 0 && !Faded(t.transform))
					Console.WriteLine("text " + t.name + ": " + t.text.Replace("\n", " / "));
			foreach (Toggle t in UnityEngine.Object.FindObjectsOfType(typeof(Toggle)))
				if (t.isOn)
					Console.WriteLine("toggle on: " + t.name);
			// Images use the same fading test as texts; toggles and audio are listed without it.
			foreach (Image i in UnityEngine.Object.FindObjectsOfType(typeof(Image)))
				if (i.enabled && !Faded(i.transform))
					Console.WriteLine("image on: " + i.name);
			foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)))
				if (a.isPlaying)
					Console.WriteLine("playing " + a.name + ": " + a.clip.name);
			EventSystem events = EventSystem.current;
			if (events != null && events.currentSelectedGameObject != null)
				Console.WriteLine("selected: " + events.currentSelectedGameObject.name);
		}
	}
}

// Stand-in for the TeamUtility.IO input manager plug-in: named buttons and axes read from the engine stand-in's Input, remapped from PlayerPrefs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TeamUtility.IO
{
	public enum PlayerID
	{
		One
	}

	public class InputConfiguration
	{
		public string name;
	}

	public static class InputManager
	{
		// The default mapping. Our choice for the alternate inputs: AltInput1 is R or pad button 2,
		// AltInput2 is F or pad button 3; the triggers are 1 and 2, the keys the menu's tabs show. The
		// axes add their keys to the host's axis of the same name.
		const string DefaultConfiguration = "KeyboardAndMouse";

		class Binding
		{
			public KeyCode[] positive;
			public KeyCode[] negative;
		}

		class AxisSample
		{
			public int frame;
			public float previous;
			public float current;
		}

		static InputConfiguration playerOne = new InputConfiguration();
		static Dictionary<string, Binding> bindings = new Dictionary<string, Binding>();
		static Dictionary<string, AxisSample> samples = new Dictionary<string, AxisSample>();

		static InputManager()
		{
			SetDefaults();
		}

		static void SetDefaults()
		{
			playerOne.name = DefaultConfiguration;
			bindings.Clear();
			Bind("Submit", new KeyCode[] { KeyCode.Return, KeyCode.JoystickButton0 }, null);
			Bind("Cancel", new KeyCode[] { KeyCode.Escape, KeyCode.JoystickButton1 }, null);
			Bind("LeftBumper", new KeyCode[] { KeyCode.Q, KeyCode.JoystickButton4 }, null);
			Bind("RightBumper", new KeyCode[] { KeyCode.E, KeyCode.JoystickButton5 }, null);
			Bind("AltInput1", new KeyCode[] { KeyCode.R, KeyCode.JoystickButton2 }, null);
			Bind("AltInput2", new KeyCode[] { KeyCode.F, KeyCode.JoystickButton3 }, null);
			Bind("Horizontal", new KeyCode[] { KeyCode.RightArrow, KeyCode.D }, new KeyCode[] { KeyCode.LeftArrow, KeyCode.A });
			Bind("Vertical", new KeyCode[] { KeyCode.UpArrow, KeyCode.W }, new KeyCode[] { KeyCode.DownArrow, KeyCode.S });
			Bind("LeftTrigger", new KeyCode[] { KeyCode.Alpha1 }, null);
			Bind("RightTrigger", new KeyCode[] { KeyCode.Alpha2 }, null);
		}

		static void Bind(string name, KeyCode[] positive, KeyCode[] negative)
		{
			Binding b = new Binding();
			b.positive = positive;
			b.negative = negative == null ? new KeyCode[0] : negative;
			bindings[name] = b;
		}

		public static InputConfiguration PlayerOneConfiguration { get { return playerOne; } }

		public static bool GetButtonDown(string buttonName)
		{
			Binding b = Find(buttonName);
			if (b == null)
				return false;
			foreach (KeyCode key in b.positive)
				if (Input.GetKeyDown(key))
					return true;
			return false;
		}

		// Only player one has a configuration.
		public static bool GetButtonDown(string buttonName, PlayerID playerID)
		{
			return playerID == PlayerID.One && GetButtonDown(buttonName);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Input.GetKeyDown(key);
		}

		public static float GetAxis(string axisName)
		{
			return GetAxisRaw(axisName);
		}

		public static float GetAxisRaw(string axisName)
		{
			AxisSample s = Sample(axisName);
			return s == null ? 0f : s.current;
		}

		// The axis's value on the frame it leaves zero, else zero.
		public static float GetAxisDownRaw(string axisName)
		{
			AxisSample s = Sample(axisName);
			return s != null && s.previous == 0f ? s.current : 0f;
		}

		// The value is read once a frame; the one before is the last frame's reading.
		static AxisSample Sample(string axisName)
		{
			Binding b = Find(axisName);
			if (b == null)
				return null;
			AxisSample s;
			if (!samples.TryGetValue(axisName, out s)) {
				s = new AxisSample();
				s.frame = Engine.frame;
				s.current = Read(axisName, b);
				samples[axisName] = s;
			} else if (s.frame != Engine.frame) {
				s.frame = Engine.frame;
				s.previous = s.current;
				s.current = Read(axisName, b);
			}
			return s;
		}

		static float Read(string axisName, Binding b)
		{
			float value = Input.GetAxisRaw(axisName);
			foreach (KeyCode key in b.positive)
				if (Input.GetKey(key)) {
					value += 1f;
					break;
				}
			foreach (KeyCode key in b.negative)
				if (Input.GetKey(key)) {
					value -= 1f;
					break;
				}
			return Mathf.Clamp(value, -1f, 1f);
		}

		static Binding Find(string name)
		{
			Binding b;
			if (bindings.TryGetValue(name, out b))
				return b;
			Debug.LogError("Input '" + name + "' is not defined in the input manager");
			return null;
		}

		// The saved mapping, over the defaults: "InputManager.Configuration" holds player one's
		// configuration name, "InputManager.<name>" the comma-joined KeyCode names of a button (or of
		// an axis's positive side), "InputManager.<name>.Negative" those of an axis's negative side.
		internal static void LoadFromPlayerPrefs()
		{
			SetDefaults();
			samples.Clear();
			if (PlayerPrefs.HasKey("InputManager.Configuration"))
				playerOne.name = PlayerPrefs.GetString("InputManager.Configuration");
			foreach (KeyValuePair<string, Binding> pair in bindings) {
				string key = "InputManager." + pair.Key;
				if (PlayerPrefs.HasKey(key))
					pair.Value.positive = ParseKeys(PlayerPrefs.GetString(key));
				if (PlayerPrefs.HasKey(key + ".Negative"))
					pair.Value.negative = ParseKeys(PlayerPrefs.GetString(key + ".Negative"));
			}
		}

		static KeyCode[] ParseKeys(string text)
		{
			List<KeyCode> keys = new List<KeyCode>();
			foreach (string part in text.Split(',')) {
				KeyCode key;
				if (Enum.TryParse<KeyCode>(part.Trim(), out key))
					keys.Add(key);
				else if (part.Trim().Length > 0)
					Debug.LogWarning("Unknown key '" + part.Trim() + "' in the saved input mapping");
			}
			return keys.ToArray();
		}
	}
}

namespace TeamUtility.IO.Examples
{
	public static class MyRebindInput
	{
		public static void PlayerPrefsLoad()
		{
			InputManager.LoadFromPlayerPrefs();
		}
	}
}

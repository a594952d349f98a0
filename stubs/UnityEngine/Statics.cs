// Stand-in for the Unity engine: time, application, log, input, resources and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static float m_Time;
		internal static float m_DeltaTime;
		internal static float m_UnscaledTime;
		internal static float m_UnscaledDeltaTime;
		internal static float m_FixedTime;
		internal static bool inFixedStep;
		static float m_TimeScale = 1f;
		static float m_FixedDeltaTime = 0.02f;

		internal static void Reset()
		{
			m_Time = m_DeltaTime = m_UnscaledTime = m_UnscaledDeltaTime = m_FixedTime = 0f;
			m_TimeScale = 1f;
			inFixedStep = false;
		}

		public static float time { get { return inFixedStep ? m_FixedTime : m_Time; } }
		public static float deltaTime { get { return inFixedStep ? m_FixedDeltaTime : m_DeltaTime; } }
		/// <summary>
		/// Unity smooths this over recent frames; here it is deltaTime itself.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledTime { get { return m_UnscaledTime; } }
		public static float unscaledDeltaTime { get { return m_UnscaledDeltaTime; } }
		/// <summary>
		/// Unity reads the real clock here, which advances even within a frame; this stub gives the
		/// same value as unscaledTime.
		/// </summary>
		public static float realtimeSinceStartup { get { return m_UnscaledTime; } }

		public static float fixedDeltaTime
		{
			get { return m_FixedDeltaTime; }
			set { m_FixedDeltaTime = value; }
		}

		public static float timeScale
		{
			get { return m_TimeScale; }
			set { m_TimeScale = Math.Max(0f, value); }
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		OSXPlayer,
		WindowsPlayer,
		WindowsEditor,
		IPhonePlayer,
		Android,
		LinuxPlayer,
		PS4,
		XboxOne
	}

	public static class Application
	{
		static int m_TargetFrameRate = -1;

		public static RuntimePlatform platform { get { return Engine.platform; } }
		public static bool isEditor { get { return platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor; } }
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static bool isConsolePlatform { get { return platform == RuntimePlatform.PS4 || platform == RuntimePlatform.XboxOne; } }
		public static bool isLoadingLevel { get { return Engine.pendingScene != null; } }
		public static int loadedLevel { get { return Engine.sceneNames.IndexOf(Engine.sceneName); } }
		public static string loadedLevelName { get { return Engine.sceneName; } }

		public static int targetFrameRate
		{
			get { return m_TargetFrameRate; }
			set { m_TargetFrameRate = value; }
		}

		public static void LoadLevel(string name)
		{
			Engine.RequestScene(name);
		}

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Engine.sceneNames.Count)
				Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
			else
				Engine.RequestScene(Engine.sceneNames[index]);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.RequestScene(name);
			AsyncOperation op = new AsyncOperation();
			op.frame = Engine.frame;
			return op;
		}

		public static void Quit()
		{
			Engine.quit = true;
		}
	}

	public static class QualitySettings
	{
		static int m_AntiAliasing;

		public static int antiAliasing
		{
			get { return m_AntiAliasing; }
			set { m_AntiAliasing = value; }
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}

		/// <summary>
		/// Draws nothing here, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
		{
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return Engine.LoadResource(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			return Engine.LoadResource(path, systemTypeInstance);
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Engine.LoadResource(path, typeof(T));
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			return Array.ConvertAll(Engine.LoadAllResources(path, typeof(T)), delegate(Object o) { return (T)o; });
		}

		/// <summary>
		/// Frees nothing here, unlike Unity, which unloads the assets that nothing references any
		/// more.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.frame = Engine.frame;
			return op;
		}
	}

	public enum KeyCode
	{
		None,
		Backspace,
		Tab,
		Return,
		Escape,
		Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow,
		DownArrow,
		RightArrow,
		LeftArrow,
		LeftShift,
		Mouse0,
		JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
		JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// A screen of the camera's 16:9.
	public static class Screen
	{
		/// <summary>
		/// These are fixed here, while Unity reports the size of the actual window or screen.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> released = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		internal static void Reset()
		{
			held.Clear();
			pressed.Clear();
			released.Clear();
			axes.Clear();
			touching.Clear();
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }

		public static float GetAxisRaw(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		/// <summary>
		/// Unity smooths keyboard and button axes toward their target by each axis's sensitivity
		/// and gravity; here GetAxis gives the raw value.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			return GetAxisRaw(axisName);
		}

		internal static List<Touch> touching = new List<Touch>();

		// One finger at most, from the host's script.
		public static Touch[] touches { get { return touching.ToArray(); } }
		public static int touchCount { get { return touching.Count; } }

		public static bool GetMouseButtonDown(int button)
		{
			// Only button 0 is known here, while Unity also answers for 1 and 2, the right and
			// middle buttons.
			return button == 0 && pressed.Contains(KeyCode.Mouse0);
		}

		public static void ResetInputAxes()
		{
			Reset();
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.RequestScene(sceneName);
		}
	}
}

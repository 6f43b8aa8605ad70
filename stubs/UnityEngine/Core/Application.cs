// Stand-in for UnityEngine.Application (scene loading by name, OpenURL logged), Screen, SystemInfo,
// LayerMask and UnityEngine.Debug (writes to the host's log).
using System;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Application
	{
		public static void LoadLevel(string name) { Scenes.Queue(name, false); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return Scenes.Queue(levelName, false); }
		public static void LoadLevelAdditive(string name) { Scenes.Queue(name, true); }
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) { return Scenes.Queue(levelName, true); }
		public static string loadedLevelName { get { return Scenes.s_loaded; } }

		/// <summary>
		/// Unlike Unity, no browser or handler is opened: the URL is only added to
		/// Engine.OpenedURLs and logged.
		/// </summary>
		public static void OpenURL(string url)
		{
			Engine.OpenedURLs.Add(url);
			Engine.Log("Application.OpenURL: " + url);
		}
		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
				return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
			}
		}
		/// <summary>
		/// Always true in this stub, unlike Unity, where it is false in the editor outside play
		/// mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		/// <summary>
		/// A fixed 320 here, whereas Unity reports the device's value, or 0 when it is unknown.
		/// </summary>
		public static float dpi { get { return 320f; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Headless"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static bool supportsShadows { get { return false; } }
	}

	public struct LayerMask
	{
		static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "NGUI", "NGUI_OVERLAY" };
		public int value;
		public static int NameToLayer(string layerName) { return Array.IndexOf(s_names, layerName); }
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Engine.Log("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		/// <summary>
		/// Only logs in this stub; in Unity it pauses the editor.
		/// </summary>
		public static void Break() { Engine.Log("Debug.Break"); }
	}
}

// The host's hook into the engine stand-in. This is NOT a Unity API: it is how host/ (and the tests) run
// frames, build the boot objects, load scenes and feed input, in place of the Unity player.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Engine
	{
		static string s_root;
		static bool s_rootSet;

		/// <summary>Folder Resources.Load reads: env UNITY_RESOURCES, else the first folder named "Resources"
		/// found walking up from the current directory, else from AppContext.BaseDirectory.</summary>
		public static string ResourcesRoot
		{
			get
			{
				if (!s_rootSet)
				{
					s_rootSet = true;
					s_root = Environment.GetEnvironmentVariable("UNITY_RESOURCES");
					if (string.IsNullOrEmpty(s_root)) s_root = FindUp(Directory.GetCurrentDirectory()) ?? FindUp(AppContext.BaseDirectory);
				}
				return s_root;
			}
			set { s_root = value; s_rootSet = true; Resources.Reset(); }
		}
		static string FindUp(string dir)
		{
			for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
			{
				string r = Path.Combine(d.FullName, "Resources");
				if (Directory.Exists(r)) return r;
			}
			return null;
		}

		/// <summary>Every log line: UnityEngine.Debug, OpenURL, exceptions caught in messages.</summary>
		public static Action<string> Log = Console.WriteLine;

		/// <summary>One frame: Start of new behaviours, Update, coroutines, LateUpdate, OnGUI, end-of-frame
		/// destroys and pending scene loads, then Time advances by 1/30 s.</summary>
		public static void RunFrame()
		{
			Runtime.RunFrame();
			Input.EndFrame();
		}

		/// <summary>A root object built through the loader (fields filled), components added in order, woken as Unity would.</summary>
		public static GameObject CreateBootObject(string name, params Type[] components) { return Loader.Build(name, components, false); }
		/// <summary>The same, with what the scene's inspector held set on each component before it wakes.</summary>
		public static GameObject CreateBootObject(string name, Action<Component> beforeAwake, params Type[] components) { return Loader.Build(name, components, false, beforeAwake); }
		public static T CreateBootObject<T>(string name) where T : Component { return CreateBootObject(name, typeof(T)).GetComponent<T>(); }

		/// <summary>What a loaded scene's inspector held: set on each component of the scene before it wakes.</summary>
		public static Action<Component> SceneBeforeAwake;

		/// <summary>What a prefab held, for a placeholder prefab that Resources.Load builds: called with the path
		/// and the new object (an asset, not woken), so the host can add the components and children it carried.</summary>
		public static Action<string, GameObject> OnPlaceholder;

		/// <summary>What Application.LoadLevel does, at once.</summary>
		public static void LoadScene(string name) { Scenes.Load(name, false); }

		public static IEnumerable<GameObject> Roots { get { return Runtime.Roots(); } }

		/// <summary>In the next OnGUI pass the nth button (from 1) showing that text answers as clicked.</summary>
		public static void SetGuiClick(string text, int nth = 1) { GUI.s_click = text; GUI.s_clickNth = nth; }
		/// <summary>Presses (with that mouse button; touches are 0) or releases the button held.</summary>
		public static void SetMouse(float x, float y, bool down, int button = 0) { Input.s_mouse = new Vector3(x, y, 0f); Input.s_down = down; if (down) Input.s_button = button; }
		public static void SetKey(KeyCode k, bool down) { if (down) Input.s_keys.Add(k); else Input.s_keys.Remove(k); }

		public static List<string> OpenedURLs { get; } = new List<string>();

		/// <summary>Extra to the agreed hook: names of the clips AudioSources were told to play, in order.</summary>
		public static List<string> PlayedClips { get; } = new List<string>();
		/// <summary>Extra to the agreed hook: what the last OnGUI pass drew ("button Text", "label Text", "toggle Text").</summary>
		public static IList<string> GuiTexts { get { return GUI.LastPass; } }

		/// <summary>For tests: destroys every object, clears scenes, resets Time, frame count, Input and the Random seed.</summary>
		public static void Reset()
		{
			Runtime.Reset();
			Scenes.Reset();
			Resources.Reset();
			Time.Reset();
			Input.Reset();
			GUI.s_click = null;
			OpenedURLs.Clear();
			PlayedClips.Clear();
			Random.seed = 0;
		}
	}
}

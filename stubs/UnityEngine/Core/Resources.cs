// Stand-in for UnityEngine.Resources, TextAsset, ScriptableObject, WWW and AssetBundle.
// Resources.Load reads Engine.ResourcesRoot/<path>.<any extension>; art that has no file (a GameObject,
// texture or clip) is a blank placeholder named after the path's last part, and a placeholder GameObject
// whose name is a component class carries that class (built by the loader, see Loader.cs), plus what the
// host's Engine.OnPlaceholder adds for that path (what the prefab carried). A TextAsset
// with no file is null, so the game's own null checks stay in force.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
		static readonly string[] s_audio = { ".wav", ".ogg", ".mp3", ".aif", ".aiff" };
		static readonly string[] s_image = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + "|" + path;
			if (s_cache.TryGetValue(key, out Object hit) && hit != null) return hit;
			string file = FindFile(path);
			Object r = file != null ? FromFile(file, systemTypeInstance) : null;
			if (r == null) r = Placeholder(path, systemTypeInstance);
			s_cache[key] = r;
			return r;
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> list = new List<Object>();
			string dir = FindDir(path);
			if (dir != null)
			{
				string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string f in files)
				{
					if (f.EndsWith(".meta", StringComparison.Ordinal)) continue;
					Object o = FromFile(f, systemTypeInstance);
					if (o != null && systemTypeInstance.IsInstanceOfType(o)) list.Add(o);
				}
			}
			Array a = Array.CreateInstance(systemTypeInstance, list.Count);
			for (int i = 0; i < list.Count; i++) a.SetValue(list[i], i);
			return (Object[])a;
		}

		/// <summary>
		/// Returns an operation that is already finished and frees nothing, unlike Unity, which
		/// unloads unreferenced assets.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_done = true, m_progress = 1f }; }

		/// <summary>The folder at that path under the root; as in Unity, letter case does not matter.</summary>
		static string FindDir(string path)
		{
			string dir = Engine.ResourcesRoot;
			if (dir == null || !Directory.Exists(dir)) return null;
			foreach (string part in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string next = Path.Combine(dir, part);
				if (!Directory.Exists(next))
				{
					next = Array.Find(Directory.GetDirectories(dir), d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase));
					if (next == null) return null;
				}
				dir = next;
			}
			return dir;
		}
		static string FindFile(string path)
		{
			int slash = path.LastIndexOf('/');
			string dir = FindDir(slash < 0 ? "" : path.Substring(0, slash)), name = path.Substring(slash + 1);
			if (dir == null || name.Length == 0) return null;
			string[] files = Directory.GetFiles(dir);
			Array.Sort(files, StringComparer.Ordinal);
			string loose = null;
			foreach (string f in files)
			{
				if (Path.GetExtension(f) == ".meta") continue;
				string n = Path.GetFileNameWithoutExtension(f);
				if (n == name) return f;
				if (loose == null && string.Equals(n, name, StringComparison.OrdinalIgnoreCase)) loose = f;
			}
			return loose;
		}

		static Object FromFile(string file, Type type)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant(), name = Path.GetFileNameWithoutExtension(file);
			bool audio = Array.IndexOf(s_audio, ext) >= 0, image = Array.IndexOf(s_image, ext) >= 0;
			// The clip only gets the file's name; the audio file itself is not read.
			if (audio && type.IsAssignableFrom(typeof(AudioClip))) return new AudioClip { name = name };
			if (image && type.IsAssignableFrom(typeof(Texture2D))) return Texture2D.FromFile(name, file);
			// Any file that is neither audio nor image becomes a TextAsset, whatever its
			// extension, while Unity imports only its text-asset extensions this way.
			if (!audio && !image && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(File.ReadAllBytes(file)) { name = name };
			return null;
		}

		static Object Placeholder(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(Object) || type == typeof(GameObject))
			{
				Type game = Loader.FindComponentType(name);
				return Prefab(path, name, game != null ? new[] { game } : Type.EmptyTypes);
			}
			if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
				return Prefab(path, name, new[] { type }).GetComponent(type);
			if (type.IsAssignableFrom(typeof(Texture2D))) return new Texture2D(2, 2) { name = name };
			if (type == typeof(AudioClip)) return new AudioClip { name = name };
			if (type == typeof(Material)) return new Material((Shader)null) { name = name };
			if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract) { Object so = ScriptableObject.CreateInstance(type); so.name = name; return so; }
			return null;
		}

		static GameObject Prefab(string path, string name, Type[] components)
		{
			GameObject go = Loader.Build(name, components, true);
			if (Engine.OnPlaceholder != null) Loader.AsAsset(() => Engine.OnPlaceholder(path, go));
			return go;
		}

		internal static void Reset() { s_cache.Clear(); }
	}

	public class TextAsset : Object
	{
		readonly byte[] m_bytes;
		public TextAsset() : this(new byte[0]) { }
		internal TextAsset(byte[] bytes) { m_bytes = bytes; }
		public byte[] bytes { get { return m_bytes; } }
		public string text
		{
			get
			{
				string s = Encoding.UTF8.GetString(m_bytes);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}
		public override string ToString() { return text; }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	/// <summary>Only local files are read (no network); a bundle's contents are not decoded, so its mainAsset is null.</summary>
	public class WWW
	{
		readonly byte[] m_bytes;
		public WWW(string url)
		{
			this.url = url;
			string file = url.StartsWith("file://", StringComparison.Ordinal) ? url.Substring(7) : null;
			if (file != null && File.Exists(file)) m_bytes = File.ReadAllBytes(file);
			else error = file == null ? "no network in the headless run" : "Couldn't open file " + file;
		}
		public string url { get; private set; }
		/// <summary>
		/// Always true, because the local file is read in the constructor; in Unity a download
		/// completes over later frames.
		/// </summary>
		public bool isDone { get { return true; } }
		public string error { get; private set; }
		public AssetBundle assetBundle { get { return m_bytes == null ? null : new AssetBundle(); } }
	}

	public class AssetBundle : Object
	{
		public Object mainAsset { get { return null; } }
		/// <summary>
		/// The argument is ignored and the bundle is only marked destroyed; Unity, given true, also
		/// unloads the objects loaded from it.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { m_destroyed = true; }
	}
}

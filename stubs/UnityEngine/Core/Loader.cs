// Stands in for the scene and prefab files, which are not part of the project.
// For an object the loader builds (a scene root, a host boot object, a placeholder prefab that carries
// the game class of its name) each null serialized field (public or [SerializeField]) of its game
// components is wired the way the inspector would have: a field whose type is a component gets a child
// object named after the field carrying a new component of that type; a game class already made in the
// same root is reused instead (this stops loops, and makes each game class once per root), while engine
// and library components (labels, sprites, cameras, ...) get one child per field. A GameObject field gets
// an empty child of that name; null arrays, lists and strings become empty and [Serializable] classes are
// created, as Unity's deserializer does; numbers keep the field's own initialiser; abstract field types
// stay null. A field whose name says it holds a prefab ("...Prefab...") gets a placeholder prefab of that
// name instead, outside the scene (not woken, not found), as a prefab asset is. The game components it adds
// are filled the same way. "Game" means the assembly of the first
// component the object is built with; library components (NGUI, ...) are not filled.
// Not used for AddComponent or new GameObject called by the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Loader
	{
		static Dictionary<string, Type> s_types;
		static int s_assemblyCount;

		/// <summary>The Component subclass of that name in any loaded assembly (a MonoBehaviour is preferred), or null.</summary>
		internal static Type FindComponentType(string name)
		{
			Assembly[] all = AppDomain.CurrentDomain.GetAssemblies();
			if (s_types == null)
			{
				Assembly entry = Assembly.GetEntryAssembly();
				if (entry != null)
					foreach (AssemblyName n in entry.GetReferencedAssemblies())
						try { Assembly.Load(n); } catch (Exception) { }
				all = AppDomain.CurrentDomain.GetAssemblies();
			}
			if (s_types == null || s_assemblyCount != all.Length)
			{
				s_types = new Dictionary<string, Type>();
				s_assemblyCount = all.Length;
				foreach (Assembly a in all)
				{
					Type[] types;
					try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
					foreach (Type t in types)
						if (t != null && !t.IsAbstract && !t.IsGenericTypeDefinition && typeof(Component).IsAssignableFrom(t))
							if (!s_types.TryGetValue(t.Name, out Type old) || (t.Namespace == null && old.Namespace != null))
								s_types[t.Name] = t;
				}
			}
			return s_types.TryGetValue(name, out Type r) ? r : null;
		}

		/// <summary>Builds a root object carrying the components, with its fields filled, then wakes it as Unity would.</summary>
		internal static GameObject Build(string name, Type[] components, bool asset, Action<Component> beforeAwake = null)
		{
			bool was = GameObject.s_buildingAsset;
			GameObject.s_buildingAsset = asset;
			GameObject go;
			try
			{
				go = new GameObject(name);
				go.m_activeSelf = false;
				List<Component> reuse = new List<Component>();
				foreach (Type t in components) reuse.Add(go.AddComponent(t));
				foreach (Component c in go.m_components.ToArray()) if (!reuse.Contains(c)) reuse.Add(c);
				Assembly game = components.Length > 0 ? components[0].Assembly : null;
				foreach (Component c in reuse.ToArray()) if (c.GetType().Assembly == game) Fill(c, reuse, game);
				if (beforeAwake != null) foreach (Component c in reuse.ToArray()) beforeAwake(c);
				go.m_activeSelf = true;
			}
			finally { GameObject.s_buildingAsset = was; }
			if (go.activeInHierarchy) Runtime.Activate(go);
			return go;
		}

		/// <summary>Runs the action with new objects made as parts of an asset (not registered, not woken).</summary>
		internal static void AsAsset(Action action)
		{
			bool was = GameObject.s_buildingAsset;
			GameObject.s_buildingAsset = true;
			try { action(); }
			finally { GameObject.s_buildingAsset = was; }
		}

		static void Fill(Component c, List<Component> reuse, Assembly game)
		{
			foreach (FieldInfo f in Cloner.Fields(c.GetType()))
			{
				Type ft = f.FieldType;
				object v = f.GetValue(c);
				if (typeof(Object).IsAssignableFrom(ft))
				{
					if ((Object)v != null || ft.IsAbstract) continue;
					if (!typeof(Component).IsAssignableFrom(ft) && ft != typeof(GameObject) || ft == typeof(Component) || ft == typeof(Behaviour) || ft == typeof(MonoBehaviour)) continue;
					if (f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0)
					{
						GameObject asset = Build(f.Name, ft == typeof(GameObject) || ft == typeof(Transform) ? Type.EmptyTypes : new[] { ft }, true);
						f.SetValue(c, ft == typeof(GameObject) ? (object)asset : asset.GetComponent(ft));
						continue;
					}
					if (ft == typeof(GameObject)) { f.SetValue(c, Child(c, f.Name)); continue; }
					Component found = ft.Assembly == game ? reuse.Find(x => ft.IsInstanceOfType(x)) : null;
					if (found == null)
					{
						GameObject child = Child(c, f.Name);
						found = ft == typeof(Transform) ? child.transform : child.AddComponent(ft);
						foreach (Component added in child.m_components.ToArray())
							if (added.GetType().Assembly == game) { reuse.Add(added); Fill(added, reuse, game); }
					}
					f.SetValue(c, found);
				}
				else if (v == null) f.SetValue(c, Blank(ft, 0));
			}
		}

		static GameObject Child(Component owner, string name)
		{
			GameObject child = new GameObject(name);
			child.transform.m_parent = owner.transform;
			owner.transform.m_children.Add(child.transform);
			return child;
		}

		/// <summary>What Unity's deserializer puts in a null non-object field: empty array/list/string, a new [Serializable] class.</summary>
		internal static object Blank(Type ft, int depth)
		{
			if (ft == typeof(string)) return "";
			if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
			if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
			if (depth < 4 && ft.IsClass && !ft.IsAbstract && !ft.IsGenericType && ft.IsDefined(typeof(SerializableAttribute), false) && ft.GetConstructor(Type.EmptyTypes) != null)
			{
				object o = Activator.CreateInstance(ft);
				foreach (FieldInfo f in Cloner.Fields(ft))
					if (f.GetValue(o) == null && !typeof(Object).IsAssignableFrom(f.FieldType)) f.SetValue(o, Blank(f.FieldType, depth + 1));
				return o;
			}
			return null;
		}
	}

	internal static class Scenes
	{
		internal static string s_loaded = "";
		static readonly List<KeyValuePair<AsyncOperation, string>> s_pending = new List<KeyValuePair<AsyncOperation, string>>();

		internal static AsyncOperation Queue(string name, bool additive)
		{
			AsyncOperation op = new AsyncOperation { m_additive = additive };
			s_pending.Add(new KeyValuePair<AsyncOperation, string>(op, name));
			return op;
		}
		internal static void ProcessPending()
		{
			while (s_pending.Count > 0)
			{
				AsyncOperation op = s_pending[0].Key;
				if (!op.allowSceneActivation) { op.m_progress = 0.9f; break; }
				string name = s_pending[0].Value;
				s_pending.RemoveAt(0);
				Load(name, op.m_additive);
				op.m_progress = 1f;
				op.m_done = true;
			}
		}
		internal static void Load(string name, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject root in Runtime.Roots()) if (!root.m_keep) Runtime.DestroyNow(root);
				s_loaded = name;
			}
			Type t = Loader.FindComponentType(name);
			Loader.Build(name, t != null && typeof(MonoBehaviour).IsAssignableFrom(t) ? new[] { t } : Type.EmptyTypes, false, Engine.SceneBeforeAwake);
		}
		internal static void Reset() { s_pending.Clear(); s_loaded = ""; }
	}
}

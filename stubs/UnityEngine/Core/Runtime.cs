// Stand-in for Unity's player loop: the object registry, lifecycle messages sent by reflection
// (private and inherited methods too), coroutines, end-of-frame destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Runtime
	{
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();

		internal static void Register(GameObject go) { s_objects.Add(go); }
		internal static void Register(MonoBehaviour mb) { s_behaviours.Add(mb); }
		internal static IEnumerable<GameObject> AllObjects() { return s_objects.ToArray(); }
		internal static IEnumerable<GameObject> Roots()
		{
			foreach (GameObject go in s_objects.ToArray()) if (!go.m_destroyed && go.transform.m_parent == null) yield return go;
		}
		internal static IEnumerable<Component> ActiveComponents(Type type)
		{
			foreach (GameObject go in s_objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components.ToArray())
						if (!c.m_destroyed && type.IsInstanceOfType(c)) yield return c;
		}

		// ---- messages ----
		static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();
		/// <summary>Methods of that name with at most one parameter, most derived first, private and inherited ones too.</summary>
		static MethodInfo[] Find(Type type, string name)
		{
			if (s_methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name != name || m.IsAbstract || m.ContainsGenericParameters || m.GetParameters().Length > 1) continue;
					MethodInfo b = m.GetBaseDefinition();
					if (!list.Exists(x => x.GetBaseDefinition() == b)) list.Add(m);
				}
			return s_methods[(type, name)] = list.Count > 0 ? list.ToArray() : null;
		}
		internal static bool HasMessage(MonoBehaviour mb, string name) { return Find(mb.GetType(), name) != null; }

		/// <summary>Calls the method of that name on the behaviour (with the argument when given and taken);
		/// exceptions are logged and the run goes on, as in Unity.</summary>
		internal static bool Invoke(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
		{
			MethodInfo[] ms = Find(mb.GetType(), name);
			if (ms == null) return false;
			MethodInfo m = null;
			foreach (MethodInfo c in ms)
			{
				ParameterInfo[] ps = c.GetParameters();
				bool fits = withArg && arg != null ? ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(arg) : ps.Length == 0;
				if (fits) { m = c; break; }
			}
			m = m ?? ms[0];
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				args = new[] { arg != null || !pt.IsValueType ? arg : Activator.CreateInstance(pt) };
			}
			try
			{
				object r = m.Invoke(mb, args);
				// Any message whose method returns an IEnumerator is run here as a coroutine,
				// including Update, LateUpdate and OnGUI, whereas Unity starts such a coroutine
				// for Start but not for those per-frame messages.
				if (r is IEnumerator e) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex) { LogException(ex.InnerException, mb, name); }
			catch (ArgumentException ex) { LogException(ex, mb, name); }
			return true;
		}
		internal static void LogException(Exception ex, Object context, string where)
		{
			Engine.Log("Exception in " + (context != null ? context.GetType().Name + "." : "") + where + ": " + ex);
		}

		// ---- activation ----
		internal static void WakeComponent(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.m_destroyed) return;
			if (!mb.m_awoken) { mb.m_awoken = true; Invoke(mb, "Awake"); }
			if (mb.enabled && !mb.m_onEnabled && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.m_onEnabled = true;
				Invoke(mb, "OnEnable");
			}
		}
		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
				if (go.activeInHierarchy) WakeComponent(c);
			foreach (Transform t in go.transform.m_children.ToArray())
				if (t.gameObject.m_activeSelf && go.activeInHierarchy) Activate(t.gameObject);
		}
		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
				if (c is MonoBehaviour mb)
				{
					foreach (Coroutine co in mb.m_coroutines) co.m_done = true;
					if (mb.m_onEnabled) { mb.m_onEnabled = false; Invoke(mb, "OnDisable"); }
				}
			foreach (Transform t in go.transform.m_children.ToArray())
				if (t.gameObject.m_activeSelf) Deactivate(t.gameObject);
		}
		internal static void ReparentDone(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was && !now) Deactivate(go);
			else if (!was && now) Activate(go);
		}
		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.m_destroyed || mb.gameObject == null || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabled) WakeComponent(mb);
			else if (mb.m_onEnabled) { mb.m_onEnabled = false; Invoke(mb, "OnDisable"); }
		}

		// ---- destroy ----
		internal static void QueueDestroy(Object obj, float t)
		{
			if (obj == null) return;
			s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				go.transform.m_parent?.m_children.Remove(go.transform);
				go.transform.m_parent = null;
				DestroyTree(go);
			}
			else if (obj is Transform) Engine.Log("Error: Destroying the transform component is not allowed (" + obj.name + ").");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb) EndBehaviour(mb);
				c.gameObject?.m_components.Remove(c);
				c.m_destroyed = true;
			}
			else obj.m_destroyed = true;
		}
		static void EndBehaviour(MonoBehaviour mb)
		{
			foreach (Coroutine co in mb.m_coroutines) co.m_done = true;
			if (mb.m_onEnabled) { mb.m_onEnabled = false; Invoke(mb, "OnDisable"); }
			if (mb.m_awoken && !mb.m_destroyed) Invoke(mb, "OnDestroy");
			s_behaviours.Remove(mb);
		}
		static void DestroyTree(GameObject go)
		{
			if (go.m_destroyed) return;
			foreach (Component c in go.m_components.ToArray())
			{
				if (c is MonoBehaviour mb) EndBehaviour(mb);
				c.m_destroyed = true;
			}
			foreach (Transform t in go.transform.m_children.ToArray()) DestroyTree(t.gameObject);
			go.m_destroyed = true;
			s_objects.Remove(go);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!mb.gameObject.activeInHierarchy)
			{
				Engine.Log("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_routine = routine, m_owner = mb };
			mb.m_coroutines.Add(c);
			s_coroutines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c)
		{
			c.m_frame = Time.frameCount;
			try
			{
				if (!c.m_routine.MoveNext()) { c.m_done = true; return; }
			}
			catch (Exception ex) { c.m_done = true; LogException(ex, c.m_owner, "coroutine"); return; }
			c.m_wait = c.m_routine.Current;
			if (c.m_wait is WaitForSeconds w) c.m_until = Time.time + w.m_seconds;
			else if (c.m_wait is IEnumerator nested) c.m_wait = StartCoroutine(c.m_owner, nested);
		}
		static bool Ready(Coroutine c)
		{
			object w = c.m_wait;
			if (w is WaitForSeconds) return Time.time >= c.m_until;
			if (w is Coroutine n) return n.m_done;
			if (w is AsyncOperation op) return op.isDone;
			if (w is WWW www) return www.isDone;
			// Any value not matched above, null included, counts as ready, and since Step runs at
			// most once per frame number, every yield resumes in a later frame; unlike Unity,
			// nothing here resumes at the end of the same frame.
			return true;
		}
		static void RunCoroutines()
		{
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.m_done) continue;
				if (c.m_owner == null || !c.m_owner.gameObject.activeInHierarchy) { c.m_done = true; continue; }
				if (c.m_frame != Time.frameCount && Ready(c)) Step(c);
			}
			s_coroutines.RemoveAll(c => c.m_done);
			foreach (MonoBehaviour mb in s_behaviours) mb.m_coroutines.RemoveAll(c => c.m_done);
		}

		// ---- frame ----
		static bool Live(MonoBehaviour mb) { return !mb.m_destroyed && mb.m_onEnabled && mb.enabled && mb.gameObject.activeInHierarchy; }
		static bool Send(string message)
		{
			bool any = false;
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (Live(mb) && mb.m_started && HasMessage(mb, message)) { any = true; Invoke(mb, message); }
			return any;
		}
		internal static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in s_behaviours.ToArray())
					if (!mb.m_started && Live(mb)) { mb.m_started = true; any = true; Invoke(mb, "Start"); }
				if (!any) break;
			}
		}
		/// <summary>
		/// This frame sends no FixedUpdate and runs no physics step, both of which Unity runs
		/// before Update, and OnGUI goes out only once, whereas Unity sends it once for each GUI
		/// event in a frame.
		/// </summary>
		internal static void RunFrame()
		{
			RunStarts();
			Send("Update");
			RunCoroutines();
			Animation.TickAll(Time.deltaTime);
			Send("LateUpdate");
			GUI.BeginPass();
			GUI.EndPass(Send("OnGUI"));
			EndOfFrame();
			Time.Advance();
		}
		internal static void EndOfFrame()
		{
			for (int i = 0; i < s_destroys.Count; i++)
			{
				if (s_destroys[i].Value > Time.time + 0.0001f) continue;
				Object o = s_destroys[i].Key;
				s_destroys.RemoveAt(i--);
				DestroyNow(o);
			}
			Scenes.ProcessPending();
		}

		internal static void Reset()
		{
			foreach (GameObject go in Roots()) DestroyNow(go);
			s_objects.Clear();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_destroys.Clear();
		}
	}
}

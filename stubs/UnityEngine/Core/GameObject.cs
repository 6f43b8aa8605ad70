// Stand-in for UnityEngine.GameObject: a Transform plus a list of components, active state, lookup by name and type.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_keep, m_asset;
		[ThreadStatic] internal static bool s_buildingAsset;
		Transform m_transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_asset = s_buildingAsset;
			if (!m_asset) Runtime.Register(this);
			m_transform = (Transform)AddComponentRaw(typeof(Transform));
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any int is kept here, while Unity accepts only layers 0 to 31 and reports an error
		/// otherwise.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent)
					if (!t.gameObject.m_activeSelf) return false;
				return !m_destroyed && !m_asset;
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool was = activeInHierarchy;
			if (was) Runtime.Deactivate(this);
			m_activeSelf = value;
			if (!was && activeInHierarchy) Runtime.Activate(this);
		}

		// raw add (no messages); the component sees its gameObject from its constructor on
		internal Component AddComponentRaw(Type t)
		{
			GameObject prev = Component.s_owner;
			Component.s_owner = this;
			try
			{
				Component c = (Component)Activator.CreateInstance(t, true);
				c.m_gameObject = this;
				m_components.Add(c);
				if (c is MonoBehaviour mb && !m_asset) Runtime.Register(mb);
				return c;
			}
			catch (System.Reflection.TargetInvocationException e) { throw e.InnerException; }
			finally { Component.s_owner = prev; }
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && GetComponent(req) == null) AddComponent(req);
			if (componentType == typeof(Transform)) return m_transform;
			Component c = AddComponentRaw(componentType);
			if (activeInHierarchy) Runtime.WakeComponent(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T GetComponentInChildren<T>()
		{
			Array a = Collect(typeof(T), true, false);
			return a.Length > 0 ? (T)a.GetValue(0) : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return (T[])Collect(typeof(T), true, includeInactive); }

		/// <summary>An array of the asked type (an interface too) of the matching components.</summary>
		Array Collect(Type type, bool children, bool includeInactive)
		{
			List<Component> list = new List<Component>();
			CollectInto(list, type, children, includeInactive);
			Array a = Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++) a.SetValue(list[i], i);
			return a;
		}
		void CollectInto(List<Component> list, Type type, bool children, bool includeInactive)
		{
			if (children && !includeInactive && !activeInHierarchy) return;
			foreach (Component c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) list.Add(c);
			if (!children) return;
			foreach (Transform t in m_transform.m_children.ToArray()) t.gameObject.CollectInto(list, type, true, includeInactive);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			foreach (Component c in m_components.ToArray())
				if (c is MonoBehaviour mb && !mb.m_destroyed) found |= Runtime.Invoke(mb, methodName, value, true);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Engine.Log("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
			foreach (Transform t in m_transform.m_children.ToArray()) t.gameObject.BroadcastMessage(methodName, parameter, options);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Runtime.AllObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject go in Runtime.AllObjects())
					if (go.transform.parent == null && go.name == parts[0] && go.activeInHierarchy)
					{
						Transform t = go.transform.Find(parts[1]);
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
			}
			return null;
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}

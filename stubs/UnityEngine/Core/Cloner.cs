// Stand-in for Instantiate: deep-copies a GameObject hierarchy and its components' serialized fields
// (public or [SerializeField], not [NonSerialized]); references into the copied hierarchy point into the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();
		static readonly MethodInfo s_memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		/// <summary>Fields a copy carries: serialized ones for game types; for the engine's own types every field but the object bookkeeping.</summary>
		internal static FieldInfo[] Fields(Type type)
		{
			if (s_fields.TryGetValue(type, out FieldInfo[] r)) return r;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (engine ? !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType) : IsSerialized(f)) list.Add(f);
			}
			return s_fields[type] = list.ToArray();
		}

		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				// Any Object that is not a GameObject or a component is copied memberwise, so its
				// reference-type fields stay shared with the original; Unity copies the serialized
				// data into the new object instead.
				Object copy = (Object)s_memberwise.Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(src, null, map);
			foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
				if (p.Key is Component c && !(c is Transform)) CopyFields(c, p.Value, map, 0);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = pos ?? src.transform.position;
			root.transform.localRotation = rot ?? src.transform.rotation;
			root.m_activeSelf = src.m_activeSelf;
			if (root.activeInHierarchy) Runtime.Activate(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name);
			go.m_activeSelf = parent != null && src.m_activeSelf;
			go.layer = src.layer;
			Transform t = go.transform, st = src.transform;
			if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			map[src] = go;
			map[st] = t;
			foreach (Component c in src.m_components)
				if (!(c is Transform) && !c.m_destroyed)
				{
					Component copy = go.AddComponentRaw(c.GetType());
					if (c is Behaviour b) ((Behaviour)copy).m_enabled = b.m_enabled;
					map[c] = copy;
				}
			foreach (Transform child in st.m_children) CloneTree(child.gameObject, t, map);
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in Fields(src.GetType()))
				f.SetValue(dst, CloneValue(f.GetValue(src), map, depth));
		}

		internal static object CloneValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out object mapped)) return mapped;
			if (v is Object) return v;
			Type t = v.GetType();
			if (depth > 8) return v;
			if (v is Array a)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) nl.Add(CloneValue(e, map, depth + 1));
				return nl;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType)
			{
				object copy = s_memberwise.Invoke(v, null);
				// Recording the copy makes a second reference to the same object reuse this copy,
				// so shared references stay shared in the clone; Unity's serializer copies each
				// such reference as a separate object.
				map[v] = copy;
				CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			// An instance of a class without [Serializable] in a serialized field is handed to the
			// clone by reference; Unity does not serialize such a field, so its clone would keep
			// the value its constructor gives.
			return v;
		}
	}
}

// Stand-in for the NGUI plug-in's EventDelegate: a method on a MonoBehaviour, found by name, or a plain callback.
// Written from how the game calls it (UIPartsBase.SetupUIButton, UITweener.SetOnFinished); it is not NGUI's code.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	/// <summary>One argument: the object itself, or its field or property named <see cref="field"/> when it has one.</summary>
	[Serializable]
	public class Parameter
	{
		public Object obj;
		public string field;

		public Parameter(Object obj, string field) { this.obj = obj; this.field = field; }

		public object value
		{
			get
			{
				if (obj == null || string.IsNullOrEmpty(this.field)) return obj;
				const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				FieldInfo fi = obj.GetType().GetField(this.field, all);
				if (fi != null) return fi.GetValue(obj);
				PropertyInfo pi = obj.GetType().GetProperty(this.field, all);
				if (pi != null && pi.GetIndexParameters().Length == 0) return pi.GetValue(obj);
				return obj;
			}
		}
	}

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[SerializeField] Parameter[] mParameters = new Parameter[0];
	Callback mCallback;
	MethodInfo mMethod;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
		mMethod = FindMethod();
		if (mMethod != null) mParameters = new Parameter[mMethod.GetParameters().Length];
	}

	public EventDelegate(Callback call) { mCallback = call; }

	/// <summary>The arguments, one per parameter of the method.</summary>
	public Parameter[] parameters { get { return mParameters; } }

	/// <summary>Looks the method up on the target's class and its bases, private ones too.</summary>
	MethodInfo FindMethod()
	{
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return null;
		const BindingFlags own = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(own))
				if (m.Name == mMethodName) return m;
		return null;
	}

	/// <summary>Calls the callback, or the method with the parameters' values. False when there is nothing to call.</summary>
	public bool Execute()
	{
		if (mCallback != null) { mCallback(); return true; }
		if (mTarget == null) return false;
		if (mMethod == null) mMethod = FindMethod();
		if (mMethod == null) return false;
		int n = mMethod.GetParameters().Length;
		object[] args = new object[n];
		for (int i = 0; i < n && i < mParameters.Length; i++)
			args[i] = mParameters[i] != null ? mParameters[i].value : null;
		mMethod.Invoke(mTarget, args);
		return true;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		if (list != null && ev != null && !list.Contains(ev)) list.Add(ev);
	}

	/// <summary>Replaces the list's delegates with this one.</summary>
	public static void Set(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null) return;
		list.Clear();
		Add(list, ev);
	}

	/// <summary>Runs every delegate of the list; one added or removed by a delegate itself does not change this run.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate ev in list.ToArray()) ev.Execute();
	}
}

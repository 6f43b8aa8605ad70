// Stand-in for the NGUI plug-in's UICamera: the place where clicks enter the UI, written from how the game uses it.
// The host delivers a click with UICamera.Click(button GameObject), a drag with UICamera.Drag(object, delta).
// Switching every UICamera off (as APIManager does through UICameraObtavex during a server call) drops clicks.
using System;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	/// <summary>The Camera on the same object (a UICamera always has one).</summary>
	public Camera cachedCamera
	{
		get
		{
			Camera cam = GetComponent<Camera>();
			if (cam == null) cam = gameObject.AddComponent<Camera>();
			return cam;
		}
	}

	/// <summary>
	/// Clicks go: sends it OnClick (a UIButton on it then runs its onClick). Nothing happens and false is returned
	/// when no UICamera is enabled on an active object, or go is missing, inactive, or has a disabled collider.
	/// </summary>
	public static bool Click(GameObject go)
	{
		if (!CanTouch(go)) return false;
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}

	/// <summary>
	/// A finger pressed on go, moved by delta (screen pixels) and lifted: go gets OnPress(true), OnDrag(delta) and
	/// OnPress(false), and no OnClick, as for a touch that moved. False, and nothing sent, where Click would fail.
	/// </summary>
	public static bool Drag(GameObject go, Vector2 delta)
	{
		if (!CanTouch(go)) return false;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		return true;
	}

	static bool CanTouch(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		if (!Array.Exists(FindObjectsOfType<UICamera>(), c => c.enabled)) return false;
		Collider col = go.GetComponent<Collider>();
		return col == null || col.enabled;
	}
}

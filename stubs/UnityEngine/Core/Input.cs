// Stand-in for UnityEngine.Input: polls the mouse/touch and key state that the host last set (see Engine).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static Vector3 s_mouse;
		internal static bool s_down, s_wasDown;
		/// <summary>The mouse button the press is made with (0 left, 1 right); touches are button 0.</summary>
		internal static int s_button;
		internal static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return s_mouse; } }
		public static bool GetMouseButton(int button) { return button == s_button && s_down; }
		public static bool GetMouseButtonDown(int button) { return button == s_button && s_down && !s_wasDown; }
		public static bool GetMouseButtonUp(int button) { return button == s_button && !s_down && s_wasDown; }
		public static int touchCount { get { return s_down && s_button == 0 ? 1 : 0; } }
		public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }

		internal static void EndFrame()
		{
			s_wasDown = s_down;
		}
		internal static void Reset()
		{
			s_mouse = new Vector3(0f, 0f, 0f);
			s_down = s_wasDown = false;
			s_button = 0;
			s_keys.Clear();
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Mouse0 = 323, Mouse1, Mouse2
	}
}

// Stand-in for Unity's immediate-mode GUI (used only by the debug viewers): nothing is drawn; the n-th button
// with the text the host set (Engine.SetGuiClick) answers as clicked in the next OnGUI pass, and the texts
// drawn in the last pass are kept (Engine.GuiTexts) for the host to print. Sliders keep their value.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		internal static string s_click;
		internal static int s_clickNth, s_seen;
		static List<string> s_drawn = new List<string>(), s_last = new List<string>();

		internal static void BeginPass() { s_drawn = new List<string>(); s_seen = 0; }
		internal static void EndPass(bool anyone)
		{
			if (!anyone) return;
			s_last = s_drawn;
			s_click = null;
		}
		internal static IList<string> LastPass { get { return s_last; } }

		internal static bool Clicked(string text, string kind)
		{
			s_drawn.Add(kind + " " + text);
			return text != null && text == s_click && ++s_seen == s_clickNth;
		}
		internal static void Drawn(string kind, string text) { s_drawn.Add(kind + " " + text); }

		public static GUISkin skin { get; set; } = new GUISkin();
		public static void Label(Rect position, string text) { Drawn("label", text); }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Clicked(text, "button"); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Drawn("label", text); }
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return value; }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
	}

	public sealed class GUILayoutOption { }

	public class GUISkin : Object
	{
		public GUIStyle label { get; set; } = new GUIStyle();
		public GUIStyle button { get; set; } = new GUIStyle();
	}

	public class GUIStyle
	{
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { fontSize = other.fontSize; }
		/// <summary>0 means the default font size (13).</summary>
		public int fontSize { get; set; }
		public float lineHeight { get { return (int)((fontSize > 0 ? fontSize : 13) * 1.2f + 0.5f); } }
	}
}

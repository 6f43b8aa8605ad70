using UnityEngine;

/// <summary>
/// デバッグ画面用のGUIStyle。
/// Copies of the skin's label and button styles, made on first use and sized to the real font
/// size of the current screen on every call. Call only from OnGUI, where GUI.skin is set.
/// </summary>
public static class DBGFont
{
	private static GUIStyle	s_cLabelStyle	= null;
	private static GUIStyle	s_cButtonStyle	= null;

	public static GUIStyle EasyGetLabelStyle()
	{
		if( s_cLabelStyle == null )
		{
			s_cLabelStyle = new GUIStyle( GUI.skin.label );
		}
		s_cLabelStyle.fontSize = UtilityManager.VirtualToRealFontSize();
		return s_cLabelStyle;
	}

	public static GUIStyle EasyGetButtonStyle()
	{
		if( s_cButtonStyle == null )
		{
			s_cButtonStyle = new GUIStyle( GUI.skin.button );
		}
		s_cButtonStyle.fontSize = UtilityManager.VirtualToRealFontSize();
		return s_cButtonStyle;
	}
}

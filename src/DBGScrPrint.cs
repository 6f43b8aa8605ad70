using System.Collections.Generic;

/// <summary>
/// 画面デバッグ表示。
/// Keeps the last text drawn at each screen position (x, y in pixels) in s_dicText; a later Draw
/// at the same position replaces it.
/// </summary>
public static class DBGScrPrint
{
	public static readonly Dictionary<(int x, int y), string>	s_dicText	= new Dictionary<(int x, int y), string>();

	public static void Draw( int x, int y, string text )
	{
		s_dicText[ ( x, y ) ] = text;
	}
}

using System.Collections.Generic;

/// <summary>
/// 画面エラーログ。
/// Keeps the error lines meant for the screen, oldest first, in s_lstText.
/// </summary>
public static class DBGScrLog
{
	public static readonly List<string>	s_lstText	= new List<string>();

	public static void DrawError( string text )
	{
		s_lstText.Add( text );
	}
}

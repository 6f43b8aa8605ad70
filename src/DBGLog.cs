/// <summary>
/// デバッグログ。
/// Writes the game's log lines through UnityEngine.Debug (the project's own global Debug class
/// drops them). A format with no arguments is written as is, so braces in a message are kept.
/// </summary>
public static class DBGLog
{
	/// <summary>
	/// エラーの分類。行の先頭に付く
	/// </summary>
	public enum ECATEGORY
	{
		eUI,
		eGAME,
	}

	public static void Print( string format, params object[] args )
	{
		UnityEngine.Debug.Log( Format( format, args ) );
	}

	public static void Warning( string format, params object[] args )
	{
		UnityEngine.Debug.LogWarning( Format( format, args ) );
	}

	public static void Error( string format, params object[] args )
	{
		UnityEngine.Debug.LogError( Format( format, args ) );
	}

	public static void Error( ECATEGORY eCategory, string format, params object[] args )
	{
		UnityEngine.Debug.LogError( "[" + eCategory + "] " + Format( format, args ) );
	}

	private static string Format( string format, object[] args )
	{
		if( args == null || args.Length == 0 )
		{
			return format;
		}
		return string.Format( format, args );
	}
}

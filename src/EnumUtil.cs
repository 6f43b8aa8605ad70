using System;

/// <summary>
/// enum ユーティリティ
/// </summary>
public static class EnumUtil
{
	/// <summary>
	/// Whether value is the value of a named member of enumType, whatever its underlying type.
	/// </summary>
	public static bool IsDefinedValue( Type enumType, int value )
	{
		return Enum.IsDefined( enumType, Enum.ToObject( enumType, value ) );
	}
}

/*
 * Attaches a display string to a field, such as an enum member, fixed when the attribute is
 * constructed.
 */
using System;

/// <summary>
/// enum メンバーに付ける表示文字列
/// </summary>
[AttributeUsage( AttributeTargets.Field )]
public class StringValueAttribute : Attribute
{
	private readonly string	m_Value;

	public StringValueAttribute( string value )
	{
		m_Value = value;
	}
}

/// <summary>
/// byte配列のビットフラグ操作。
/// Flag n is bit (n % 8), counted from the lowest bit, of byte (n / 8).
/// </summary>
public static class BitFlagUtil
{
	public static bool Get( byte[] flags, int index )
	{
		return ( flags[ index >> 3 ] & ( 1 << ( index & 7 ) ) ) != 0;
	}

	public static void Set( byte[] flags, int index, bool bFlag )
	{
		if( bFlag )
		{
			flags[ index >> 3 ] |= (byte)( 1 << ( index & 7 ) );
		}
		else
		{
			flags[ index >> 3 ] &= (byte)~( 1 << ( index & 7 ) );
		}
	}
}

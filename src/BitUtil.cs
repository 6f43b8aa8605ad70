/// <summary>
/// int のビット操作。bits is a mask, e.g. 1 << n.
/// </summary>
public static class BitUtil
{
	public static int Set( int value, int bits )
	{
		return value | bits;
	}

	public static int Clear( int value, int bits )
	{
		return value & ~bits;
	}
}

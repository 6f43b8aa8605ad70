/// <summary>
/// 屋台カスタマイズユーザデータ (us_stall_custom_tbl, ID は "stall_custom")
/// どれもBitFlagUtilで読み書きするビットフラグ (インデックスは屋台/色/屋台武器のID)
/// </summary>
public class StallCustomUsrd : KiiUsrd
{
	/// <summary>
	/// 保有フラグ (種類/ペイント)
	/// </summary>
	public byte[]		stallTypeFlags		= new byte[ ( LimitDefine.STALL_TYPE_MAX + 7 ) / 8 ];
	public byte[]		stallPaintFlags		= new byte[ ( LimitDefine.STALL_PAINT_MAX + 7 ) / 8 ];

	/// <summary>
	/// 解除度（出現フラグ） (種類/ペイント/武器)
	/// </summary>
	public byte[]		unlockStallType		= new byte[ ( LimitDefine.STALL_TYPE_MAX + 7 ) / 8 ];
	public byte[]		unlockStallPaint	= new byte[ ( LimitDefine.STALL_PAINT_MAX + 7 ) / 8 ];
	public byte[]		unlockStallWeapon	= new byte[ ( LimitDefine.STALL_WEAPON_MAX + 7 ) / 8 ];
}

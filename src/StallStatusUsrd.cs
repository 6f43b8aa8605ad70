/// <summary>
/// 屋台状態ユーザデータ (us_stall_status_tbl, ID は "stall_status")
/// 初期値は最初から持っている屋台と色、最初の屋台武器を前後に装備した状態
/// </summary>
public class StallStatusUsrd : KiiUsrd
{
	/// <summary>
	/// 装備中の屋台の種類 (SushiStallData.ID)
	/// </summary>
	public int			stallType		= (int)CommonDefine.DEFAULT_OWNED_STALL_PATRS[0];

	/// <summary>
	/// 装備中の塗装色
	/// </summary>
	public int			stallPaint		= CommonDefine.DEFAULT_OWNED_STALL_COLOR[0];

	/// <summary>
	/// 体力強化段階 (0～LimitDefine.STALL_ENHANCE_MAX)
	/// </summary>
	public int			plusLife;

	/// <summary>
	/// 装備中の屋台武器のStallWeaponUsrd.ID [0]前方 [1]後方
	/// </summary>
	public string[]		stallWeapon		= new string[]{
		KiiDefine.OI_PREFIX_STALL_WEAPON + (int)CommonDefine.DEFAULT_EQUIP_STALL_WEAPON,
		KiiDefine.OI_PREFIX_STALL_WEAPON + (int)CommonDefine.DEFAULT_EQUIP_STALL_WEAPON,
	};
}

/// <summary>
/// 屋台武器ユーザデータ (us_stall_weapon_tbl, ID は "sw_" + 屋台武器マスタID)
/// </summary>
public class StallWeaponUsrd : KiiUsrd
{
	/// <summary>
	/// 屋台武器マスタID (SushiStallWeaponData.ID)
	/// </summary>
	public int			stallWeaponID;

	/// <summary>
	/// 強化段階 (0～19)
	/// </summary>
	public int			plusDamage;
}

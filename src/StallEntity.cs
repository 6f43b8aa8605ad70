/// <summary>
/// 屋台の実行時データ (GameParamUtil.GetStallEntity で作る)
/// </summary>
public class StallEntity
{
	public StallStatusUsrd			m_cStallStatusUsrd;

	/// <summary>
	/// 体力 (強化段階から計算)
	/// </summary>
	public int						m_nLife;

	/// <summary>
	/// 装備中の屋台武器 [0]前方 [1]後方
	/// </summary>
	public StallWeaponEntity[]		m_cStallWeapon;
}

/// <summary>
/// 屋台武器の実行時データ (StallWeaponUsrd と屋台武器マスタ)
/// </summary>
public class StallWeaponEntity
{
	public StallWeaponUsrd			m_cStallWeaponUsrd;

	/// <summary>
	/// 屋台武器マスタ (見つからなければnull)
	/// </summary>
	public SushiStallWeaponData		m_cSushiStallWeaponData;

	/// <summary>
	/// 攻撃力 (強化段階から計算)
	/// </summary>
	public int						m_nAttack;
}

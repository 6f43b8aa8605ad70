/// <summary>
/// 所持している寿司屋台武器
/// </summary>
public class StoreSushiStallWeapon
{
	public int	m_nID;		// 武器ID
	public int	m_nLevel;	// 強化レベル
}

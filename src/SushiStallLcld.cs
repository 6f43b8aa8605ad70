/// <summary>
/// バトル中の寿司屋台の状態。
/// m_cGetFood is the packed list of food on the stall, m_nGetFoodNum kinds long; its slots are
/// made by GameParam.InitSushiStall.
/// </summary>
public class SushiStallLcld
{
	public int			m_nLife;				// 体力
	public int			m_nLifeMax;				// 最大体力
	public int			m_nSeatNum;				// 席数
	public int			m_nFuel;				// 燃料
	public int			m_nCustomize;			// カスタマイズ
	public bool			m_bDamageInfo;			// ダメージ演出済みか

	public int			m_nGetFoodNum;			// 食材の種類数
	public ActionFood[]	m_cGetFood		= new ActionFood[ 512 ];
}

/// <summary>
/// 報酬1件 (チャレンジ報酬・惑星クリア報酬)
/// </summary>
public class RewardData
{
	/// <summary>
	/// 報酬の理由と、そのID (チャレンジのユニークID / 惑星ID)
	/// </summary>
	public EREWARD_REASON			m_eReason;
	public int						m_nID;

	/// <summary>
	/// 報酬の種類と個数
	/// </summary>
	public EGIFT_TYPE				m_eType;
	public int						m_nNum;

	/// <summary>
	/// 無償ポイントの時の PaidPointPresentID
	/// </summary>
	public int						m_nPresentID;

	/// <summary>
	/// ウエポンボールの時のウエポンボール
	/// </summary>
	public WeaponBallEntity			m_cWeaponBall;
}

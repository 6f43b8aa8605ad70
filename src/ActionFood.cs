/// <summary>
/// 獲得した食材1種類分。
/// An ID of 0 marks an empty slot.
/// </summary>
public class ActionFood
{
	public int	m_nID;			// 食材ID
	public int	m_nNum;			// 個数
	public bool	m_bBossDrop;	// ボスのドロップか
}

/// <summary>
/// 売った寿司1種類分の集計
/// </summary>
public class ResultSellFood
{
	public int	m_nID;		// 食材ID
	public int	m_nNum;		// 売った数
}

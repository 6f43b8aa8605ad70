/// <summary>
/// 倒した生き物1種類分の集計。
/// m_nNum is the total; the m_nKill* counters split it by who or what made the kill.
/// </summary>
public class ResultKillChara
{
	public int	m_nID;					// 生き物のID
	public int	m_nNum;					// 倒された数
	public int	m_nKillPlayer;			// プレイヤーが倒した数
	public int	m_nKillNPC;				// NPCが倒した数
	public int	m_nKillSuishiStall;		// 寿司屋台が倒した数
	public int	m_nKillObject;			// オブジェクトが倒した数
	public int	m_nKillFall;			// 落下で倒れた数
}

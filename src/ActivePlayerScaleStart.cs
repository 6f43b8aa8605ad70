/// <summary>
/// 開始条件付きの成長倍率。
/// m_nStartID is one of CharaSkillDefine.SKLGRW_START_IF_*; CharaData.GetSkillScaleStartValue
/// applies m_fValue while the condition against m_fStartVal holds.
/// </summary>
public class ActivePlayerScaleStart
{
	public int		m_nStartID;		// 開始条件
	public float	m_fValue;		// 倍率
	public float	m_fStartVal;	// 開始条件の値
}

using UnityEngine;
/// <summary>
/// 敵ユニットの状態
/// </summary>
public struct CharaCondition
{
	/// <summary>
	/// Reset from s_sInit: no effect (0, as EasyPlayEffect answers when none plays) and no action (-1).
	/// </summary>
	public ConditionData	m_cConditionData;       // 状態データ
	public float			m_fTime;                // 効果時間
	public float			m_fDisTime;             // 効果切れるまでの時間
	/// <summary>
	/// A value of 0 means no effect is playing.
	/// </summary>
	public int				m_nEffectPlay;          // 再生中のエフェクト
	public int				m_nActionID;            // エフェクト制御用
	//ステートが終わるときにエフェクトを削除するため、IDも受け取る。

	public static CharaCondition s_sInit = new CharaCondition()
	{
		m_cConditionData = null,
		m_fTime = 0.0f,
		m_fDisTime = 0.0f,
		m_nEffectPlay = 0,
		m_nActionID = -1,
	};
}

/// <summary>
/// 状態異常テーブルのマスターデータ（Chara/Data/condition_db）.
/// </summary>
public class ConditionMstd
{
	public string			name;
	public string			version;
	public ConditionData[]	data;		// 状態異常（ID順）
}

/// <summary>
/// 状態異常テーブル.
/// </summary>
public class ConditionDB
{
	public ConditionMstd	m_cCondition;		// 読み込んだテーブル

	// テーブルデータ読み込み
	public bool LoadData( string strJson )
	{
		m_cCondition = JsonUtil.Deserialize<ConditionMstd>( strJson );
		if( m_cCondition == null ){ return false; }
		return true;
	}

	// 状態異常のデータを取り出す
	public ConditionData GetConditionData( int nConditionID )
	{
		if( m_cCondition != null && m_cCondition.data != null )
		{
			// Condition IDs are 1-based; ID 1 reads data[0], and 0 (no condition) or anything past
			// the end returns null.
			int	nIndex = nConditionID - 1;
			if( nIndex >= 0 && nIndex < m_cCondition.data.Length )
			{
				return m_cCondition.data[nIndex];
			}
		}
		return null;
	}
}

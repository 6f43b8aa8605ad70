/// <summary>
/// 経験値テーブルのマスターデータ（Chara/Data/level_up_db）.
/// </summary>
public class LevelUpMstd
{
	public string			name;
	public string			version;
	public LevelUpData[]	data;		// レベル1から順
}

/// <summary>
/// 経験値テーブルの1行.
/// </summary>
public class LevelUpData
{
	public int	Exp;		// このレベルを抜けるのに必要な累計経験値
}

/// <summary>
/// 経験値テーブル.
/// </summary>
public class LevelUpDB
{
	public LevelUpMstd	m_cLevelUp;		// 読み込んだテーブル

	// テーブルデータ読み込み
	public bool LoadData( string strJson )
	{
		m_cLevelUp = JsonUtil.Deserialize<LevelUpMstd>( strJson );
		if( m_cLevelUp == null ){ return false; }
		return true;
	}

	// 最大レベル（行の数）
	public int GetMaxLevel()
	{
		if( m_cLevelUp != null && m_cLevelUp.data != null )
		{
			return m_cLevelUp.data.Length;
		}
		return 0;
	}

	/// <summary>
	/// レベルを抜けるのに必要な累計経験値. 範囲外のレベル（0 など）は 0.
	/// </summary>
	public int GetExp( int nLevel )
	{
		// Level 1 reads data[0]. Level 0 gives 0, which the result screen uses as the start of
		// level 1.
		int	nIndex = nLevel - 1;
		if( nIndex >= 0 && nIndex < GetMaxLevel() )
		{
			return m_cLevelUp.data[nIndex].Exp;
		}
		return 0;
	}
}

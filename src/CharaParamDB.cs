/// <summary>
/// キャラクターパラメーターテーブルのマスターデータ（Chara/Data/chara_param_db）.
/// </summary>
public class CharaParamMstd
{
	public string			name;		// テーブル名
	public string			version;	// バージョン
	public CharaParamData[]	data;		// キャラクターパラメーター
}

/// <summary>
/// キャラクターパラメーターテーブル.
/// m_acFixCharaParam は CharaData.Setup が作るID順の配列.
/// </summary>
public class CharaParamDB
{
	public CharaParamMstd	m_cCharaParam;			// 読み込んだテーブル
	public CharaParamData[]	m_acFixCharaParam;		// IDで引ける配列

	// テーブルデータ読み込み
	public bool LoadData( string strJson )
	{
		m_cCharaParam = JsonUtil.Deserialize<CharaParamMstd>( strJson );
		if( m_cCharaParam == null ){ return false; }
		return true;
	}
}

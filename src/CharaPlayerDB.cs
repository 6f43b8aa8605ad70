/// <summary>
/// プレイヤーキャラクター情報テーブルのマスターデータ（Chara/Data/chara_player_db）.
/// </summary>
public class CharaPlayerMstd
{
	public string				name;		// テーブル名
	public string				version;	// バージョン
	public CharaPlayerData[]	data;		// プレイヤーキャラクター情報（プレイヤーID順）
}

/// <summary>
/// プレイヤーキャラクター情報テーブル.
/// </summary>
public class CharaPlayerDB
{
	public CharaPlayerMstd	m_cPlayerMstd;		// 読み込んだテーブル

	// テーブルデータ読み込み
	public bool LoadData( string strJson )
	{
		m_cPlayerMstd = JsonUtil.Deserialize<CharaPlayerMstd>( strJson );
		if( m_cPlayerMstd == null ){ return false; }
		return true;
	}

	// プレイヤーIDからプレイヤー情報を取得
	public CharaPlayerData GetPlayerData( int nPlayerID )
	{
		if( m_cPlayerMstd != null && m_cPlayerMstd.data != null )
		{
			// Player IDs are 1-based; ID 1 reads data[0], and 0 (not a player) or anything past
			// the end returns null.
			int	nIndex = nPlayerID - 1;
			if( nIndex >= 0 && nIndex < m_cPlayerMstd.data.Length )
			{
				return m_cPlayerMstd.data[nIndex];
			}
		}
		return null;
	}
}

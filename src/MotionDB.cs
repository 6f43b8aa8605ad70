/// <summary>
/// モーション情報テーブルのマスターデータ（Chara/Data/motion_db）.
/// </summary>
public class MotionMstd
{
	public string		name;
	public string		version;
	public MotionData[]	data;
}

/// <summary>
/// モーション情報テーブル.
/// </summary>
public class MotionDB
{
	public MotionMstd	m_cMotion;			// 読み込んだテーブル
	public MotionData[]	m_acFixMotion;		// IDで引ける配列

	// テーブルデータ読み込み
	public bool LoadData( string strJson )
	{
		m_cMotion = JsonUtil.Deserialize<MotionMstd>( strJson );
		if( m_cMotion == null ){ return false; }

		// The lookup array is as long as the highest ID plus one; IDs with no row stay null.
		int	nMax = 0;
		foreach( MotionData cData in m_cMotion.data )
		{
			if( nMax < cData.ID ){ nMax = cData.ID; }
		}
		m_acFixMotion = new MotionData[nMax + 1];
		foreach( MotionData cData in m_cMotion.data )
		{
			m_acFixMotion[cData.ID] = cData;
		}
		return true;
	}
}

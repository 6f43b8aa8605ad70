/*
 * Holds BGM master data, loaded once from a Resources text asset as JSON into the static m_cMstd.
 * Read loads the asset and passes its text to Deserial, which sets m_cMstd. A second Read returns
 * false while data is present. Until a successful load, GetInfoNum returns 0 and GetInfo returns a
 * shared empty entry.
 */
using System.Collections.Generic;

//==================================
// BGM管理用のマスタデータ
//==================================
public class SoundBGMListInfoMstd
{
	public string m_strResourcesFolder;			// Resources->BGM格納ディレクトリ
	public List<SoundBGMListInfo> m_lstInfo;	// BGM列挙情報
}

//==================================
// BGM1ツツの情報
//==================================
public class SoundBGMListInfo
{
	public int m_nID;				// ID
	public string m_strEventPath;	// バスト再生データの格納パス

	public int m_nBootID;			// 起動時のID
	public int m_nCondID;			// 仕切りのストーリーID
	public int m_nCondValue;		// 解放するクリアカウント
}

//==================================
// BGMのリストDB
//==================================
public static class SoundBGMListDB
{
	public static SoundBGMListInfoMstd	m_cMstd			= null;
	/// <summary>
	/// Returned by GetInfo before loading, so callers get a non-null entry whose fields are 0 or
	/// null.
	/// </summary>
	public static SoundBGMListInfo		m_cEmptyInfo	= new SoundBGMListInfo();

	//==============================================
	// デシリアルライズ
	//==============================================
	public static bool Deserial( string strJson )
	{
		// A null parse result leaves m_cMstd null, so Read can be called again.
		m_cMstd = JsonUtil.Deserialize<SoundBGMListInfoMstd>( strJson );
		if( m_cMstd == null )	return false;
		return true;
	}

	//==============================================
	// 読み込み
	//==============================================
	public static bool Read()
	{
		if( m_cMstd != null ) {
			DBGLog.Print( "[WARNING] SoundBGMListDB.Read() : Arleady Read...");
			return false;
		}

		bool bRes = false;

		//-> JSONデータの読み込み
		UnityEngine.TextAsset delDB = UnityEngine.Resources.Load( ResourcesDefine.SOUND_BGM_LIST_DB, typeof(UnityEngine.TextAsset) ) as UnityEngine.TextAsset;
		if( delDB == null ) {
			DBGLog.Error( "SoundBGMListDB.Read() : Error...");
			DBGScrLog.DrawError( "SoundBGMListDB is File not found...");
			return false;
		}

		// デシリアライズ
		bRes = Deserial( delDB.text );
		if( !bRes ) {
			DBGLog.Error( "SoundBGMListDB.Read() : Error...");
			DBGScrLog.DrawError( "SoundBGMListDB is File not found...");
			return false;
		}

		DBGLog.Print( "SoundBGMListDB.Read() : Success!");
		return bRes;
	}

	//==============================================
	// 項目数の取得
	//==============================================
	public static int GetInfoNum()
	{
		if( m_cMstd == null ) return 0;
		return m_cMstd.m_lstInfo.Count;
	}

	//==============================================
	// 情報の取得
	//==============================================
	public static SoundBGMListInfo GetInfo( int nID )
	{
		if( m_cMstd == null ) return m_cEmptyInfo;
		// nID is a position in m_lstInfo and is not compared with m_nID; valid values run from 0
		// to GetInfoNum() - 1.
		return m_cMstd.m_lstInfo[nID];
	}
}

/*
 * Loads the enemy collection table from a JSON text resource and stores each entry in an array
 * indexed by its m_CollectionID, so callers can look entries up by collection ID. Read loads the
 * resource once and passes its text to Deserial, which fills the shared static state. GetInfoNum
 * and GetInfo then read that state, and GetInfo returns a shared dummy entry for any ID outside
 * the array.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// JSON root of the enemy table; data holds one entry per enemy.
/// </summary>
public class CollectionEnemyInfoMstd
{
	public string						name;
	public string						version;
	public List<CollectionEnemyInfo>	data;
}

public class CollectionEnemyInfo
{
	public int						m_ID;
	public int						m_CollectionID;
	public int						m_CharaID;
	public string					m_OrgText;
	public string					m_InfoText;
	public string					m_IconPath;
	public int						m_OffsetX;
	public int						m_OffsetY;
	public int						m_OffsetZ;
	public int						m_RotateY;
	public int						m_Scale;
};

public static class CollectionEnemyDB
{
	/// <summary>
	/// Set by Deserial as soon as parsing succeeds, and checked by Read to tell whether a load has
	/// already happened.
	/// </summary>
	public static CollectionEnemyInfoMstd			m_cMstd		= null;
	/// <summary>
	/// Returned by GetInfo for out-of-range IDs, so callers get a default-filled object instead of
	/// an index error.
	/// </summary>
	public static CollectionEnemyInfo				m_cDummy	= new CollectionEnemyInfo();

	private static int								m_nInfoNum	= 0;
	public static CollectionEnemyInfo[]				m_cInfoList	= null;

	public static int	GetInfoNum( )
	{
		return m_nInfoNum;
	}

	/// <summary>
	/// Valid IDs run from 0 to m_nInfoNum - 1; a slot inside that range that no entry filled
	/// returns null.
	/// </summary>
	public static CollectionEnemyInfo	GetInfo( int nID )
	{
		if( nID < 0 || nID >= m_nInfoNum ){
			return m_cDummy;
		}
		return m_cInfoList[nID];
	}

	public static bool	Deserial( string strJson )
	{
		m_cMstd = JsonUtil.Deserialize<CollectionEnemyInfoMstd>(strJson);
		if (m_cMstd == null)
		{
			return false;
		}

		int nCount = m_cMstd.data.Count;

		// An empty list leaves m_nInfoNum at 0 and still counts as success, so every later GetInfo
		// call returns the dummy.
		if (nCount <= 0) {
			DBGLog.Print("[WARNING] CollectionEnemyDB.Deserial() . InfoNum = 0");
			return true;
		}

		List<CollectionEnemyInfo>	cDataList;
		int							nDataCont;
		int							nDataID;
		int							nMaxID;
		int							i;
		
		cDataList	= m_cMstd.data;
		nDataCont	= 0;
		nMaxID		= int.MinValue;
		nDataID		= 0;

		for( i = 0; i < nCount; ++i ){
			if( nMaxID < cDataList[i].m_CollectionID ){
				nMaxID = cDataList[i].m_CollectionID;
			}
		}
		//カウントは0から
		nMaxID++;

		// nMaxID is now the array length, one past the highest collection ID; for example, IDs 0,
		// 1 and 3 give 4 slots. If every ID is negative the length is 0 or less and loading fails,
		// even though m_cMstd is already set.
		if (nMaxID <= 0) {
			DBGLog.Error("[ERROR] CollectionEnemyDB.Deserial() : ID が 0 以下のものばかりです。");
			return false;
		}

		m_nInfoNum = nMaxID;
		m_cInfoList = new CollectionEnemyInfo[m_nInfoNum];

		for( i = 0; i < nCount; ++i ){
			nDataID = cDataList[i].m_CollectionID;
			// When a collection ID repeats, the first entry in list order keeps the slot and later
			// ones are only logged.
			if (m_cInfoList [nDataID] == null) {
				m_cInfoList [nDataID] = new CollectionEnemyInfo();
				if (m_cInfoList [nDataID] == null) {
					DBGLog.Error ("[ERROR] CollectionEnemyDB.Deserial() : new error...");
					return false;
				}
				
				// ここで MasterDBからのデータをコピー
				m_cInfoList[nDataID] = cDataList[i];
			} else {
				//ありえないはずの処理 すでにデータがあった
				DBGLog.Print("[ERROR] CollectionEnemyDB.Deserial() : 図鑑ID が重複しています。 [ID] " + nDataID );
				DBGScrLog.DrawError("[ERROR] CollectionEnemyDB.Deserial() : 図鑑ID が重複しています。 [ID] " + nDataID );
			}
		}
		//ここで [ID] 抜け などのエラーチェックを行う
		for( i = 0; i < m_nInfoNum; ++i ){
			// Gaps, such as slot 2 in the 0, 1, 3 example, stay null and are only reported;
			// Deserial still returns true.
			if( m_cInfoList[i] == null ){
				DBGLog.Print("[ERROR] CollectionEnemyDB.Deserial() : 図鑑ID に抜けがあります。 [ID] " + i );
				DBGScrLog.DrawError("[ERROR] CollectionEnemyDB.Deserial() : 図鑑ID に抜けがあります。 [ID] " + i );
			}
		}
		
	
		return true;
	}

	public static bool Read()
	{
		// A non-null m_cMstd means a parse already ran, even one whose Deserial returned false, so
		// a second call returns false without reloading.
		if( m_cMstd != null ){
			DBGLog.Print("[WARNING] CollectionEnemyDB.Read() : Arleady Read...");
			return false;
		}

		bool bResult;
		bResult = false;
		
		//コレクションはリソースフォルダから出すものだよ
		var bytes = UnityEngine.Resources.Load ("UI/Collection/collection_enemy_db", typeof(TextAsset)) as TextAsset;

		if (bytes == null) {
			DBGLog.Error ("CollectionEnemyDB.Read() : Error...");
			DBGScrLog.DrawError("CollectionEnemyDB is File not found...");
			return false;
		}

		bResult = Deserial ( bytes.text );

		if (!bResult) {
			DBGLog.Error ("CollectionEnemyDB.Read() : Error...");
			DBGScrLog.DrawError("CollectionEnemyDB is File not found...");
			return false;
		}

		DBGLog.Print ("CollectionEnemyDB.Read() : Success!");
		return bResult;
	}
};

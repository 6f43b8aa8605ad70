/*
 * Loads the event collection table from a JSON text resource and indexes its entries by m_ID
 * rather than by m_CollectionID. Read loads the resource once and passes the text to Deserial.
 * GetInfo looks entries up in the resulting array, while GetInfoNum reports the raw entry count of
 * the parsed list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionEventInfoMstd
{
	public string						name;
	public string						version;
	public List<CollectionEventInfo>	data;
}

public class CollectionEventInfo
{
	public int						m_ID;
	public int						m_CollectionID;
	public string					m_NameText;
	public int						m_EventID;
};

public static class CollectionEventDB
{
	public static CollectionEventInfoMstd			m_cMstd		= null;
	public static CollectionEventInfo				m_cDummy	= new CollectionEventInfo();

	private static int								m_nInfoNum	= 0;
	public static CollectionEventInfo[]				m_cInfoList	= null;

	/// <summary>
	/// Counts parsed entries, which can differ from the array length when IDs leave gaps.
	/// </summary>
	public static int	GetInfoNum( )
	{
		if (m_cMstd == null) {
			return 0;
		}
		return m_cMstd.data.Count;
	}

	public static CollectionEventInfo	GetInfo( int nID )
	{
		if (m_cMstd == null) {
			return m_cDummy;
		}
		// m_nInfoNum holds the highest ID rather than a count, so an nID equal to it is still in
		// range; slots for IDs missing from the data return null.
		if( nID < 0 || nID > m_nInfoNum ){
			return m_cDummy;
		}
		return m_cInfoList[nID];
	}

	public static bool	Deserial( string strJson )
	{
		m_cMstd = JsonUtil.Deserialize<CollectionEventInfoMstd>(strJson);
		if (m_cMstd == null)
		{
			return false;
		}

		int nCount = m_cMstd.data.Count;

		if (nCount > 0) {
			int nMaxID = 0;
			
			List<CollectionEventInfo>	cDataList;
			cDataList = m_cMstd.data;
			for( int i = 0; i < nCount; ++i ){
				if( nMaxID < cDataList[i].m_ID ){
					nMaxID = cDataList[i].m_ID;
				}
			}
			
			// The array gets one slot per ID from 0 up to the highest; for example, IDs 1, 2 and 5
			// give six slots, with 0, 3 and 4 left null.
			m_cInfoList = new CollectionEventInfo[nMaxID + 1];
			for( int i = 0; i < nCount; ++i ){
				// A repeated ID overwrites the earlier entry, so the last one in list order wins.
				m_cInfoList[cDataList[i].m_ID] = cDataList[i];
			}
			m_nInfoNum = nMaxID;
		}
	
		return true;
	}

	public static bool Read()
	{
		// m_cMstd is set by any successful parse, so this guard makes loading happen only once.
		if( m_cMstd != null ){
			DBGLog.Print("[WARNING] CollectionEventDB.Read() : Arleady Read...");
			return false;
		}

		bool bResult;
		bResult = false;
		
		//コレクションはリソースフォルダから出すものだよ
		var bytes = UnityEngine.Resources.Load ("UI/Collection/collection_event_db", typeof(TextAsset)) as TextAsset;

		if (bytes == null) {
			DBGLog.Error ("CollectionEventDB.Read() : Error...");
			DBGScrLog.DrawError("CollectionEventDB is File not found...");
			return false;
		}

		bResult = Deserial ( bytes.text );

		if (!bResult) {
			DBGLog.Error ("CollectionEventDB.Read() : Error...");
			DBGScrLog.DrawError("CollectionEventDB is File not found...");
			return false;
		}

		DBGLog.Print ("CollectionEventDB.Read() : Success!");
		return bResult;
	}
};

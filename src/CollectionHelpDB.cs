/*
 * Loads the help collection table from a JSON text resource into an array indexed by each entry's
 * m_ID. Read loads the resource once and feeds the text to Deserial. GetInfo then reads the array,
 * falling back to a shared dummy before loading or when the ID is out of range, and GetInfoNum
 * gives the raw entry count.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionHelpInfoMstd
{
	public string						name;
	public string						version;
	public List<CollectionHelpInfo>	data;
}

public class CollectionHelpInfo
{
	public int						m_ID;
	public int						m_CollectionID;
	public string					m_NameText;
	public int						m_HelpID;
};

public static class CollectionHelpDB
{
	public static CollectionHelpInfoMstd				m_cMstd		= null;
	public static CollectionHelpInfo					m_cDummy	= new CollectionHelpInfo();

	private static int									m_nInfoNum	= 0;
	public static CollectionHelpInfo[]					m_cInfoList	= null;

	public static int	GetInfoNum( )
	{
		if (m_cMstd == null) {
			return 0;
		}
		// This is the number of parsed entries, not the array length, which is the highest m_ID
		// plus one.
		return m_cMstd.data.Count;
	}

	public static CollectionHelpInfo	GetInfo( int nID )
	{
		if (m_cMstd == null) {
			return m_cDummy;
		}
		// The upper bound is inclusive because m_nInfoNum stores the highest ID; IDs inside the
		// range that no entry used return null.
		if( nID < 0 || nID > m_nInfoNum ){
			return m_cDummy;
		}
		return m_cInfoList[nID];
	}

	public static bool	Deserial( string strJson )
	{
		m_cMstd = JsonUtil.Deserialize<CollectionHelpInfoMstd>(strJson);
		if (m_cMstd == null)
		{
			return false;
		}

		int nCount = m_cMstd.data.Count;

		if (nCount > 0) {
			int nMaxID = 0;
			
			List<CollectionHelpInfo>	cDataList;
			cDataList = m_cMstd.data;
			for( int i = 0; i < nCount; ++i ){
				if( nMaxID < cDataList[i].m_ID ){
					nMaxID = cDataList[i].m_ID;
				}
			}
			
			// For example, IDs 0, 2 and 3 give a four-slot array with slot 1 left empty.
			m_cInfoList = new CollectionHelpInfo[nMaxID + 1];
			for( int i = 0; i < nCount; ++i ){
				// If an ID appears twice, the later entry replaces the earlier one.
				m_cInfoList[cDataList[i].m_ID] = cDataList[i];
			}
			m_nInfoNum = nMaxID;
		}
	
		return true;
	}

	public static bool Read()
	{
		// After any successful parse, later calls return false and keep the loaded data.
		if( m_cMstd != null ){
			DBGLog.Print("[WARNING] CollectionHelpDB.Read() : Arleady Read...");
			return false;
		}

		bool bResult;
		bResult = false;
		
		//コレクションはリソースフォルダから出すものだよ
		var bytes = UnityEngine.Resources.Load ("UI/Collection/collection_help_db", typeof(TextAsset)) as TextAsset;

		if (bytes == null) {
			DBGLog.Error ("CollectionHelpDB.Read() : Error...");
			DBGScrLog.DrawError("CollectionHelpDB is File not found...");
			return false;
		}

		bResult = Deserial ( bytes.text );

		if (!bResult) {
			DBGLog.Error ("CollectionHelpDB.Read() : Error...");
			DBGScrLog.DrawError("CollectionHelpDB is File not found...");
			return false;
		}

		DBGLog.Print ("CollectionHelpDB.Read() : Success!");
		return bResult;
	}
};

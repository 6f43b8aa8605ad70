/*
 * Loads the sushi collection table from a JSON text resource and places each entry in an array
 * slot equal to its m_CollectionID. Read fetches the text asset once and hands it to Deserial.
 * Deserial sizes the array from the highest collection ID, keeps the first entry for each ID and
 * logs duplicates and gaps without failing. GetInfoNum and GetInfo then serve lookups, with a
 * shared dummy for any ID outside the array.
 */
using UnityEngine;
using System.Collections.Generic;

/*---------------------------------------------------------------*/
/*      ゲーム 初期値                                            */
/*---------------------------------------------------------------*/
public static class CollectionSushiDB
{
	/*---------------------------------------------------------------*/
	/*      ゲーム 初期値: Menu 配列                                 */
	/*---------------------------------------------------------------*/
	public static CollectionSushiInfoMstd m_cMstd = null;
	/// <summary>
	/// Handed out by GetInfo for any ID outside 0 to m_nInfoNum - 1, so callers never index past
	/// the array.
	/// </summary>
	public static CollectionSushiInfo m_cDummy = new CollectionSushiInfo();
	/// <summary>
	/// Array length, one past the highest collection ID; it stays 0 until a non-empty table has
	/// loaded.
	/// </summary>
	private static int m_nInfoNum = 0;
	public static CollectionSushiInfo[] m_cInfoList = null;
	
	/*---------------------------------------------------------------*/
	/*      ゲーム 初期値: 情報の取得                                */
	/*---------------------------------------------------------------*/
	public static int GetInfoNum()
	{
		return ( m_nInfoNum );
	}
	
	/*---------------------------------------------------------------*/
	/*      ゲーム 初期値: 情報の取得                                */
	/*---------------------------------------------------------------*/
	public static CollectionSushiInfo GetInfo( int nID )
	{
		// Inside the range, a collection ID that no entry used still yields null.
		if ( ( nID < 0 ) || ( nID >= m_nInfoNum )) {
			return ( m_cDummy );
		}
		return ( m_cInfoList[nID] );
	}

	/*---------------------------------------------------------------*/
	/*      ゲーム 初期値: Deserial In                               */
	/*---------------------------------------------------------------*/
	public static bool Deserial( string strJson )
	{
		int					i;
		int					nNum;
		int					nMax = int.MinValue;
		int					nID;
		List<CollectionSushiInfo>		xlist;

		m_cMstd = JsonUtil.Deserialize<CollectionSushiInfoMstd>( strJson );
		if ( m_cMstd == null ) {
			return ( false );
		}
		
		nNum = m_cMstd.data.Count;
		// An empty table is accepted: the array stays unset and every lookup returns the dummy.
		if ( nNum <= 0 ) {
			DBGLog.Print( "[WARNING] CollectionSushiDB.Deserial() . InfoNum = 0" );
			return ( true );
		}

		xlist = m_cMstd.data;
		i = 0;
		nMax = int.MinValue;
		nID = 0;
		for ( i =0; i < nNum; i++ ) {
			if ( nMax < xlist[i].m_CollectionID ) {
				nMax = xlist[i].m_CollectionID;
			}
		}
		// Turns the highest ID into a length; for example, a highest ID of 7 gives 8 slots,
		// covering IDs 0 through 7.
		nMax++;

		// This only happens when every ID is negative; the parsed root has already been stored, so
		// a later Read will not retry.
		if ( nMax <= 0 ) {
			DBGLog.Error( "[ERROR] CollectionSushiDB.Deserial() : ID が 0 以下のものばかりです。" );
			return ( false );
		}

		m_nInfoNum  = nMax;
		m_cInfoList = new CollectionSushiInfo[m_nInfoNum];

		for ( i = 0; i < nNum; i++ ) {
			nID = xlist[i].m_CollectionID;
			// A slot is filled only once, so for a duplicated ID the earlier entry stays and the
			// later one is just reported.
			if ( m_cInfoList[nID] == null ) {
				m_cInfoList[nID] = new CollectionSushiInfo();
				if ( m_cInfoList[nID] == null ) {
					DBGLog.Error( "[ERROR] CollectionSushiDB.Deserial() : new error..." );
					return ( false );
				}
				// The slot ends up referencing the parsed entry itself, replacing the object
				// created just above.
				m_cInfoList[nID] = xlist[i];
			} else {
				DBGLog.Print( "[ERROR] CollectionSushiDB.Deserial() : 図鑑ID が重複しています。 [ID] " + nID );
				DBGScrLog.DrawError( "[ERROR] CollectionSushiDB.Deserial() : 図鑑ID が重複しています。 [ID] " + nID );
			}
		}
		for ( i = 0; i < m_nInfoNum; i++ ) {
			// Missing IDs are reported but leave their slot null, and loading still returns true.
			if ( m_cInfoList[i] == null ) {
				DBGLog.Print( "[ERROR] CollectionSushiDB.Deserial() : 図鑑ID に抜けがあります。 [ID] " + i );
				DBGScrLog.DrawError( "[ERROR] CollectionSushiDB.Deserial() : 図鑑ID に抜けがあります。 [ID] " + i );
			}
		}

		return ( true );
	}

	/*---------------------------------------------------------------*/
	/*      ゲーム 初期値: Read                                      */
	/*---------------------------------------------------------------*/
	public static bool Read()
	{
		bool				bResult;
		TextAsset			cDataMenu;	
		
		// Any earlier successful parse blocks reloading.
		if ( m_cMstd != null ) {
			DBGLog.Print( "[WARNING] CollectionSushiDB.Read() : Arleady Read..." );
			return ( false );
		}
		bResult = false;

		// The table is read from the Resources folder, so it must be bundled there under this
		// path.
		cDataMenu = (TextAsset)Resources.Load( "UI/Collection/collection_sushi_db", typeof( TextAsset ) );
		if ( cDataMenu == null ) {
			DBGLog.Error( "CollectionSushiDB.Read() : Error..." );
			DBGScrLog.DrawError( "CollectionSushiDB is File not found..." );
			return ( false );
		}

		bResult = Deserial( cDataMenu.text );
		if ( !bResult ) {
			DBGLog.Error( "CollectionSushiDB.Read() : Error..." );
			DBGScrLog.DrawError( "CollectionSushiDB is File not found..." );
			return ( false );
		}
		
		DBGLog.Print( "CollectionSushiDB.Read() : Success!" );
		return ( bResult );
	}
}

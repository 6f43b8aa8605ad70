/*
 * Holds one static master table of bust-up event still records, loaded once from a text resource
 * and looked up by list position or by enum key. Read loads the resource and passes its text to
 * Deserial, which stores the parsed table in m_cMstd. Until a table is loaded, GetInfoNum returns
 * 0 and both lookups return the shared m_cDummy record.
 */
using System.IO;
using UnityEngine;

/*****************************************************
*  BustupEventStillDB
*
*	BustupEventStill関連のマスターデータ&制御
******************************************************/
public static class BustupEventStillDB
{
	//=========================================================================
	/** 
		変数
	*/
	//=========================================================================
	/** BustupEventStillInfo情報 マスター */
	public static BustupEventStillInfoMstd m_cMstd  = null;
	/// <summary>
	/// Shared fallback for both lookups when no table is loaded, and for GetInfo_FromKey when no
	/// record matches; every such caller gets this same instance.
	/// </summary>
	public static BustupEventStillInfo m_cDummy = new BustupEventStillInfo();		

	/**  データの最大数 */
	public static int GetInfoNum()
	{
		if(m_cMstd == null){
			return 0;
		}
		
		return m_cMstd.data.Count;
	}
	
	/** ID検索で情報を取得 */
	public static BustupEventStillInfo GetInfo_FromID(int nID)
	{
		if(m_cMstd == null){
			return m_cDummy;
		}
			
		// nID is a list position, not compared with any record's ID field; a value outside
		// 0..Count-1 throws instead of falling back to m_cDummy.
		return m_cMstd.data[ nID ];
	}
	
	/** 検索 */
	public static BustupEventStillInfo GetInfo_FromKey(BustupEventStillID.EBESTILL eID)
	{
		if(m_cMstd == null){
			return m_cDummy;
		}

		//対象のIDを探す
		for(int i = 0; i < GetInfoNum(); i++) {
			
			// Linear scan comparing each record's ID with the enum's integer value; if IDs repeat,
			// the first match is returned.
			if(m_cMstd.data[i].ID == (int)eID){
				return m_cMstd.data[i];
			}
				
		}
			
		return m_cDummy;
	}
	
	/** デシリアライズ */
	public static bool Deserial(string strJson)
	{
		// Assigns even a null result, so after a failed parse m_cMstd is null and Read is not
		// blocked by the already-loaded check.
		m_cMstd = JsonUtil.Deserialize<BustupEventStillInfoMstd>(strJson);
		
		if( m_cMstd == null){
			return false;
		}	
		
		return true;
	}
	
	//ファイル読み込み
	public static bool Read()
	{
		if( m_cMstd !=  null ){
			DBGLog.Print("[WARNING] BustupEventStillDB.Read() : Arleady Read..." );
			return false;
		}
		bool result = false;
		TextAsset cTF = Resources.Load("event/data/bustup_event_still_db", typeof(TextAsset)) as TextAsset;
		if( cTF == null )
		{
			DBGLog.Error("BustupEventStillDB.Read() : Error..." );
			DBGScrLog.DrawError("BustupEventStillDB is File not found...");
			return false;
		}	

		result = Deserial(cTF.text);
		if(result == false ){
			DBGLog.Error("BustupEventStillDB.Read() : Error..." );
			DBGScrLog.DrawError("BustupEventStillDB is File not found...");
			return false;
		}
		
		DBGLog.Print("BustupEventStillDB.Read() : Success!" );
		
		return result;
	}	
}

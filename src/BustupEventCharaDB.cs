/*
 * Loads a JSON table of bust-up event character entries from a Unity resource and serves them by
 * ID. Read loads the text asset and passes it to Deserial. Deserial keeps the parsed object in
 * m_cMstd and puts each entry into m_acEventChara at the index equal to its ID. GetInfo and
 * GetInfoNum read that shared static state and fall back to m_cDummy or 0 until a load has
 * succeeded.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

// ============================================================
// Mstdのクラス
public class BustupEventCharaInfoMstd
{
    public string name;
    public string version;
    public List<BustupEventCharaInfo> data = null;
}

// ============================================================
// 情報格納クラス
public class BustupEventCharaInfo
{
    public int ID;
    public string Tex;
}


// ============================================================
// データベースクラス
public static class BustupEventCharaDB
{
    /// <summary>
    /// Null until Deserial succeeds; every accessor treats null as not loaded.
    /// </summary>
    public static BustupEventCharaInfoMstd m_cMstd = null;
    /// <summary>
    /// Returned by GetInfo for out-of-range IDs or before loading, so callers get a default object
    /// (ID 0, null Tex) instead of null.
    /// </summary>
    public static BustupEventCharaInfo m_cDummy = new BustupEventCharaInfo();
    private static int m_nEventCharaMaxID = 0;
    /// <summary>
    /// Sparse lookup table indexed by ID; slots for IDs absent from the data stay null.
    /// </summary>
    public static BustupEventCharaInfo[] m_acEventChara = null;

    // ---------------------------------------------------------
    // 登録されている個数を取得する
    public static int GetInfoNum()
    {
        if( m_cMstd == null ) {     return 0;   }

        // Counts list entries, which can be fewer than the lookup table's slots when IDs have
        // gaps.
        return m_cMstd.data.Count;
    }

    // ---------------------------------------------------------
    // 情報を取得する
    public static BustupEventCharaInfo GetInfo( int nID )
    {
        if( m_cMstd == null ) { return m_cDummy; }
        // The upper bound is inclusive because the table has m_nEventCharaMaxID + 1 slots; an
        // in-range ID with no entry yields null, not the dummy.
        if( nID < 0 || nID > m_nEventCharaMaxID ) { return m_cDummy; }
        return m_acEventChara[nID];
    }

    // ---------------------------------------------------------
    // デシリアライズ
    public static bool Deserial( string strJson )
    {
        // m_cMstd is overwritten even when parsing fails, which leaves it null.
        m_cMstd = JsonUtil.Deserialize<BustupEventCharaInfoMstd>( strJson );
        if (m_cMstd == null)
        {    return false;}
       
        // dataからIDが最大値の物を取得する
        int count = m_cMstd.data.Count;
        if( count > 0 ) {
            int nMaxID = 0;
            List<BustupEventCharaInfo> data = m_cMstd.data;
            for( int i = 0; i < count; i++ ) {
                // The maximum starts at 0, so for IDs 1, 3 and 7 the table gets 8 slots and
                // indexes 0, 2, 4, 5 and 6 stay null.
                if( nMaxID < data[i].ID ) { nMaxID = data[i].ID; }
            }

            // IDによって振り分ける
            m_acEventChara = new BustupEventCharaInfo[ nMaxID + 1 ];
            for (int i = 0; i < count; i++)
            {   m_acEventChara[ data[i].ID] = data[i];}
            m_nEventCharaMaxID = nMaxID;
        }

        return true;
    }

    // ---------------------------------------------------------
	// 読み込み
	public static bool Read()
	{
        if (m_cMstd != null)
        {
            DBGLog.Print("[WARNING] BustupEventCharaDB.Read() : Arleady Read...");
            return false;
        }

        bool bFlag = false;



        TextAsset tex = Resources.Load("event/data/bustup_event_chara_db", typeof(TextAsset)) as TextAsset;
        if (tex == null)
        {
            DBGLog.Error("BustupEventCharaDB.Read() : Error...");
            DBGScrLog.DrawError("BustupEventCharaDB is File not found...");
            return false;
        }

        bFlag = Deserial(tex.text);
        if (bFlag == false)
        {
            DBGLog.Error("BustupEventCharaDB.Read() : Error...");
            DBGScrLog.DrawError("BustupEventCharaDB is File not found...");
            return false;
        }

        DBGLog.Print("BustupEventCharaDB.Read() : Success!");

        return bFlag;
	}

}

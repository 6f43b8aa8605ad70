/*
 * Loads one JSON table of bust-up event steps from a path under event/data and exposes the entries
 * by list position. Each entry holds text, a command ID, a parameter ID and a value. Read refuses
 * a second load unless bForce is set, in which case DestroyReadData clears the current table
 * first. Deserial then stores the parsed result in m_cMstd, which GetInfo, GetInfoNum, GetEnable
 * and GetMstd all read.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

// ============================================================
// Mstdのクラス
public class BustupEventDataInfoMstd
{
    public string name;
    public string version;
    public List<BustupEventDataInfo> data = null;
}

// ============================================================
// 情報格納クラス
public class BustupEventDataInfo
{
    public int ID;
    public string m_strText;				// イベントテキスト
    public float m_fParamValue;				// パラメータ
    public int m_nCommandID;				// コマンドID
    public int m_nParamID;                  // パラメータID
};


// ============================================================
// データベースクラス
public static class BustupEventDataDB
{
    public static List<BustupEventDataInfoMstd> m_lstMstd = null;
    public static BustupEventDataInfoMstd m_cMstd = null;
    public static BustupEventDataInfo m_cDummy = new BustupEventDataInfo();

    // ---------------------------------------------------------
    // デシリアライズ
    public static bool Deserial( string strJson )
    {
        // Assigns even on failure, so a failed parse also clears any previous table.
        m_cMstd = JsonUtil.Deserialize<BustupEventDataInfoMstd>( strJson );
        if( m_cMstd == null )
        {
            return false;
        }
        return true;
    }

	// ---------------------------------------------------------
    // Mstdを取得する
    public static BustupEventDataInfoMstd GetMstd()
    {
        return m_cMstd;
    }

    // ---------------------------------------------------------
    // 使用可能か調べる
    public static bool GetEnable()
    {
        if (m_cMstd == null)
        {    return false;}

        return true;
    }

    // ---------------------------------------------------------
    // 登録されている個数を取得する
    public static int GetInfoNum()
    {
        if (m_cMstd == null) { return 0; }

        return m_cMstd.data.Count;
    }

    // ---------------------------------------------------------
    // 情報を取得する
    public static BustupEventDataInfo GetInfo(int nID)
    {
        if (m_cMstd == null) { return m_cDummy; }
        // nID is a list position, not the ID field; no bounds check is made here, so it must lie
        // in 0 to GetInfoNum() - 1.
        return m_cMstd.data[nID];
    }

    // ---------------------------------------------------------
	// 読み込み
    public static bool Read( string strPath, bool bForce = false )
	{
        if (m_cMstd != null)
        {
            // With bForce a second Read replaces the table; if the new asset is missing or fails
            // to parse, m_cMstd stays null and GetEnable returns false.
            if (bForce )
            {
                DestroyReadData();
            }
            else
            {
                DBGLog.Print("[WARNING] BustupEventDataDB.Read() : Arleady Read...");
                return false;
            }
        }

        bool bFlag = false;



        // strPath is relative to the event/data resource folder and has no extension, as
        // Resources.Load expects.
        TextAsset tex = Resources.Load("event/data/" + strPath, typeof(TextAsset)) as TextAsset;
        if (tex == null)
        {
            DBGLog.Error("BustupEventDataDB.Read() : Error... [PATH] " + strPath );
            DBGScrLog.DrawError("BustupEventDataDB is File not found... [PATH] " + strPath);
            return false;
        }

	    bFlag = Deserial( tex.text );
        if( bFlag == false )
        {
            DBGLog.Error("BustupEventDataDB.Read() : Error... [PATH] " + strPath);
            DBGScrLog.DrawError("BustupEventDataDB is File not found... [PATH] " + strPath);
            return false;
        }

        DBGLog.Print("BustupEventDataDB.Read() : Success!");

        return bFlag;
	}

    // ---------------------------------------------------------
    // Mstdを破棄
    public static void DestroyReadData()
    {
        m_cMstd = null;
    }
}

/*
 * Holds camera motion entries read from JSON: CamMotionDB.LoadData fills m_cCamMotion, which must
 * be set before GetCamMotionData runs, and each CamMotionData pairs a main camera animation name
 * with a look-target name.
 */
using UnityEngine;
using System.Collections.Generic;

//カメラモーション
public class CamMotionMstd
{
    public string name;        // モデルの名前
    public string version;     // バージョン
    public List<CamMotionData> data;
}
public class CamMotionData
{
    public int ID;          //パラメータID
    public string main_cam;
    public string look_cam;
    public string GetCamAnimName() { return main_cam; }
    public string GetCameraLookName() { return look_cam; }
}

//--------------------
// カメラモーションのデータテーブル
//--------------------
public class CamMotionDB
{
    public CamMotionMstd m_cCamMotion;
    // カメラモーションデータ読み込み
    public bool LoadData( string strJson )
    {
        m_cCamMotion = JsonUtil.Deserialize<CamMotionMstd> (strJson);
        if( m_cCamMotion == null ) { return false; }
        
        return true;
    }

    // カメラモーションのパラメータを渡す
    public CamMotionData GetCamMotionData( int nCamMotionID )
    {
        // The ID is used directly as a list index, so ID n reads data[n]; a negative ID or one
        // past the end of the list returns null.
        if ( nCamMotionID < 0 ) { return null; }

        if ( m_cCamMotion.data.Count <= nCamMotionID ) { return null; }

        return m_cCamMotion.data[nCamMotionID];
    }
}

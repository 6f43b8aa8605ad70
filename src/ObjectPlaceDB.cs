/*
 * Defines the object placement master table, each row pairing object placement rates with object
 * IDs, and a loader that parses a JSON string into m_cObjectPlaceData. A null parse result leaves
 * the field null and makes LoadData return false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
//--------------------------------------------------
// Object place JSON データリスト
//--------------------------------------------------
public class ObjectPlaceMasterData {
	public string name;
	public string version;
	public List<ObjectPlaceData> data;
}
//--------------------------------------------------
// オブジェクト配置マスターデータその１
//--------------------------------------------------
[Serializable]
public class ObjectPlaceData {
	public int ID;			// オブジェクト配置ID
	public int[] ObjRt;		// オブジェクト配置率
	public int[] ObjID;		// オブジェクトID
	
	//--------------------------------------------------
	// 各データ取得関数
	//--------------------------------------------------
	public int GetID(){ return ID; }
	/// <summary>
	/// Returns the stored array itself; callers share it with the loaded table.
	/// </summary>
	public int[] GetObjectPlaceRate(){ return ObjRt; }
	public int[] GetObjectID(){ return ObjID; }
}

//オブジェクトDB
public class ObjectPlaceDB
{
	//JSONデータの参照
	public ObjectPlaceMasterData m_cObjectPlaceData;
	
	public bool LoadData(string strJson){
		//JSON Decode
		m_cObjectPlaceData = JsonUtil.Deserialize<ObjectPlaceMasterData>(strJson);
		
		if(m_cObjectPlaceData == null){
			return false;
		}
		
		return true;
	}
}

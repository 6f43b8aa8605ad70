/*
 * Defines the gimmick placement master table, each row holding placement rates, gimmick IDs and
 * damage values, and a loader that parses a JSON string into m_cGimmickPlaceData. LoadData returns
 * true only when deserialization yields a non-null object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//--------------------------------------------------
// gimmick place JSON データリスト
//--------------------------------------------------
public class GimmickPlaceMasterData {
	public string name;
	public string version;
	public List<GimmickPlaceData> data;
}
//--------------------------------------------------
// ギミック配置マスターデータその１
//--------------------------------------------------
[Serializable]
public class GimmickPlaceData {
	public int ID;			// ギミック配置ID
	public int[] GimRt;		// ギミック配置率
	public int[] GimID;		// ギミックID
	public int[] DmgVl;		// ダメージ量
	
	//--------------------------------------------------
	// 各データ取得関数
	//--------------------------------------------------
	public int GetID(){ return ID; }
	public int[] GetGimmickPlaceRate(){ return GimRt; }
	public int[] GetGimmickID(){ return GimID; }
	public int[] GetDamage(){ return DmgVl; }
}

//ギミック配置DB
public class GimmickPlaceDB
{
	//JSONデータの参照
	public GimmickPlaceMasterData m_cGimmickPlaceData;
	
	public bool LoadData(string strJson){
		//JSON Decode
		m_cGimmickPlaceData = JsonUtil.Deserialize<GimmickPlaceMasterData>(strJson);
		
		if(m_cGimmickPlaceData == null){
			return false;
		}
		
		return true;
	}
}

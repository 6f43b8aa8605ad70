/*
 * Defines the treasure placement master table, each row pairing placement rates with gimmick IDs,
 * and a loader that parses a JSON string into m_cTreasurePlaceData, returning false when the
 * result is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TreasurePlaceMasterData {
	public string name;
	public string version;
	public List<TreasurePlaceData> data;
}

[Serializable]
public class TreasurePlaceData {
	public int ID;					// お宝配置ID
	public int[] GimRt;				// 配置率
	public int[] GimID;				// ギミックID
	
	public int GetID(){ return ID; }
	public int[] GetTreasurePlaceRate(){ return GimRt; }
	public int[] GetGimmickID(){ return GimID; }
}

//お宝配置マスターデータ管理
public class TreasurePlaceDB {

	public TreasurePlaceMasterData m_cTreasurePlaceData;
	
	public bool LoadData(string strJson){
		//JSON Decode
		m_cTreasurePlaceData = JsonUtil.Deserialize<TreasurePlaceMasterData>(strJson);
		
		if(m_cTreasurePlaceData == null){
			return false;
		}
		
		return true;
	}

}

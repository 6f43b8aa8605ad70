/*
 * Defines the enemy placement master table and its JSON loader. Each row holds enemy placement
 * rates and enemy IDs, and GetEnemyIDCount reports how many enemy IDs lead the array before the
 * first 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//--------------------------------------------------
// enemy place JSON データリスト
//--------------------------------------------------
public class EnemyPlaceMasterData {
	public string name;
	public string version;
	public List<EnemyPlaceData> data;
}
//--------------------------------------------------
// 敵配置マスターデータその１
//--------------------------------------------------
[Serializable]
public class EnemyPlaceData {
	public int ID;			// 敵配置ID
	public int[] EnmyRt;	// 敵配置率
	public int[] EnmyID;	// 敵ID
	
	//--------------------------------------------------
	// 各データ取得関数
	//--------------------------------------------------
	public int GetID(){ return ID; }
	public int[] GetEnemyRate(){ return EnmyRt; }
	public int[] GetEnemyID(){ return EnmyID; }
	/// <summary>
	/// Treats 0 as an end marker: for EnmyID {4, 7, 0, 9} it returns 2 and ignores the 9; with no
	/// zero it returns the full length.
	/// </summary>
	public int GetEnemyIDCount(){
		for(int i = 0; i < EnmyID.Length; ++i) {
			if(EnmyID[i] == 0){
				return i;
			}
		}
		return EnmyID.Length;
	}
}

//敵DB
public class EnemyPlaceDB
{
	//JSONデータの参照
	public EnemyPlaceMasterData m_cEnemyPlaceData;
	
	public bool LoadData(string strJson){
		//JSON Decode
		m_cEnemyPlaceData = JsonUtil.Deserialize<EnemyPlaceMasterData>(strJson);
		
		if(m_cEnemyPlaceData == null){
			return false;
		}
		
		return true;
	}
}

/*
 * Defines the geo placement master table, whose rows hold gimmick counts, sizes, rates, gimmick
 * IDs and damage values, and a loader that parses JSON into m_cGeoPlaceData, returning false when
 * the result is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GeoPlaceMasterData {
	public string name;
	public string version;
	public List<GeoPlaceData> data;
}

[Serializable]
public class GeoPlaceData {
	public int ID;					// ギミック配置ID
	public int[] GimNm;				// 配置ギミック数
	public int[] GimSz;				// 配置サイズ
	public int[] GimRt;				// 配置率
	public int[] GimID;				// ギミックID
	public int[] DmgVl;				// ダメージ量
	
	//--------------------------------------------------
	// 各データ取得関数
	//--------------------------------------------------
	public int GetID(){ return ID; }
	/// <summary>
	/// Like the other array getters, returns the stored array itself, so writes through it change
	/// the loaded row.
	/// </summary>
	public int[] GetGeoPlaceNum(){ return GimNm; }
	public int[] GetGeoPlaceSize(){ return GimSz; }
	public int[] GetGeoPlaceRate(){ return GimRt; }
	public int[] GetGimmickID(){ return GimID; }
	public int[] GetDamage(){ return DmgVl; }
}

//地形配置マスターデータ管理
public class GeoPlaceDB
{
	public GeoPlaceMasterData m_cGeoPlaceData;
	
	public bool LoadData(string strJson){
		//JSON Decode
		m_cGeoPlaceData = JsonUtil.Deserialize<GeoPlaceMasterData>(strJson);
		
		if(m_cGeoPlaceData == null){
			return false;
		}
		
		return true;
	}

}

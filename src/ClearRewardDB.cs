/*
 * Defines the JSON shape of the clear reward master table and its loader. Each row holds a reward
 * ID plus arrays of reward item IDs, draw rates, added counts and ball IDs; LoadData parses a JSON
 * string into m_cClearRewardData and returns false if the result is null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//--------------------------------------------------
// clear reward JSON データリスト
//--------------------------------------------------
public class ClearRewardMasterData {
	public string name;
	public string version;
	public List<ClearRewardData> data;
}
//--------------------------------------------------
// クリア報酬マスターデータその１
//--------------------------------------------------
[Serializable]
public class ClearRewardData {
	public int ID;					// クリア報酬ID
	public int[] RwdID;				// 報酬品ID
	public int[] Rate;				// 報酬品抽選率
	public int[] AddNum;			// 報酬追加個数
	public int[] WpnID;				// エールボールID
	
	//--------------------------------------------------
	// 各データ取得関数
	//--------------------------------------------------
	public int GetID(){ return ID; }
	public int[] GetAddNum(){ return AddNum; }
	public int[] GetRewardRate(){ return Rate; }
	/// <summary>
	/// Despite its name, this returns the RwdID array of reward item IDs; no separate type field
	/// exists.
	/// </summary>
	public int[] GetRewardType(){ return RwdID; }
	public int[] GetWeaponBallID(){ return WpnID; }
}

public class ClearRewardDB
{
	public ClearRewardMasterData m_cClearRewardData;
	
	public bool LoadData(string strJson){
		//JSON Decode
		m_cClearRewardData = JsonUtil.Deserialize<ClearRewardMasterData>(strJson);
		
		if(m_cClearRewardData == null){
			return false;
		}
		
		return true;
	}
}

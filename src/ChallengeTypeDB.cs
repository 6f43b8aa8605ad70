/*
 * Defines the JSON shape of the challenge type master table, where each row maps a type ID to an
 * explanation text ID and a progress text ID. LoadData parses a JSON string into
 * m_cChallengeTypeData and returns false when the result is null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//--------------------------------------------------
// チャレンジタイプマスターデータJSONデータリスト
//--------------------------------------------------
public class ChallengeTypeMasterData {
	public string name;
	public string version;
	public List<ChallengeTypeData> data;
}
//--------------------------------------------------
// チャレンジタイプマスターデータその１
//--------------------------------------------------
[Serializable]
public class ChallengeTypeData {
	public int ID;					// データＩＤ
	public int ExpTx;				// 説明テキスト
	public int PrgTx;				// 進捗テキスト
	
	//--------------------------------------------------
	// 各データ取得関数
	//--------------------------------------------------
	public int GetID(){ return ID; }
	public int GetExplanationText(){ return ExpTx; }
	public int GetProgressText(){ return PrgTx; }
}

//チャレンジタイプDB
public class ChallengeTypeDB
{
	public ChallengeTypeMasterData m_cChallengeTypeData;
	
	public bool LoadData(string strJson){
		//JSON Decode
		m_cChallengeTypeData = JsonUtil.Deserialize<ChallengeTypeMasterData>(strJson);
		
		if(m_cChallengeTypeData == null){
			return false;
		}
		
		return true;
	}
}

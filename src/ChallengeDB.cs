/*
 * Defines the JSON shape of the challenge master table and a loader that parses a JSON string into
 * it. Each ChallengeData row carries an ID, a set name ID and a group of int arrays, all read
 * through plain getters. LoadData stores the parsed result in m_cChallengeData and reports success
 * by whether it is non-null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ChallengeMasterData {
	public string name;
	public string version;
	public List<ChallengeData> data;
}

[Serializable]
public class ChallengeData {
	public int ID;
	public int StNmID;
	public int[] UnqID;
	public int[] ChlTyp;
	public int[] Dfclty;
	public int[] SSHID;
	public int[] ChrID;
	public int[] StWpID;
	public int[] ChWpID;
	public int[] WpAttr;
	public int[] TrgNm1;
	public int[] TrgNm2;
	public int[] RwdTyp;
	public int[] PrstID;
	public int[] PrmID;
	public int[] RwNm;
	
	public int GetID(){ return ID; }
	public int GetSetNameID(){ return StNmID; }
	/// <summary>
	/// The array getters return the stored arrays themselves, so a caller that writes into one
	/// changes the loaded row.
	/// </summary>
	public int[] GetChallengeUniqueID(){ return UnqID; }
	public int[] GetChallengeType(){ return ChlTyp; }
	public int[] GetDifficulty(){ return Dfclty; }
	public int[] GetSuhiIconID(){ return SSHID; }
	public int[] GetTargetCharacterID(){ return ChrID; }
	public int[] GetTargetStallWeaponID(){ return StWpID; }
	public int[] GetTargetCharacterWeaponTypeID(){ return ChWpID; }
	public int[] GetTargetWeaponAttributeID(){ return WpAttr; }
	public int[] GetTargetNum1(){ return TrgNm1; }
	public int[] GetTargetNum2(){ return TrgNm2; }
	public int[] GetRewardType(){ return RwdTyp; }
	public int[] GetRewardPresentID(){ return PrstID; }
	public int[] GetRewardParameter(){ return PrmID; }
	public int[] GetRewardNum(){ return RwNm; }
}

//チャレンジ
public class ChallengeDB
{
	public ChallengeMasterData m_cChallengeData;
	
	public bool LoadData(string strJson){
		//JSON Decode
		m_cChallengeData = JsonUtil.Deserialize<ChallengeMasterData>(strJson);
		
		if(m_cChallengeData == null){
			return false;
		}
		
		return true;
	}
}

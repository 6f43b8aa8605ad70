/*
 * Defines the customer placement master table and loads it from JSON. Each row lists customer IDs
 * with integer weights in Rate, and GetSpawnCustomerID picks one at random in proportion to its
 * weight.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CustomerPlaceMasterData {
	public string name;
	public string version;
	public List<CustomerPlaceData> data;
}

[Serializable]
public class CustomerPlaceData {
	public int ID;					// 客配置ID
	public int[] CstmID;			// 客ID
	public int[] Rate;				// 客配置確率
	
	//--------------------------------------------------
	// 各データ取得関数
	//--------------------------------------------------
	public int GetID(){ return ID; }
	public int[] GetCustomerID(){ return CstmID; }
	
	//--------------------------------------------------
	// 指定確率に応じてスポーンする客のIDを取得する。
	//--------------------------------------------------
	public int GetSpawnCustomerID(){
		int[] pID = CstmID;
		int[] pRate = Rate;
		int nNumOfData = pID.Length;
		
		// 客IDのデータ数を求め、配置確率の累積値を求める。
		int nProbCount = 0;
		// Running totals: Rate {30, 50, 20} fills {30, 80, 100} and leaves nProbCount at 100. Rate
		// needs at least as many entries as CstmID.
		int[] pProbAddedValue = new int[nNumOfData]; 		// 累積配列
		for( int i = 0; i < nNumOfData; i++ ){
			nProbCount += pRate[i];							// 累積
			pProbAddedValue[i] = nProbCount;				// 値代入
		}
		
		int nGetID = 0;
		bool bSetFlag = false;
		
		// 配置確率から、スポーンさせる客のIDを決める。
		int nRandomValue = UnityEngine.Random.Range( 0, nProbCount );
		for( int i = 0; i < nNumOfData; i++ ) {
			if( nRandomValue < pProbAddedValue[i] ){
				bSetFlag = true;
				nGetID = i;
				break;
			}
		}
		
		// 該当値が見つからないときは例外として、0番の客を出す。
		if( bSetFlag == false ){
			// Reached when no total exceeds the draw, as with all weights 0 or an empty CstmID;
			// the value 0 is returned, not CstmID[0].
			return 0;
		}
		
		return pID[nGetID];
	}
}

//客配置マスターデータ管理
public class CustomerPlaceDB
{
	public CustomerPlaceMasterData m_cCustomerPlaceData;
	
	public bool LoadData(string strJson){
		//JSON Decode
		m_cCustomerPlaceData = JsonUtil.Deserialize<CustomerPlaceMasterData>(strJson);
		
		if(m_cCustomerPlaceData == null){
			return false;
		}
		
		return true;
	}

}

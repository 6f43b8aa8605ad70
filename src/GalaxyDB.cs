/*
 * Defines the galaxy master table and a loader that parses a JSON string into m_cGalaxyData. Each
 * row holds a galaxy's name text ID, constraint value, open start and end times, its planet IDs,
 * several arrays of open conditions and its challenge IDs. The getters return the stored values,
 * and for arrays the arrays themselves, so writes through them reach the loaded row.
 */
using System;
using System.Collections.Generic;

public class GalaxyMasterData {
	public string name;
	public string version;
	public List<GalaxyData> data;
}

[Serializable]
public class GalaxyData {
	public int ID;				// ギャラクシーID
	public int GlxyTx;			// ギャラクシー名テキスト
	public int GxOn;			// ギャラクシー制約情報
	/// <summary>
	/// Kept as long; what unit and epoch these times use is fixed by the data, not by this class.
	/// </summary>
	public long GxStTm;			// ギャラクシーオープン開始時刻
	public long GxEdTm;			// ギャラクシーオープン終了時刻
	public int[] PlID;			// プラネットID
	public int[] OpnMrk;		// オープン条件お寿司記号
	public int[] EvPmID;		// イベントパラメーター条件ID
	public int[] EvPmVl;		// イベントパラメーター必要値
	public int[] OpnPl;			// オープン条件クリアプラネット
	public int[] OpnChl;		// オープン条件チャレンジタスククリア
	public int[] Chlng;			// 設置チャレンジ
	
	public int GetID(){ return ID; }
	public int GetGalaxyName() { return GlxyTx; }
	public int GetGalaxyConstraint() { return GxOn; }
	public long GetGalaxyOpenStart() { return GxStTm; }
	public long GetGalaxyOpenEnd() { return GxEdTm; }
	public int[] GetPlanetID() { return PlID; }
	public int[] GetConstraintSushiMarkNum() { return OpnMrk; }
	public int[] GetConstraintEventParamID() { return EvPmID; }
	public int[] GetConstraintEventParamValue() { return EvPmVl; }
	public int[] GetConstraintPlanetClear() { return OpnPl; }
	public int[] GetConstraintChallengeClear() { return OpnChl; }
	public int[] GetChallenge() { return Chlng; }
}

//ギャラクシー
public class GalaxyDB {

	// JSONデータの参照
	public GalaxyMasterData m_cGalaxyData;
	
	public bool LoadData(string strJson){
		//JSON Decode
		m_cGalaxyData = JsonUtil.Deserialize<GalaxyMasterData>(strJson);
		
		if(m_cGalaxyData == null){
			return false;
		}
		
		return true;
	}
}

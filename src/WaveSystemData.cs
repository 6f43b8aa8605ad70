/*
 * Defines the wave master data deserialized from JSON: a named, versioned list of per-nest
 * entries. Each entry stores normal, big and rare nest settings under short field names that match
 * the JSON. Its getters repackage one group into a WaveData object. WaveSystemDB loads the whole
 * list in one call.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * ウェーブシステムデータ
 */
public class WaveSystemMasterData
{
	public string							name;
	public string 							version;
	public List<WaveSystemData>				data;
}

public class WaveSystemData
{
	// 巣ID
	public int ID;
	
	// 通常巣
	public int NRIntr;
	public int[] NRWvID;
	public int[] NRRtMn;
	public int[] NRRtMx;
	public int NCCnt;
	public int[] NCWvID;
	public int[] NCRtMn;
	public int[] NCRtMx;
	public int NBWvID;
	
	// 大型巣
	public int BRIntr;
	public int[] BRWvID;
	public int[] BRRtMn;
	public int[] BRRtMx;
	public int BCCnt;
	public int[] BCWvID;
	public int[] BCRtMn;
	public int[] BCRtMx;
	public int BBWvID;
	
	// レア巣
	public int RRIntr;
	public int[] RRWvID;
	public int[] RRRtMn;
	public int[] RRRtMx;
	public int RCCnt;
	public int[] RCWvID;
	public int[] RCRtMn;
	public int[] RCRtMx;
	public int RBWvID;

	// 時間経過ウェーブ
	public int[] TmWvID;
	// 敵ハウス出現タイミング
	public int[] TmWvTm;
	
	/**
	 * 巣IDのゲッタ
	 * @return 巣ID
	 */
	public int GetID()
	{
		return ID;
	}
	
	/**
	 * 通常巣ウェーブ情報のゲッタ
	 * @param cWaveData 通常巣ウェーブ情報
	 */
	public void GetNormalNestWaveData( out WaveData cWaveData )
	{
		// A new WaveData is made on each call, but its arrays are the same references as this
		// entry's, so editing them changes the loaded data.
		cWaveData = new WaveData();
		
		cWaveData.m_nRInterval = NRIntr;
		cWaveData.m_anRWaveID = NRWvID;
		cWaveData.m_anRLifeRateMin = NRRtMn;
		cWaveData.m_anRLifeRateMax = NRRtMx;
		cWaveData.m_nCAttackCount = NCCnt;
		cWaveData.m_anCWaveID = NCWvID;
		cWaveData.m_anCLifeRateMin = NCRtMn;
		cWaveData.m_anCLifeRateMax = NCRtMx;
		cWaveData.m_nBreakWaveID = NBWvID;
	}
	
	/**
	 * 大型巣ウェーブ情報のゲッタ
	 * @param cWaveData 大型巣ウェーブ情報
	 */
	public void GetBigNestWaveData( out WaveData cWaveData )
	{
		// Same mapping as for the normal nest, taken from the B-prefixed fields.
		cWaveData = new WaveData();
		
		cWaveData.m_nRInterval = BRIntr;
		cWaveData.m_anRWaveID = BRWvID;
		cWaveData.m_anRLifeRateMin = BRRtMn;
		cWaveData.m_anRLifeRateMax = BRRtMx;
		cWaveData.m_nCAttackCount = BCCnt;
		cWaveData.m_anCWaveID = BCWvID;
		cWaveData.m_anCLifeRateMin = BCRtMn;
		cWaveData.m_anCLifeRateMax = BCRtMx;
		cWaveData.m_nBreakWaveID = BBWvID;
	}
	
	/**
	 * レア巣ウェーブ情報のゲッタ
	 * @param cWaveData レア巣ウェーブ情報
	 */
	public void GetRareNestWaveData( out WaveData cWaveData )
	{
		// Same mapping again, from the R-prefixed fields.
		cWaveData = new WaveData();
		
		cWaveData.m_nRInterval = RRIntr;
		cWaveData.m_anRWaveID = RRWvID;
		cWaveData.m_anRLifeRateMin = RRRtMn;
		cWaveData.m_anRLifeRateMax = RRRtMx;
		cWaveData.m_nCAttackCount = RCCnt;
		cWaveData.m_anCWaveID = RCWvID;
		cWaveData.m_anCLifeRateMin = RCRtMn;
		cWaveData.m_anCLifeRateMax = RCRtMx;
		cWaveData.m_nBreakWaveID = RBWvID;
	}
	
	/**
	 * 時間経過ウェーブIDのゲッタ
	 * @return 時間経過ウェーブID
	 */
	public int[] GetTimeWaveID()
	{
		// Returns the stored array itself, not a copy, so callers share it with the loaded data.
		return TmWvID;
	}
	
	/** 
	 * 時間経過ウェーブ敵ハウス出現タイミングのゲッタ
	 * @return 時間経過ウェーブ敵ハウス出現タイミング
	 */
	 public int[] GetWakeupTime()
	 {
	 	return TmWvTm;
	 }
}

public class WaveSystemDB
{
	// ウェーブシステムデータ
	public WaveSystemMasterData m_cWaveSystemData;
	
	/**
	 * データのロード
	 * @param strJson マスタデータ
	 * @retval true 成功
	 * @retval false 失敗
	 */
	public bool LoadData(string strJson)
	{
		// Success is judged only by a non-null result, and missing fields are not checked. The
		// previous data is replaced by null when loading fails.
		m_cWaveSystemData = JsonUtil.Deserialize<WaveSystemMasterData>( strJson );
		
		// 失敗
		if(m_cWaveSystemData==null){
			return false;
		}
		
		// 成功
		return true;
	}
}

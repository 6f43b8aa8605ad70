/*
 * Defines the row type of the bust-up event list table and a holder for one event condition.
 * Deserialization fills the public fields of BustupEventListInfo, and the getters hand them out.
 * The two GetEventCond methods unpack the first and second condition field groups into a
 * caller-supplied EventCondParameter.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Container that GetEventCond1 and GetEventCond2 overwrite in full, so one instance can be reused.
/// </summary>
public class EventCondParameter
{
	public int m_nCondID;
	public int m_nEventParamID;
	public int m_nPlanetID;
	public int m_nGalaxyID;
	public int m_nCharaID;
	public int m_nValue;
}
// ============================================================
// Mstdのクラス
public class BustupEventListInfoMstd
{
	public string name;
	public string version;
	public List<BustupEventListInfo> data = null;
}

// ============================================================
// 情報格納クラス
public class BustupEventListInfo
{
	public int ID;							// ID
	public string FlPath;					// ファイルパス
	public int StType;						// ステップの出方
	public int Cntnue;						// 過ぎ去る未遭遇ならイベントを起動へ進める
	public int CndVl1;
	public int CndVl2;
	public int ChPmVl;
	public int BootID;
	public int CndID1;
	public int CEvPm1;
	public int CPlID1;
	public int CGlID1;
	public int CChID1;
	public int CndID2;
	public int CEvPm2;
	public int CPlID2;
	public int CGlID2;
	public int CChID2;
	public int ChPmID;
	public int ULStID;
	
	public int GetID()
	{
		return ID;
	}

	public int GetBootID()
	{
		return BootID;
	}

	public string GetEventFilePath()
	{
		return FlPath;
	}
	
	public int GetStepType()
	{
		return StType;
	}

	public int GetEventContinue()
	{
		return Cntnue;
	}

	public int GetChangeEventParamID()
	{
		return ChPmID;
	}

	public int GetChangeEventParamValue()
	{
		return ChPmVl;
	}

	public int GetUnLockStallID()
	{
		return ULStID;
	}

	/// <summary>
	/// Copies the condition-1 group (CndID1, CEvPm1, CPlID1, CGlID1, CChID1, CndVl1); rcCond must
	/// already be an existing object.
	/// </summary>
	public void GetEventCond1(ref EventCondParameter rcCond)
	{
		rcCond.m_nCondID = CndID1;
		rcCond.m_nEventParamID = CEvPm1;
		rcCond.m_nPlanetID = CPlID1;
		rcCond.m_nGalaxyID = CGlID1;
		rcCond.m_nCharaID = CChID1;
		rcCond.m_nValue = CndVl1;
	}

	/// <summary>
	/// Same mapping for the condition-2 group, taken from CndID2, CEvPm2, CPlID2, CGlID2, CChID2
	/// and CndVl2.
	/// </summary>
	public void GetEventCond2(ref EventCondParameter rcCond)
	{
		rcCond.m_nCondID = CndID2;
		rcCond.m_nEventParamID = CEvPm2;
		rcCond.m_nPlanetID = CPlID2;
		rcCond.m_nGalaxyID = CGlID2;
		rcCond.m_nCharaID = CChID2;
		rcCond.m_nValue = CndVl2;
	}
};

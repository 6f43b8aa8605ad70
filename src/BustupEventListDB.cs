/*
 * Loads the bust-up event list table and builds two lookups from it. m_acEventInfo is indexed by
 * each entry's ID. m_acEventBootInfo holds one array per boot-point value of
 * BustupEventBootID.EBEBOOT. Read loads the resource once and hands the text to Deserial; GetInfo,
 * GetInfoNum and GetBootInfo then read the shared static arrays, with GetInfo falling back to
 * m_cEmptyInfo and GetBootInfo returning null before loading.
 */
using System.Collections.Generic;
using UnityEngine;

/** 
 * @brief バストアップイベント一覧マスターデータベース.
 */
public static class BustupEventListDB
{
	/// <summary>
	/// STEP_MIN shares 0 with STEP_NORMAL and STEP_MAX shares 2 with STEP_UNDEFINE, so 2 is both
	/// the upper bound and the undefined marker.
	/// </summary>
	public const int STEP_MIN	= 0;
	public const int STEP_NORMAL	= 0;
	public const int STEP_TIME	= 1;
	public const int STEP_MAX	= 2;
	public const int STEP_UNDEFINE	= 2;

	public static BustupEventListInfoMstd m_cMstd		= null;
	public static BustupEventListInfo m_cEmptyInfo		= new BustupEventListInfo();
	public static BustupEventListInfo[] m_acEventInfo		= null;
	/// <summary>
	/// One slot per boot value; each stays null until Deserial runs on a non-empty list.
	/// </summary>
	public static BustupEventListInfo[][] m_acEventBootInfo		= new BustupEventListInfo[(int)BustupEventBootID.EBEBOOT.eMAX][];

	/** 
	 * @brief JsonデシリアライズしてMstdテーブルを作る.
	 *
	 * @param strJson Json文字
	 *
	 * @return デシリアライズ成功返却  
	 */
	public static bool Deserial(string strJson)
	{
		m_cMstd = JsonUtil.Deserialize<BustupEventListInfoMstd>(strJson);
		if(m_cMstd == null)
		{
			return false;
		}
		int a_nSize = m_cMstd.data.Count;
		if(a_nSize > 0)
		{
			int a_nMaxID = 0;
			List<BustupEventListInfo> p_data = m_cMstd.data;
			for(int i = 0; i < a_nSize ;i++)
			{
				if(a_nMaxID < p_data[i].GetID())
				{
					a_nMaxID = p_data[i].GetID();
				}
			}
			m_acEventInfo = new BustupEventListInfo[a_nMaxID + 1];
			
			int a_nBootMax = (int)BustupEventBootID.EBEBOOT.eMAX;
			List<BustupEventListInfo>[] a_acBootBuf = new List<BustupEventListInfo>[a_nBootMax];
			//領域作成保護
			for(int i = 0;i < a_nBootMax ;i++)
			{
				// Every bucket is created, even unused ones, so ToArray below yields an empty
				// array rather than null.
				a_acBootBuf[i] = new List<BustupEventListInfo>(a_nMaxID);
			}
			
			for(int i = 0; i < a_nSize ;i++)
			{
				m_acEventInfo[p_data[i].GetID()] = p_data[i];
				// Entries with boot ID 0 or outside the enum range go only into the ID table, so
				// bucket 0 ends up as an empty array.
				if(p_data[i].GetBootID() > 0 && p_data[i].GetBootID() < a_nBootMax)
				{
					a_acBootBuf[p_data[i].GetBootID()].Add(p_data[i]);
				}
			}
			
			for(int i = 0;i < a_nBootMax ;i++)
			{
				m_acEventBootInfo[i] = a_acBootBuf[i].ToArray();
			}
		}
		return true;
	}

	/** 
	 * @brief リソースに格納してあるバストアップイベントリスト読み込み.
	 *
	 * @return 読み込みチェック  
	 */
	public static bool Read()
	{
		if(m_cMstd != null)
		{
			DBGLog.Print("[WARNING] BustupEventListDB.Read() : Arleady Read...");
			return false;
		}

		bool a_bRet = false;
		TextAsset a_TextAsset = Resources.Load("event/data/bustup_event_list_db", typeof(TextAsset)) as TextAsset;
		if(a_TextAsset == null)
		{
			DBGLog.Error("BustupEventListDB.Read() : Error...");
			DBGScrLog.DrawError("BustupEventListDB is File not found...");
			return false;
		}

		a_bRet = Deserial(a_TextAsset.text);

		if(a_bRet == false)
		{
			DBGLog.Error("BustupEventListDB.Read() : Error...");
			DBGScrLog.DrawError("BustupEventListDB is File not found...");
			return false;
		}

		DBGLog.Print("BustupEventListDB.Read() : Success!");
		return a_bRet;
	}


	/** 
	 * @brief 総データ数の取得.
	 *
	 * @return データ数  
	 */
	public static int GetInfoNum()
	{
		if(m_acEventInfo == null) return 0;
		// Returns the table length, which is max ID + 1 and includes empty slots; IDs 2 and 5 give
		// 6.
		return m_acEventInfo.Length;
	}
	/** 
	 * @brief インフォ情報取得.
	 *
	 * @param[in] nID ユニークID  
	 *
	 * @return 対象データがいなかった場合はm_cEmptyInfo情報取得  
	 */
	public static BustupEventListInfo GetInfo(int nID)
	{
		if(m_acEventInfo == null)
		{
			return m_cEmptyInfo;
		}
		if(nID < 0 || nID >= m_acEventInfo.Length)
		{
			return m_cEmptyInfo;
		}
		return m_acEventInfo[nID];
	}

	/** 
	 * @brief 起点箇所ID別に切り分けられたデータを返却.
	 *
	 * @param[in] eBoot 起点箇所ID  
	 *
	 * @return データ群  
	 */
	public static BustupEventListInfo[] GetBootInfo(BustupEventBootID.EBEBOOT eBoot)
	{
		if(m_cMstd == null)
		{
			return null;
		}
		return m_acEventBootInfo[(int)eBoot];
	}
}

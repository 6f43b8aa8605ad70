/*
 * Holds login bonus master data loaded from a JSON resource and looks up the gift for a given
 * date. Each LoginBonusData covers one year and month with parallel arrays: the position of a day
 * in Day selects the reward type, parameter and amount at the same position in the other arrays.
 * Start must be called explicitly, since the class is not a component; it registers the instance,
 * then loads loginbonus/login_bonus_db, and failures are only logged.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// プレゼント情報構造体
/// </summary>
public class LoginBonusInfo
{
	public EGIFT_TYPE m_eGiftType;
	public int m_nParameter;
	public int m_nAddNum;
}

/// <summary>
/// 1か月分のデータ
/// </summary>
public class LoginBonusData
{
	public int ID;

	public int Year;
	public int Month;
	public int[] Day;
	public int[] RwdTyp;
	public int[] Param;
	public int[] AddNum;


	public int GetID()
	{
		return ID;
	}


	public int GetYear()
	{
		return Year;
	}

	public int GetMonth()
	{
		return Month;
	}

	public int[] GetDay()
	{
		return Day;
	}

	public int[] RewardType()
	{
		return RwdTyp;
	}

	public int[] RewardParameter()
	{
		return Param;
	}

	public int[] GetAddNum()
	{
		return AddNum;
	}
}

/// <summary>
/// データベースのコード部分
/// </summary>
public class LoginBonusMasterData
{
	public string name;
	public string version;
	public List<LoginBonusData> data;
}

public class LoginBonusDB
{
	/* データ */
	public LoginBonusMasterData m_cLoginBonusData;

	/* クラスマクロ */
	public static LoginBonusDB s_cInstance = null;

	public bool LoadData(string strJson)
	{
		m_cLoginBonusData = JsonUtil.Deserialize<LoginBonusMasterData>(strJson);
		if (m_cLoginBonusData == null) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// ロードする際はここから
	/// </summary>
	public void Start()
	{
		// The instance is registered before loading, so EasyGetLoginBonus reaches it even if the
		// load fails, and then gets null.
		s_cInstance = this;
		bool bResult = false;
		TextAsset handle = Resources.Load("loginbonus/login_bonus_db", typeof(TextAsset)) as TextAsset;
		if(handle  == null)
		{
			Debug.Log("LoginBonusDB.Start() : Error!!");
			return; 
		}
		bResult = LoadData(handle.text);
		if(bResult == false)
		{
			Debug.Log("LoginBonusDB.Start() : Error!!");
		}
	}

	/// <summary> 
	/// static関数
	/// </summary>
	/// <returns>ボーナス情報.</returns>
	/// <param name="nYear">年.</param>
	/// <param name="nMonth">月.</param>
	/// <param name="nDay">日.</param>
	public static LoginBonusInfo EasyGetLoginBonus(int nYear, int nMonth, int nDay)
	{
		if(s_cInstance != null)
		{
			return s_cInstance.GetLoginBonus(nYear, nMonth, nDay);
		}
		return null;
	}

	/// <summary>
	/// 指定の日時のプレゼントを取得する。
	/// </summary>
	/// <returns>ボーナス情報.</returns>
	/// <param name="nYear">年.</param>
	/// <param name="nMonth">月.</param>
	/// <param name="nDay">日.</param>
	public LoginBonusInfo GetLoginBonus(int nYear, int nMonth, int nDay)
	{
		if(m_cLoginBonusData != null)
		{
			List<LoginBonusData> cLoginBonusData = m_cLoginBonusData.data;
			
			int nDataCnt = cLoginBonusData.Count;
			int nDataIdx = 0;
			// Only the first entry matching the year and month is used; no match, or no loaded
			// data, returns null.
			for(int i = 0; i < nDataCnt; i++)
			{
				if( (cLoginBonusData[i].GetYear() == nYear)
				    &&(cLoginBonusData[i].GetMonth() == nMonth))
				{
					LoginBonusInfo loginBonusInfo = new LoginBonusInfo();

					int[] anDay = cLoginBonusData[i].GetDay();
					int nDayCnt = anDay.Length;
					bool bDayFlg = false;
					for(nDataIdx = 0; nDataIdx < nDayCnt; nDataIdx++)
					{
						if(anDay[nDataIdx] == nDay)
						{
							bDayFlg = true;
							break;
						}
					}
					if(bDayFlg == false)
					{
						// A day missing from the month's list falls back to the last listed day;
						// for example, Day = {1, 2, 3} with nDay = 5 uses index 2.
						nDataIdx = nDayCnt-1;
					}
					
					// RwdTyp, Param and AddNum must be at least as long as Day for this shared
					// index to be valid.
					loginBonusInfo.m_eGiftType = (EGIFT_TYPE)cLoginBonusData[i].RewardType()[nDataIdx];
					loginBonusInfo.m_nParameter = cLoginBonusData[i].RewardParameter()[nDataIdx];
					loginBonusInfo.m_nAddNum = cLoginBonusData[i].GetAddNum()[nDataIdx];
					return loginBonusInfo;
				}
			}
		}
		return null;
	}
};

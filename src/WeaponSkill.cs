/*
 * Defines JSON-shaped master data for weapon skills, skill sets and the weapon-ball shop, plus
 * WeaponSkillDB, which holds one deserialized root of each. The three loaders are independent, and
 * each returns false only when deserialization yields null. Skill and skill-set lookups take
 * 1-based IDs and return null when the ID is out of range or the data is not loaded. The two shop
 * queries scan the shop rows in array order and use the first row whose mix count covers the
 * requested count.
 */
using UnityEngine;

///////////////////////////////////////////////////////////////////////////////
///
/// クラス
///		WeaponSkill
/// 用途
///		武器スキル
///	
///////////////////////////////////////////////////////////////////////////////
public class WeaponSkill
{
	public string Name = "-";		//スキル名.

	public WeaponSkill()
	{
	}
}

///////////////////////////////////////////////////////////////////////////////
///
/// クラス
///		WeaponSkillMstd
/// 用途
///		武器スキルテーブルのマスターデータ
///	
///////////////////////////////////////////////////////////////////////////////
public class WeaponSkillMstd
{
	public string			name;
	public string			version;
	public WeaponSkillData[]	data;
}

public class WeaponSkillData
{
	public int				ID;
	public int OpnID;
	public int OpnVl;
	public int OpnTx;
	public int GrwID;
	public int GrwVl;
	public int GrwTx;

	public int GetOpenID()
	{
		return OpnID;
	}

	public int GetOpenValue()
	{
		return OpnVl;
	}

	public int GetOpenTextID()
	{
		return OpnTx;
	}

	public int GetGrowID()
	{
		return GrwID;
	}

	public int GetGrowValue()
	{
		return GrwVl;
	}

	public int GetGrowTextID()
	{
		return GrwTx;
	}
}

public class WeaponSkillTblMstd
{
	public string			name;
	public string			version;
	public WeaponSkillTblData[]	data;
}

public class WeaponSkillTblData
{
	public int[] st;
	public int mny;

	/// <summary>
	/// スキルの欠片を取得
	/// </summary>
	/// <returns>The skill I.</returns>
	/// <param name="nSet">N set.</param>
	public int GetSkillID(int nSet)
	{
		// nSet is used directly as a zero-based index into st.
		return st[nSet];
	}

	public int GetMoney()
	{
		return mny;
	}
}

public class WeaponSkillShopMstd
{
	public string			name;
	public string			version;
	public WeaponSkillShopData[]	data;
}

public class WeaponSkillShopData
{
	public int mxc;
	public int mix;
	public int sell;

	public int GetMixMoney()
	{
		return mix;
	}

	public int GetMixCount()
	{
		return mxc;
	}

	public int GetSellMoney()
	{
		return sell;
	}
}

public class WeaponSkillDB
{
	public WeaponSkillMstd m_cWeaponSkill;
	public WeaponSkillTblMstd m_cWeaponSkillTbl;
	public WeaponSkillShopMstd m_cWeaponSkillShop;

	public bool LoadSkillData(string strJson)
	{
		// A null result leaves m_cWeaponSkill null, and GetSkillData then returns null.
		m_cWeaponSkill = JsonUtil.Deserialize<WeaponSkillMstd>(strJson); 
		if (m_cWeaponSkill == null)
		{
			return false;
		}

		return true;
	}

	public bool LoadSkillTblData(string strJson)
	{
		m_cWeaponSkillTbl = JsonUtil.Deserialize<WeaponSkillTblMstd>(strJson); 
		if (m_cWeaponSkillTbl == null)
		{
			return false;
		}
		 
		return true;
	}

	public bool LoadSkillShopData(string strJson)
	{
		m_cWeaponSkillShop = JsonUtil.Deserialize<WeaponSkillShopMstd>(strJson); 
		if (m_cWeaponSkillShop == null)
		{
			return false;
		}
		 
		return true;
	}

	public WeaponSkillData GetSkillData(int nSkillID)
	{
		if (m_cWeaponSkill != null && m_cWeaponSkill.data != null)
		{
			// IDs are 1-based, so nSkillID 1 reads data[0]. An ID of 0, a negative ID, or an ID
			// past the array end returns null.
			nSkillID--;
			if (nSkillID >= 0 && nSkillID < m_cWeaponSkill.data.Length)
			{
				return m_cWeaponSkill.data[nSkillID];
			}
		}
		return null;
	}

	public WeaponSkillTblData GetSkillSetData(int nSkillsetID)
	{
		if (m_cWeaponSkillTbl != null && m_cWeaponSkillTbl.data != null)
		{
			// Skill-set IDs follow the same 1-based rule as skill IDs.
			nSkillsetID--;
			if (nSkillsetID >= 0 && nSkillsetID < m_cWeaponSkillTbl.data.Length)
			{
				return m_cWeaponSkillTbl.data[nSkillsetID];
			}
		}
		return null;
	}

	/// <summary>
	/// Gets the weapon ball sell money.
	/// </summary>
	/// <returns>The weapon ball sell money.</returns>
	public int GetWeaponBallSellMoney(int nMinCount)
	{
		int nRet = 0;
		if (m_cWeaponSkillShop != null && m_cWeaponSkillShop.data != null)
		{
			int nMax = m_cWeaponSkillShop.data.Length;
			// The result starts as the last row's sell price, which covers counts above every
			// row's mxc. The loop then takes the first row whose mxc is at least nMinCount. With
			// mxc values 3, 6 and 10, a count of 5 gives the second row, and a count of 12 keeps
			// the last row's price.
			nRet = m_cWeaponSkillShop.data[nMax - 1].GetSellMoney();
			for (int i = 0; i < nMax; ++i)
			{
				WeaponSkillShopData cData = m_cWeaponSkillShop.data[i];
				if (cData != null)
				{
					if (nMinCount <= cData.GetMixCount())
					{
						nRet = cData.GetSellMoney();
						break;
					}
				}
			}
		}
		return nRet;
	}

	/// <summary>
	/// 武器の欠片合成金額を取得する.
	/// </summary>
	/// <returns>The weapon ball mix money.</returns>
	/// <param name="nMinCount">N minimum count.</param>
	public int GetWeaponBallMixMoney(int nMinCount)
	{
		int nRet = 0;
		if (m_cWeaponSkillShop != null && m_cWeaponSkillShop.data != null)
		{
			int nMax = m_cWeaponSkillShop.data.Length;
			// Uses the same row choice as the sell price but returns the mix price. The result is
			// 0 only when the shop data is not loaded.
			nRet = m_cWeaponSkillShop.data[nMax - 1].GetMixMoney();
			for (int i = 0; i < nMax; ++i)
			{
				WeaponSkillShopData cData = m_cWeaponSkillShop.data[i];
				if (cData != null)
				{
					if (nMinCount <= cData.GetMixCount())
					{
						nRet = cData.GetMixMoney();
						break;
					}
				}
			}
		}
		return nRet;
	}
}

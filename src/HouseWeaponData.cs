/*
 * Weapon master records come in as a list under WeaponMstd. Each WeaponDB record exposes its
 * fields through getters, and GetModelName picks one of six model-name fields from an attribute
 * number. WeaponData is a separate mutable holder whose values are written and read through paired
 * Set/Get methods. None of these types loads, validates or derives its values.
 */
using UnityEngine;
using System.Collections.Generic;

///////////////////////////////////////////////////////////////////////////////
///
/// クラス
///		WeaponMstd
/// 用途
///		武器のマスターデータ
///	
///////////////////////////////////////////////////////////////////////////////
public class WeaponMstd
{
	public string name;
	public string version;
	/// <summary>
	/// Each entry is one WeaponDB record, kept in the order the source data supplies.
	/// </summary>
	public List<WeaponDB> data;	// 武器のデータ
}

///////////////////////////////////////////////////////////////////////////////
///
/// クラス
///		WeaponDB
/// 用途
///		武器のデータベース
///	
///////////////////////////////////////////////////////////////////////////////
public class WeaponDB
{
	public int ID;          // 武器ID
	public string mdlnm;    // モデル名
	public string name;     // 名称
	public string mdnmf;    // モデル名（炎属性）
	public string mdnmw;    // モデル名（水属性）
	public string mdnmi;    // モデル名（氷属性）
	public string mdnmt;    // モデル名（雷属性）
	public string mdnmg;    // モデル名（草属性）
	public float swd;       // スイングドーラン距離
	public float htd;       // ヒットドーラン距離
	public int attk;        // ATK値
	public int wegt;        // 重さ値
	public float dams;		// ダメージ補正オフセット
	/// <summary>
	/// Read through GetCritical, which treats the argument as a zero-based index into this array.
	/// </summary>
	public int[] crcl;		// 画面エフェクトのID.
	public int trype;		// 武器のタイプ.
	public int hand;		// 使用できる手.
	public int dms;			// ダメージ音.
	public int sktb;		// 基本スキルID.
	public int htyp;		// ヒット方式	
	public string cmnt;		// コメント

	//ID取得.
	public int GetID()
	{
		return ID;
	}

	//モデル名取得.
	public string GetModelName(int nAttr)
	{
		//素.
		if (nAttr == 0 || nAttr == 1)
		{
			// Attributes 0 and 1 share the base model name. Values 2 through 6 each pick their own
			// field, for example nAttr 4 returns mdnmi. Any other number reaches the final return
			// and also gets mdlnm.
			return mdlnm;
		}
		//炎属性.
		else if (nAttr == 2)
		{
			return mdnmf;
		}
		//水属性.
		else if (nAttr == 3)
		{
			return mdnmw;
		}
		//氷属性.
		else if (nAttr == 4)
		{
			return mdnmi;
		}
		//雷属性.
		else if (nAttr == 5)
		{
			return mdnmt;
		}
		//草属性.
		else if (nAttr == 6)
		{
			return mdnmg;
		}

		//ありえないんだけど一応書いておく.
		return mdlnm;
	}

	//名称取得.
	public string GetName()
	{
		return name;
	}

	//スイングドーラン距離取得.
	public float GetSwingDistance()
	{
		return swd;
	}

	//ヒットドーラン距離取得.
	public float GetHitDistance()
	{
		return htd;
	}

    //ATK値取得.
	public int GetAttack()
	{
		return attk;
	}

    //重さ値取得.
	public int GetWeight()
	{
		return wegt;
	}

	// ダメージ補正オフセット値取得.
	public float GetAttackOffset()
	{
		return dams;
	}

	//クリティカルエフェクト値取得.
	public int GetCritical(int nID)
	{
		// An index outside the array returns 0 instead of throwing. For example, nID 3 on a
		// three-element crcl gives 0, and nID 2 gives crcl[2].
		if (nID >= 0 && nID < crcl.Length)
		{
			return crcl[nID];
		}
		return 0;
	}

	//武器タイプ取得.
	public int GetWeaponType()
	{
		return trype;
	}

	//使用できる手取得.
	public int GetHand()
	{
		return hand;
	}

	//コメント取得.
	public string GetComment()
	{
		return cmnt;
	}

	//ダメージ音取得.
	public int GetDamageSEID()
	{
		return dms;
	}

	// 基本スキルID値取得.
	public int GetSkillTabelID()
	{
		return sktb;
	}

	// ヒット方式
	public int GetHItTypeID()
	{
		return htyp;
	}
}

///////////////////////////////////////////////////////////////////////////////
///
/// クラス
///		WeaponData
/// 用途
///		武器のデータ
///	
///////////////////////////////////////////////////////////////////////////////
public class WeaponData
{
    /// <summary>
    /// The fields are public, so the setters below are not the only way to change them. m_nLevel
    /// has no accessor in this class.
    /// </summary>
    public int m_nID;
	public int m_nAttack;
	public int m_nWeight;
	public int m_nAttributes;
	public int m_nAttrLevel;
	public int m_nLevel;
	public float m_fAttackOffset;


	//ID設定.
	public void SetID(int nID)
	{
		m_nID = nID;
	}
	//ID取得.
	public int GetID()
	{
		return m_nID;
	}

    //ATK値設定.
	public void SetAttack(int nAttack)
	{
		m_nAttack = nAttack;
	}
    //ATK値取得.
	public int GetAttack()
	{
		return m_nAttack;
	}

    //重さ値設定.
	public void SetWeight(int nWeight)
	{
		m_nWeight = nWeight;
	}
    //重さ値取得.
	public int GetWeight()
	{
		return m_nWeight;
	}

	//属性Lv値設定.
	public void SetAttrLevel(int nAttrLevel)
	{
		m_nAttrLevel = nAttrLevel;
	}
	//属性Lv値取得.
	public int GetAttrLevel()
	{
		return m_nAttrLevel;
	}

	//属性情報設定.
	public void SetAttributes(int nAttributes)
	{
		m_nAttributes = nAttributes;
	}
	//属性情報取得.
	public int GetAttributes()
	{
		return m_nAttributes;
	}

	// ダメージ補正オフセット値設定.
	public void SetAttackOffset(float fOffset)
	{
		m_fAttackOffset = fOffset;
	}
	// ダメージ補正オフセット値取得.
	public float GetAttackOffset()
	{
		return m_fAttackOffset;
	}
}

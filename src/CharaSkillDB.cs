/// <summary>
/// キャラクタースキルテーブルのマスターデータ（Chara/Data/chara_skill_db）.
/// </summary>
public class CharaSkillMstd
{
	/// <summary>
	/// The three master classes share one shape; only the element type of data differs.
	/// </summary>
	public string				name;
	public string				version;
	public CharaSkillData[]		data;
}

/// <summary>
/// スキルボードテーブルのマスターデータ（Chara/Data/chara_skillset_db）.
/// </summary>
public class CharaSkillTblMstd
{
	public string				name;
	public string				version;
	public CharaSkillTblData[]	data;
}

/// <summary>
/// スキルアイテムの金額テーブルのマスターデータ（Chara/Data/chara_skillshop_db）.
/// </summary>
public class CharaSkillShopMstd
{
	public string				name;
	public string				version;
	public CharaSkillShopData[]	data;
}

/// <summary>
/// スキルアイテムの金額の1行. レア度順.
/// </summary>
public class CharaSkillShopData
{
	/// <summary>
	/// One rarity's prices; both are returned as stored, and a missing row makes the price getters
	/// below return 0.
	/// </summary>
	public int mix;		// 合成金額
	public int sell;	// 売却金額

	public int GetMixMoney(){ return mix; }
	public int GetSellMoney(){ return sell; }
}

/// <summary>
/// キャラクタースキルテーブル（WeaponSkillDB と同じ作り）.
/// </summary>
public class CharaSkillDB
{
	/// <summary>
	/// Each table is set only by its own Load method and stays null until then, in which case the
	/// lookups return null and the price getters 0.
	/// </summary>
	public CharaSkillMstd		m_cCharaSkill;
	public CharaSkillTblMstd	m_cCharaSkillTbl;
	public CharaSkillShopMstd	m_cCharaSkillShop;

	/// <summary>
	/// A null result also clears the field, so a failed reload drops the table loaded earlier.
	/// </summary>
	public bool LoadSkillData( string strJson )
	{
		m_cCharaSkill = JsonUtil.Deserialize<CharaSkillMstd>( strJson );
		if( m_cCharaSkill == null ){ return false; }
		return true;
	}

	public bool LoadSkillTblData( string strJson )
	{
		m_cCharaSkillTbl = JsonUtil.Deserialize<CharaSkillTblMstd>( strJson );
		if( m_cCharaSkillTbl == null ){ return false; }
		return true;
	}

	/// <summary>
	/// The three Load methods can run in any order, since each fills only its own field.
	/// </summary>
	public bool LoadSkillShopData( string strJson )
	{
		m_cCharaSkillShop = JsonUtil.Deserialize<CharaSkillShopMstd>( strJson );
		if( m_cCharaSkillShop == null ){ return false; }
		return true;
	}

	public CharaSkillData GetSkillData( int nSkillID )
	{
		if( m_cCharaSkill != null && m_cCharaSkill.data != null )
		{
			// Skill IDs are 1-based: ID 3 reads data[2], while 0, negatives or IDs past the end
			// return null.
			nSkillID--;
			if( nSkillID >= 0 && nSkillID < m_cCharaSkill.data.Length )
			{
				return m_cCharaSkill.data[nSkillID];
			}
		}
		return null;
	}

	public CharaSkillTblData GetSkillSetData( int nSkillsetID )
	{
		if( m_cCharaSkillTbl != null && m_cCharaSkillTbl.data != null )
		{
			// Skill board IDs are 1-based in the same way as skill IDs.
			nSkillsetID--;
			if( nSkillsetID >= 0 && nSkillsetID < m_cCharaSkillTbl.data.Length )
			{
				return m_cCharaSkillTbl.data[nSkillsetID];
			}
		}
		return null;
	}

	/// <summary>
	/// スキルアイテムの合成金額を取得する.
	/// </summary>
	public int GetSkillItemMixMoney( int nRare )
	{
		// A missing row also yields 0, so 0 alone does not show that the rarity exists in the
		// table.
		CharaSkillShopData	cData = GetShopData( nRare );
		if( cData != null ){ return cData.GetMixMoney(); }
		return 0;
	}

	/// <summary>
	/// スキルアイテムの売却金額を取得する.
	/// </summary>
	public int GetSkillItemSellMoney( int nRare )
	{
		CharaSkillShopData	cData = GetShopData( nRare );
		if( cData != null ){ return cData.GetSellMoney(); }
		return 0;
	}

	// レア度の金額データ
	private CharaSkillShopData GetShopData( int nRare )
	{
		if( m_cCharaSkillShop != null && m_cCharaSkillShop.data != null )
		{
			// Rarity is 1-based; rare 1 reads data[0], and an unknown rarity gives no row (price 0).
			int	nIndex = nRare - 1;
			if( nIndex >= 0 && nIndex < m_cCharaSkillShop.data.Length )
			{
				return m_cCharaSkillShop.data[nIndex];
			}
		}
		return null;
	}
}

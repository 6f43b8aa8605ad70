/*
 * Loads four JSON master tables (weapons, parts, colours and life levels) from Resources text
 * assets and serves them through static getters that all read one shared instance. CreateInstance
 * has to run, and LoadData has to succeed, before lookups return loaded rows. Until an instance
 * exists, every getter falls back to null, 0 or an empty string.
 */
using UnityEngine;

/// <summary>
/// お寿司屋武器データベース
/// </summary>
public class SushiStallDBManager
{
	/// <summary>
	/// The static getters read this instance. Each CreateInstance call replaces it.
	/// </summary>
	public static SushiStallDBManager	s_cInstance;				//!< インスタンス
	/// <summary>
	/// LoadData replaces each table object outright, so these initial objects only stand in until a
	/// load succeeds.
	/// </summary>
	private SushiStallWeaponDataMst		m_SushiStallWeaponMst = new SushiStallWeaponDataMst();
	private SushiStallDataMst			m_PartsMst = new SushiStallDataMst();
	private SushiStallColorDataMst		m_ColorMst = new SushiStallColorDataMst();
	private SushiStallLifeDataMst		m_LifeMst = new SushiStallLifeDataMst();


	//! コンストラクタ
	public SushiStallDBManager() { }

	/// <summary>
	/// インスタンスを生成します.
	/// </summary>
	/// <returns>The instance.</returns>
	public static SushiStallDBManager CreateInstance()
	{
		// Any earlier instance and its loaded tables are dropped, so LoadData must be called again
		// on the new one.
		s_cInstance = new SushiStallDBManager();
		return s_cInstance;
	}

	/// <summary>
	/// データを読み込む.
	/// </summary>
	public bool LoadData()
	{
		//お寿司屋武器
		TextAsset textasset = Resources.Load("SushiStall/SushiStallWeapon", typeof(TextAsset)) as TextAsset;
		// A missing asset or a null deserialization result ends the load with false at once. A
		// null result also leaves that table field null, and tables later in the sequence keep
		// their previous objects.
		if( textasset ) {
			m_SushiStallWeaponMst = JsonUtil.Deserialize<SushiStallWeaponDataMst>( textasset.text );
			if( m_SushiStallWeaponMst == null ) { return false; }
		} else {
			return false;
		}
		//お寿司屋パーツ
		textasset = Resources.Load("SushiStall/SushiStallParts", typeof(TextAsset)) as TextAsset;
		if( textasset ) {
			m_PartsMst = JsonUtil.Deserialize<SushiStallDataMst>( textasset.text );
			if( m_PartsMst == null ) { return false; }
		} else {
			return false;
		}
		//お寿司屋武器カラーデータ
		textasset = Resources.Load("SushiStall/SushiStallColor", typeof(TextAsset)) as TextAsset;
		if( textasset ) {
			m_ColorMst = JsonUtil.Deserialize<SushiStallColorDataMst>( textasset.text );
			if( m_ColorMst == null ) { return false; }
		} else {
			return false;
		}
		//お寿司屋武器Lifeデータ
		textasset = Resources.Load("SushiStall/SushiStallLife", typeof(TextAsset)) as TextAsset;
		if( textasset ) {
			m_LifeMst = JsonUtil.Deserialize<SushiStallLifeDataMst>( textasset.text );
			if( m_LifeMst == null ) { return false; }
		} else {
			return false;
		}
		// Reached only when all four tables loaded and deserialized to non-null objects.
		return true;
	}

	/// <summary>
	/// お寿司屋武器データを取得する（IDから）
	/// </summary>
	public static SushiStallWeaponData GetWeaponData(int nID)
	{
		if( s_cInstance!=null ) {
			// Linear scan by ID. If IDs are duplicated, the first row in file order wins.
			for( int i=0 ; i<s_cInstance.m_SushiStallWeaponMst.data.Count ; i++ ) {
				if( s_cInstance.m_SushiStallWeaponMst.data[i].ID == nID ) {
					return s_cInstance.m_SushiStallWeaponMst.data[i];
				}
			}
		}
		return null;
	}
	/// <summary>
	/// お寿司屋武器データを取得する（数を取得）
	/// </summary>
	public static int GetWeaponDataCount()
	{
		if( s_cInstance!=null ) {
			return s_cInstance.m_SushiStallWeaponMst.data.Count;
		}
		return 0;
	}
	/// <summary>
	/// お寿司屋武器データを取得する（Indexから）
	/// </summary>
	public static SushiStallWeaponData GetWeaponDataByIndex(int nIndex)
	{
		// The index is range-checked against the weapon list, so any position outside 0..Count-1
		// yields null instead of an exception.
		if( s_cInstance!=null && 0<=nIndex && nIndex<s_cInstance.m_SushiStallWeaponMst.data.Count ) {
			return s_cInstance.m_SushiStallWeaponMst.data[nIndex];
		}
		return null;
	}
	/// <summary>
	/// お寿司屋パーツデータを取得する（IDから）
	/// </summary>
	public static SushiStallData GetPartsData(int nID)
	{
		if( s_cInstance!=null ) {
			// Linear scan by ID, as for weapons; the first matching row is returned.
			for( int i=0 ; i<s_cInstance.m_PartsMst.data.Count ; i++ ) {
				if( s_cInstance.m_PartsMst.data[i].ID == nID ) {
					return s_cInstance.m_PartsMst.data[i];
				}
			}
		}
		return null;
	}
	/// <summary>
	/// お寿司屋パーツデータを取得する（数を取得）
	/// </summary>
	public static int GetPartsDataCount()
	{
		if( s_cInstance!=null ) {
			return s_cInstance.m_PartsMst.data.Count;
		}
		return 0;
	}
	/// <summary>
	/// お寿司屋パーツデータを取得する（Indexから）
	/// </summary>
	public static SushiStallData GetPartsDataByIndex(int nIndex)
	{
		if( s_cInstance!=null && 0<=nIndex && nIndex<s_cInstance.m_PartsMst.data.Count ) {
			return s_cInstance.m_PartsMst.data[nIndex];
		}
		return null;
	}

	/// <summary>
	/// カラー数を取得
	/// </summary>
	public static int GetColorCount()
	{
		// The extra null check covers a colour table left null by a failed LoadData.
		if( s_cInstance != null && s_cInstance.m_ColorMst!=null ) {
			return s_cInstance.m_ColorMst.data.Count;
		}
		return 0;
	}
	/// <summary>
	/// カラー値段を取得
	/// </summary>
	public static int GetColorPrice(int nId)
	{
		// The colour id is used directly as a list position, so nId 2 reads the third colour row
		// rather than a row whose ID is 2.
		if( s_cInstance != null && s_cInstance.m_ColorMst!=null && nId<s_cInstance.m_ColorMst.data.Count ) {
			return s_cInstance.m_ColorMst.data[nId].Price;
		}
		return 0;
	}
	/// <summary>
	/// カラー名を取得
	/// </summary>
	public static string GetColorName(int nId)
	{
		// Reads the same row position as GetColorPrice, so a price and a name fetched with one id
		// belong to the same entry.
		if( s_cInstance != null && s_cInstance.m_ColorMst!=null && nId<s_cInstance.m_ColorMst.data.Count ) {
			return s_cInstance.m_ColorMst.data[nId].Name;
		}
		return string.Empty;
	}

	/// <summary>
	///333-10 お寿司屋さんLifeの値段を取得する
	/// </summary>
	public static int GetLifePrice(int nLv)
	{
		// The level is a list position: level 0 reads the first life row and level 3 reads the
		// fourth.
		if( s_cInstance != null && s_cInstance.m_LifeMst!=null && nLv<s_cInstance.m_LifeMst.data.Count ) {
			return s_cInstance.m_LifeMst.data[nLv].Price;
		}
		return 0;
	}
	/// <summary>
	/// 333-10 お寿司屋さんLifeを取得する
	/// </summary>
	public static int GetLife(int nLv)
	{
		if( s_cInstance != null && s_cInstance.m_LifeMst!=null && nLv<s_cInstance.m_LifeMst.data.Count ) {
			return s_cInstance.m_LifeMst.data[nLv].Life;
		}
		return 0;
	}
}

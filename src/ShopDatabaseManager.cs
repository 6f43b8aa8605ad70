using UnityEngine;

/// <summary>
/// ショップデータベース.
/// Holds the food, lottery, charge shop and in-game shop tables. GameDataManager creates it, starts
/// it and requests the load; before CreateInstance, GetInstance returns null.
/// </summary>
public class ShopDatabaseManager
{
	/// <summary>
	/// 読み込みの器. Each table file is { "name": ..., "version": ..., "data": [ rows ] }, like the other
	/// masters.
	/// </summary>
	private class ShopMst<T>
	{
		public string name;
		public string version;
		public T[] data;
	}

	/// <summary>
	/// ロード完了フラグ.
	/// </summary>
	private bool m_bLoaded = false;

	private ShopFood[]			m_acFood;
	private LotteryShopData[]	m_acLotteryChara;
	private LotteryShopData[]	m_acLotterySkill;
	private ChargeShopData[]	m_acChargeShop;
	private InGameShopData[]	m_acInGameShop;

	static ShopDatabaseManager s_cInstance = null;

	private ShopDatabaseManager()
	{
	}

	/// <summary>
	/// インスタンスを作成.
	/// </summary>
	public static ShopDatabaseManager CreateInstance()
	{
		if( s_cInstance == null )
		{
			s_cInstance = new ShopDatabaseManager();
		}
		return s_cInstance;
	}

	/// <summary>
	/// インスタンスを取得.
	/// </summary>
	public static ShopDatabaseManager GetInstance()
	{
		return s_cInstance;
	}

	/// <summary>
	/// 初期処理.
	/// </summary>
	public void Start()
	{
		m_bLoaded = false;
	}

	/// <summary>
	/// ショップデータベースを読み込む.
	/// Every table is tried; a missing or unreadable one leaves its list null and the result false,
	/// and a later call tries again.
	/// </summary>
	/// <returns>false 読み込み失敗.</returns>
	public bool LoadRequest()
	{
		if( m_bLoaded )
		{
			return true;
		}

		bool bResult = true;
		bResult &= Load( ResourcesDefine.FOOD_DB, ref m_acFood );
		bResult &= Load( ResourcesDefine.LOTTERY_CHARA_DB, ref m_acLotteryChara );
		bResult &= Load( ResourcesDefine.LOTTERY_SKILL_DB, ref m_acLotterySkill );
		bResult &= Load( ResourcesDefine.CHARGE_SHOP_DB, ref m_acChargeShop );
		bResult &= Load( ResourcesDefine.INGAME_SHOP_DB, ref m_acInGameShop );
		m_bLoaded = bResult;

		if( bResult == false )
		{
			Debug.Log( "ShopDatabaseManager.LoadRequest() : Error!!" );
		}
		return bResult;
	}

	private static bool Load<T>( string strPath, ref T[] acData )
	{
		TextAsset cText = Resources.Load( strPath, typeof(TextAsset) ) as TextAsset;
		if( cText == null )
		{
			return false;
		}
		ShopMst<T> cMst = JsonUtil.Deserialize< ShopMst<T> >( cText.text );
		if( cMst == null || cMst.data == null )
		{
			return false;
		}
		acData = cMst.data;
		return true;
	}

	/// <summary>
	/// お寿司のデータを取得する. null when the ID is unknown.
	/// </summary>
	public ShopFood GetFood( int nFoodID )
	{
		if( m_acFood != null )
		{
			for( int i = 0; i < m_acFood.Length; i++ )
			{
				if( m_acFood[i] != null && m_acFood[i].ID == nFoodID )
				{
					return m_acFood[i];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// お寿司のアイコン名を取得する. Empty when there is no instance or no such food.
	/// </summary>
	public static string EasyGetFoodIconName( int nFoodID )
	{
		if( s_cInstance == null )
		{
			return string.Empty;
		}
		ShopFood cFood = s_cInstance.GetFood( nFoodID );
		if( cFood == null )
		{
			return string.Empty;
		}
		return cFood.TexName;
	}

	/// <summary>
	/// キャラガチャの価格データ.
	/// </summary>
	public LotteryShopData GetLotteryChara( int nLotteryID )
	{
		return FindLottery( m_acLotteryChara, nLotteryID );
	}

	/// <summary>
	/// スキルガチャの価格データ.
	/// </summary>
	public LotteryShopData GetLotterySkill( int nLotteryID )
	{
		return FindLottery( m_acLotterySkill, nLotteryID );
	}

	private static LotteryShopData FindLottery( LotteryShopData[] acData, int nLotteryID )
	{
		if( acData != null )
		{
			for( int i = 0; i < acData.Length; i++ )
			{
				if( acData[i] != null && acData[i].ID == nLotteryID )
				{
					return acData[i];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// 課金商品リスト (表示順). null until loaded.
	/// </summary>
	public ChargeShopData[] GetChargeShopList()
	{
		return m_acChargeShop;
	}

	/// <summary>
	/// ゲーム内ショップリスト (表示順). null until loaded.
	/// </summary>
	public InGameShopData[] GetInGameShopList()
	{
		return m_acInGameShop;
	}
}

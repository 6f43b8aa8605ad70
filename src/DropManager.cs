/*
 * Loads the drop tables, then turns a drop table ID into a filled DropItemInfo. Start must run
 * first. It publishes the singleton that the static Easy helpers go through, builds a pool of 128
 * reusable DropItemInfo objects, and loads the table from Resources. CreateDropInfo validates the
 * ID, takes a pooled result when the caller passes none, and SetupDropItemInfo fills it from the
 * record's random rolls.
 */
using UnityEngine;

//ドロップ情報管理クラス
public class DropManager
{
	/// <summary>
	/// This 128 is the size of the result pool, separate from DropItemInfo's per-result limit of 16
	/// food slots.
	/// </summary>
	public const int DROP_FOOD_MAX					= 128;	//食材アイテム　最大ドロップ検討個数（敵から設定されてくる値に対しての上限値）
	public const int DROP_REVISION_ATTRIBUTE		= 5;	//プレイヤ武器属性による補正値
	public const int DROP_REVISION_TYPE				= 5;	//プレイヤ武器タイプによる補正値
	public const int DROP_REVISION_SIZE_MAX			= 5;	//最大食材ドロップ数の補正値
	
	private DropItemData[]		m_acDropItem;		//ドロップ情報
	private int					m_nDropNum;			//ドロップ数

	private	DropItemDB			m_cDropItemDB	= new DropItemDB();

	private DropItemInfo[]		m_acDropInfo	= new DropItemInfo[DROP_FOOD_MAX];

	public DropManager()
	{
	}

	public static DropManager s_cInstance = null;
	public void Start()
	{
		s_cInstance = this;
		ResetDropInfo();
		
		LoadData();
	}

    //ドロップ情報リセット
    public void ResetDropInfo()
    {
		ResetDropFood();
    }

	public static void	EasyResetDropInfo()
	{
		if( s_cInstance != null ){
			s_cInstance.ResetDropInfo();
		}
	}
	
	private void	ResetDropFood()
	{
		// Resetting the counter hands every pooled object out again, so results obtained before a
		// reset get overwritten by later drops.
		m_nDropNum = 0;
		for( int i = 0; i < DROP_FOOD_MAX; i++ )
		{
			// Pool entries are allocated only on the first reset; later resets just clear them.
			if( m_acDropInfo[i] == null )
			{
				m_acDropInfo[i] = new DropItemInfo();
				m_acDropInfo[i].ResetData();
			}
			else{
				m_acDropInfo[i].ResetData();
			}
		}		
	}

	//ドロップ情報追加
	private DropItemInfo		AddDropItemInfo()
	{
		DropItemInfo	pRes = null;
		
		// Once all 128 pooled entries are handed out, null is returned until the next reset.
		if( m_nDropNum >= DROP_FOOD_MAX ){
			Debug.Log( "DropManager.AddDropFoodInfo() : OverFlow!!" );
			return	null;
		}
	
		pRes = m_acDropInfo[m_nDropNum];
		m_nDropNum++;
		
		return	pRes;
	}


	public bool	LoadData()
	{
		bool		bFileDataNoEx;				// ファイルデータの有無	(true=成功, false=失敗

		TextAsset pTextAsset = Resources.Load("drop/data/drop_food_db", typeof (TextAsset)) as TextAsset;

		bFileDataNoEx = false;

		if (pTextAsset != null) {

			bFileDataNoEx = m_cDropItemDB.LoadData(pTextAsset.text);
			if(bFileDataNoEx) {
				// The records are stored in an array indexed directly by ID and sized maxID+1;
				// unused indices stay null. When two records share an ID, the later one wins.
				// Example: IDs {3,7} give length 8 with slots 3 and 7 filled.
				int		dataNum = m_cDropItemDB.m_cDropItem.data.Count;
				
				if(dataNum > 0) {
				
					int		maxID = 0;
					DropItemData[] list = m_cDropItemDB.m_cDropItem.data.ToArray();
					for(int i = 0;i < dataNum;i++) {
						if(maxID < list[i].GetID()) {
							maxID = list[i].GetID();
						}
					}
					m_acDropItem = new DropItemData[maxID+1];
					
					for(int i = 0;i < dataNum;i++) {
						m_acDropItem[list[i].GetID()] = list[i];
					}
				}
			} else {
				Debug.Log( "DropManager.LoadData() : Error!!" );
			}
		}

		return bFileDataNoEx;
	}

	//キャラクター情報からドロップデータを作ります
	public static void	EasyCreateDropInfoForCharacter(ref DropItemInfo rcDrop, int nParamID, int nSizeRev )
	{
		if( s_cInstance != null )
		{
			int		nDropID = 0;
			CharaData	cCD = CharaData.s_cInstance;
			// The character's parameter data supplies the drop table ID, and nSizeRev is passed
			// through unchanged.
			CharaParamData	cParam = cCD.GetCharaParam( nParamID );
			
			nDropID = cParam.GetDropFood();
			
			s_cInstance.CreateDropInfo( ref rcDrop, nDropID, nSizeRev );
		}
	}

	//ドロップデータを作ります
	public static void	EasyCreateDropInfo(ref DropItemInfo rcDrop, int nDropID )
	{
		if( s_cInstance != null )
		{
			s_cInstance.CreateDropInfo( ref rcDrop, nDropID ,0);
		}
	}

	//ドロップデータを作ります
	public void	CreateDropInfo(ref DropItemInfo rcDrop, int nDropID ,int nSizeRev)
	{
		// ID 0 is treated as invalid, as is any ID past the end of the lookup array.
		if( nDropID <= 0 || nDropID >= m_acDropItem.Length ){
			Debug.Log( "DropManager.CreateDropInfo() : Invalid Drop ID : " + nDropID );
			return;
		}
		
		DropItemData	cDropDB = m_acDropItem[nDropID];
		if( cDropDB == null ){
			Debug.Log( "DropManager.CreateDropInfo() : Invalid Drop ID : " + nDropID );
			return;
		}
		
		// Since rcDrop is passed by ref, a pooled result taken here is handed back to the caller.
		// If the pool is exhausted it stays null, and SetupDropItemInfo only logs.
		if( rcDrop == null ){
			rcDrop = AddDropItemInfo();
		}
		
		//ドロップ情報設定
		SetupDropItemInfo( ref rcDrop, cDropDB ,nSizeRev);
	}

	//ドロップ情報設定
	private void	SetupDropItemInfo(ref DropItemInfo rcDrop, DropItemData cDropDB ,int nSizeRev)
	{
		if( cDropDB != null && rcDrop != null )
		{

			// Only the upper bound is clamped; values of 5 or less, including negatives, pass
			// through.
			if(nSizeRev > DROP_REVISION_SIZE_MAX)
			{
				nSizeRev = DROP_REVISION_SIZE_MAX;
			}

			//先に食材アイテム個数を確定させる
			int		nNum = cDropDB.GetDropFoodNum();
			// Example: a rolled count of 3 plus a correction of 5 gives 8 food rolls. Rolls that
			// return ID 0 are skipped, so m_nNum can end up below the roll count.
			nNum += nSizeRev;
			if( nNum > DropItemInfo.DROP_FOOD_MAX )
			{//上限オーバーはNG
				Debug.Log( "DropManager.SetupDropItemInfo() : Food Drop Num Over!!" );
				nNum = DropItemInfo.DROP_FOOD_MAX;
			}

			//ドロップ食材の設定
			rcDrop.m_nNum = 0;
			for( int i = 0; i < nNum; i++ )
			{
				int	nFoodID = cDropDB.GetDropFood();
				if( nFoodID == 0 )
				{//アイテムを配置しない試行の場合は何もしない
					continue;
				}
				rcDrop.m_anID[rcDrop.m_nNum] = nFoodID;
				rcDrop.m_nNum++;
			}
			
			//回復アイテム個数を確定させる
			nNum = cDropDB.GetDropHealNum();
			if( nNum > DropItemInfo.DROP_HEAL_MAX )
			{//上限オーバーはNG
				Debug.Log( "DropManager.SetupDropItemInfo() : Heal Drop Num Over!!" );
				nNum = DropItemInfo.DROP_HEAL_MAX;
			}
			
			//ドロップ回復アイテムの設定
			rcDrop.m_nHealNum = 0;
			for( int i = 0; i < nNum; i++ )
			{
				int	nHealID = cDropDB.GetDropHeal(nSizeRev);
				if( nHealID == 0 )
				{//アイテムを配置しない試行の場合は何もしない
					continue;
				}
				rcDrop.m_anHeal[rcDrop.m_nHealNum] = nHealID;
				rcDrop.m_nHealNum++;
			}
			
		}
		else{
			Debug.Log( "DropManager.SetupDropItemInfo() : NoData!!" );
		}
	}
}
